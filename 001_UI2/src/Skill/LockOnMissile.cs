/*
 * Launches a set of missiles from the owner team's summoner toward positions given in the skill
 * results. ActiveSkill builds the missiles once from MissileInfos and resets the state.
 * SetSkillResult reads the frames and shows a line from the summoner to the owner, which Hit then
 * points at the defender. UpdateAction compares result frames with the current frame: it starts
 * the attack at the LockOnTarget frame and launches the missiles at the Attack frame. After that
 * it steps the missiles, applies Damage results and ends the action at the EndFrame frame.
 */
using System.Collections;
using System.Collections.Generic;
using Actions.Effect;
using Common.StaticData;
using Common.Types;
using Controllers;
using Events;
using UnityEngine;

namespace Skill
{
    class LockOnMissile : SkillImpl
    {
        private enum State
        {
            Ready,
            Hit,
            LockOn,
            Active,
        }

        Actor _summoner;
        Common.StaticData.Skill.LockOnMissile _skillInfo;
        /// <summary>
        /// Built once and reused by later casts; the list index is each missile's slot and is
        /// matched against MissileActivate results.
        /// </summary>
        List<MoveTargetPositionWithMissileInfo> _missiles;
        TargetLineRenderer _renderer;
        /// <summary>
        /// LockOnTarget result: its frame starts the attack, and its HitActor is reported in
        /// OnSkillAttack.
        /// </summary>
        SkillResultInfo _attackInfo;
        SkillResultInfo _endInfo;
        /// <summary>
        /// Frame at which the missiles launch, taken from the Attack result.
        /// </summary>
        int _lockOnFrameCount;
        State _currentState;

        public LockOnMissile()
        {

        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _skillInfo = (Common.StaticData.Skill.LockOnMissile)_intergrateInfo;

            _renderer = new TargetLineRenderer();
            _renderer.Init(gameObject);
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            // Find returns null when the Attack result is absent, so that result must be
            // present.
            _lockOnFrameCount = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.Attack).FrameCount;
            _attackInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.LockOnTarget);
            _endInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.EndFrame);

            // Uses _summoner, which ActiveSkill sets, so ActiveSkill has to run before this call.
            _renderer.Active(_summoner, Owner);
            _renderer.Update();
        }

        public override void ActiveSkill(Actor target)
        {
            base.ActiveSkill(target);

            _summoner = Owner.GetActorContainer().GetSummoner(Owner.Team);

            if (_missiles == null)
            {
                _missiles = new List<MoveTargetPositionWithMissileInfo>();

                // One missile per MissileInfos entry, each given its index and wired to hide the
                // target line when its effect attaches.
                for (var i = 0; i < _skillInfo.MissileInfos.Count; i++)
                {
                    _missiles.Add(new MoveTargetPositionWithMissileInfo(_summoner.gameObject, _skillInfo.MissileInfos[i], i)
                    {
                        OnEffectAttach = OnEFfectAttach
                    });
                }
            }

            _currentState = State.Ready;
        }

        /// <summary>
        /// Waits the animation delay, then runs the base attack action and broadcasts OnSkillAttack
        /// for the lock-on target.
        /// </summary>
        IEnumerator DoAction(float delay)
        {
            yield return new WaitForSeconds(delay);
            base.DoAttackSkillAction();
            Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam(Id, _attackInfo.HitActor.Serial));
        }

        public override void Hit(ActorBase defender, bool isBackAttack)
        {
            base.Hit(defender, isBackAttack);

            if (_currentState != State.Ready)
            {
                return;
            }
            // Only the first Hit while Ready moves the state to Hit; it points the line at the
            // defender and shows the marking.
            _currentState = State.Hit;

            _renderer.SetTarget(defender);

            Utility.SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(defender.Serial, _skillInfo.Id));
        }

        public override void Arrived()
        {
            base.Arrived();

            if (_currentState == State.Ready)
            {
                _currentState = State.Hit;
            }
        }

        /// <summary>
        /// Every turn end ends the skill.
        /// </summary>
        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);
            SkillEnd();
        }
        
        public override void UpdateAction(int frameCount)
        {
            if (!IsDoing)
            {
                return;
            }

            var deltaTime = Time.fixedDeltaTime;
            
            _renderer.Update();
        
            // hit timing
            if (_currentState == State.Hit && _attackInfo.FrameCount <= frameCount)
            {
                // The attack action waits for the animation delay, but the state moves to LockOn
                // at once, so the launch check below can pass in the same call.
                CoroutineManager.StartCoroutine(DoAction(_skillInfo.ShotAction.SkillAtk_Animation_DelayTime));
                _currentState = State.LockOn;
            }

            if (_currentState == State.LockOn && _lockOnFrameCount <= frameCount)
            {
                _currentState = State.Active;
                for (var i = 0; i < _missiles.Count; i++)
                {
                    // Missile i launches toward the Position of the MissileActivate result whose
                    // value parses to i; because the key test comes first, only MissileActivate
                    // values are parsed. With three missiles and results for 0 and 2, missile 1 is
                    // not launched.
                    var resultInfo = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.MissileActivate && int.Parse(e.Param.Value) == i);
                    if (resultInfo == null)
                    {
                        continue;
                    }

                    _missiles[i].Go(resultInfo.Position);
                }
            }

            // Until launch, each call only updates the line.
            if (_currentState != State.Active)
            {
                return;
            }

            for (var i = 0; i < _missiles.Count; i++)
            {
                _missiles[i].Update(deltaTime, frameCount);
            }

            // Results are consumed in list order from _index up to the current frame, each once;
            // only Damage entries hit through the summoner.
            while (_index < _resultInfos.Count &&
                   _resultInfos[_index].FrameCount <= frameCount)
            {
                var slotInfo = _resultInfos[_index];

                if (slotInfo.Param.Key == SkillResultParameterType.Damage)
                {
                    DoHitCameraShake();
                    _summoner.Hit(slotInfo.HitActor, float.Parse(slotInfo.Param.Value), AttackType.Skill, _skillInfo.HitEffectPath?.GetValue(), Id);
                }

                _index += 1;
            }

            // Once IsDoing is false, UpdateAction returns early, so missile updates stop at this
            // frame.
            if (_endInfo.FrameCount <= frameCount)
            {
                IsDoing = false;
            }
        }

        private void OnEFfectAttach()
        {
           _renderer.Stop();
        }
    }
}
