/*
 * Fires a laser from the owner team's summoner at a single lock-on target. ActiveSkill resets the
 * cast, SetSkillResult supplies the target and the shot time, and Hit or Arrived moves the state
 * from Ready to Hit. UpdateAction adds fixedDeltaTime to _time on each call. When _time reaches
 * the shot time, it starts the rotate-and-fire coroutine; while Active, it keeps aiming the laser
 * and applies the Damage results whose time has passed. The laser's OnDone callback ends the
 * action, and every TurnEnd ends the skill.
 */
using System.Collections;
using System.Collections.Generic;
using Common.StaticData;
using Common.Types;
using Controllers;
using Effect;
using Events;
using Projectile;
using UnityEngine;

namespace Skill
{
    internal class LockOnLaser : SkillImpl
    {
        private enum State
        {
            Ready,
            Hit,
            Active,
        }

        ActorBase _target;

        Actor _summoner;

        float _passedTime;
        bool _projectileDone;
        Common.StaticData.Skill.LockOnLaser _info;
        Laser _projectile;
        // 아군 턴에 Lock on 시작 시 hit frame 기록 (Update에서 시행하기 위함)
        float _activeTime;
        int _markingEffectSerial;
        State _currentState;

        public LockOnLaser()
        {

        }
        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _info = (Common.StaticData.Skill.LockOnLaser) _intergrateInfo;
            
            // Builds the laser once per SetInfo as a child GameObject with zeroed local position
            // and rotation, so it starts at this skill's transform; OnDone is wired here for all
            // later casts.
            var laser = new GameObject("LockOnLaser");
            _projectile = laser.AddComponent<Laser>();
            _projectile.transform.parent = transform;
            _projectile.transform.localPosition = Vector3.zero;
            _projectile.transform.localRotation = Quaternion.identity;
            _projectile.OnDone += OnProjectileDone;
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            var targetSkillResult = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.LockOnTarget);

            // This assumes a LockOnTarget result exists; Find returns null otherwise.
            _target = targetSkillResult.HitActor;
            // The frame count is converted to seconds so it can be compared with _time; for
            // example, 30 frames at a fixedDeltaTime of 0.02 give 0.6 seconds.
            _activeTime = targetSkillResult.FrameCount * Time.fixedDeltaTime;
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            _summoner = owner.GetActorContainer().GetSummoner(owner.Team);

            _passedTime = 0f;
            _projectile.Init(_summoner, _info.EffectPath?.GetValue());
            _projectileDone = false;

            // Clears the target, the shot time and the previous results, so SetSkillResult has to
            // come after this call for the shot to have a target.
            _target = null;
            _activeTime = 0f;
            _resultInfos.Clear();

            _currentState = State.Ready;
        }

        /// <summary>
        /// Only the first Hit while Ready counts: it marks the defender and broadcasts
        /// OnShowSkillMarking, and later calls return at once.
        /// </summary>
        public override void Hit(ActorBase defender, bool isBackAttack)
        {
            if (_currentState != State.Ready)
            {
                return;
            }
            _currentState = State.Hit;

            _markingEffectSerial = Utility.SingletonMonoBehaviour<EffectManager>.Instance.Attach(defender.gameObject, _info.MarkingEffectPath?.GetValue());
            Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(defender.Serial, _info.Id));
        }

        /// <summary>
        /// Turns the summoner toward the target over 0.5 seconds using the direction taken at the
        /// start. It waits the animation delay before the base attack action, then waits the start
        /// time before the laser runs for AliveTime with the configured length and radius.
        /// </summary>
        IEnumerator DoAttackSkillActionCoroutine()
        {
            var endRotation = Quaternion.LookRotation(_target.transform.position - _summoner.transform.position, Vector3.up);
            _summoner.RotateInSeconds(endRotation, 0.5f);
            yield return new WaitForSeconds(_info.ShotAction.SkillAtk_Animation_DelayTime);
            base.DoAttackSkillAction();
            yield return new WaitForSeconds(_info.ShotAction.SkillAtk_StartTime);
            
            _projectile.Active(_info.AliveTime, _info.Length, _info.Radius);
        }

        /// <summary>
        /// Overridden so the attack runs through the delayed coroutine; the coroutine itself calls
        /// the base version.
        /// </summary>
        public override void DoAttackSkillAction()
        {
            CoroutineManager.StartCoroutine(DoAttackSkillActionCoroutine());
        }

        public override void UpdateAction(int frameCount)
        {
            base.UpdateAction(frameCount);

            if (!IsDoing)
            {
                return;
            }


            var deltaTime = Time.fixedDeltaTime;

            // _time grows by one fixed step per UpdateAction call, so it counts simulated seconds
            // rather than real time.
            _time += deltaTime;

            // hit timing
            if (_currentState == State.Hit && _activeTime <= _time)
            {
                // Shot time reached: the attack starts, OnSkillAttack is sent, and the marking is
                // detached with its serial zeroed.
                DoAttackSkillAction();
                Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam(Id, _target.Serial));
                _currentState = State.Active;
                Utility.SingletonMonoBehaviour<EffectManager>.Instance.Detach(_markingEffectSerial);
                _markingEffectSerial = 0;
            }

            if (_currentState == State.Active)
            {
                // The laser re-aims at the target's current position on every step.
                _projectile.RotateToTarget(_target.transform.position);

                // Walks the results in list order from _index, stopping at the first entry whose
                // time is still ahead, so each entry is handled once; for example, an entry at
                // frame 45 with a 0.02 step fires once _time reaches 0.9.
                while (_index < _resultInfos.Count &&
                       Time.fixedDeltaTime * _resultInfos[_index].FrameCount <= _time)
                {
                    var slotInfo = _resultInfos[_index];

                    if (slotInfo.Param.Key == SkillResultParameterType.Damage)
                    {
                        DoHitCameraShake();
                        _summoner.Hit(slotInfo.HitActor, float.Parse(slotInfo.Param.Value), AttackType.Skill, _info.HitEffectPath?.GetValue(), Id);
                    }

                    _index += 1;
                }
            }
        }

        /// <summary>
        /// Reaching the destination also arms the shot, but without the marking effect that Hit
        /// adds.
        /// </summary>
        public override void Arrived()
        {
            base.Arrived();
            
            if (_currentState == State.Ready)
            {
                _currentState = State.Hit;
            }
        }

        /// <summary>
        /// Every turn end ends the skill, clearing the target first.
        /// </summary>
        public override void TurnEnd(TeamType currentTurnTeam)
        {
            _target = null;
            base.TurnEnd(currentTurnTeam);
            SkillEnd();
        }

        /// <summary>
        /// Called by the laser when it finishes; because UpdateAction returns while IsDoing is
        /// false, the cleared target is not read there afterwards.
        /// </summary>
        void OnProjectileDone()
        {
            _target = null;
            _projectileDone = true;
            IsDoing = false;
        }
    }
}
