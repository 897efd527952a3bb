/*
 * Plays a marked area attack whose timing comes from server result frames. ActiveSkill resets the
 * state and picks where the target comes from, then Hit, Arrived or the moving projectile's
 * arrival supplies a target. UpdateAction switches to Active at the Attack frame and starts a
 * coroutine that removes the marking, runs the base attack action after a delay and then triggers
 * the explosion. While Active, due Damage entries are applied by frame until the explosion's done
 * callback clears IsDoing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Type = Common.Types;


using Projectile;

using Common.StaticData.Skill.Projectile;

using Controllers;
using Effect;
using Events;
using Cameras;
using Utility;

namespace Skill
{
    /// <summary>
    /// Server-timed area skill. The target is marked, the attack waits for the Attack frame,
    /// and then an explosion freezes the target. Ready means no target is chosen yet, Hit means a
    /// target is marked and waiting, and Active means the attack has fired and damage results are
    /// being applied.
    /// </summary>
    public class BoomShot : SkillImpl
    {
        private enum State
        {
            Ready,
            Hit,
            Active,
        }

        private bool _isExploded;
        private bool _isActiveProjectile;

        private Explosion _projectile;
        private TargetProjectile _activeMoveObject;

        private Actor _summoner;

        private float _hitTime;

        private Common.StaticData.Skill.BoomShot _skillInfo;
        private ActorBase _target;

        /// <summary>
        /// Frame number of the Attack entry, compared directly with the frame count in UpdateAction
        /// rather than converted to seconds.
        /// </summary>
        private float _activeTime;
        /// <summary>
        /// Handle returned by EffectManager.Attach for the marking effect, kept so the coroutine
        /// can detach it, and reset to 0 afterwards.
        /// </summary>
        private int _markingEffectSerial;

        private Vector3 _hitDir;

        private State _currentState;

        private void Start()
        {
        }

        /// <summary>
        /// The optional moving projectile gets a component of the same runtime type as its static
        /// data, so the data type decides which TargetProjectile subclass is used. The explosion
        /// object is always created and reports back through OnDoneExplosion and OnEffectAttached.
        /// </summary>
        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);
            _skillInfo = _intergrateInfo as Common.StaticData.Skill.BoomShot;

            if (_skillInfo.ActiveMoveObject != null)
            {
                _activeMoveObject = (new GameObject("Projectile") { transform = { parent = transform } })
                    .AddComponentByType(_skillInfo.ActiveMoveObject.GetType()) as TargetProjectile;
                _activeMoveObject.OnArrived += OnActiveMoveArrive;
                _activeMoveObject.Init(_skillInfo.ActiveMoveObject);
            }

            _projectile = (new GameObject("BoomShot") { transform = { parent = transform } })
                .AddComponent<Explosion>();
            _projectile.OnDone += OnDoneExplosion;
            _projectile.OnEffectAttached += OnEffectAttached;
            _projectile.transform.localPosition = Vector3.zero;
        }

        public override void SetSkillResult( List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            // Only the Attack entry decides when the attack starts. Without that entry, info
            // is null and reading FrameCount throws.
            var info = _resultInfos.Find(e => e.Param.Key == Type.SkillResultParameterType.Attack);
            _activeTime = info.FrameCount;
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            // Clearing drops any result entries already stored, so SetSkillResult has to come
            // after this call for its entries to be applied.
            _resultInfos.Clear();

            _isExploded = false;
            _isActiveProjectile = false;
            if (_activeMoveObject != null)
            {
                _activeMoveObject.transform.position = owner.transform.position;
            }

            _projectile.Init(_skillInfo.ExplosionEffectPath?.GetValue());

            _summoner = owner.GetActorContainer().GetSummoner(owner.Team);
            // The Self position type has no targeting step. The state starts at Hit with the
            // summoner as target, so only the Attack frame gates the attack.
            if (_skillInfo.PositionType == Common.StaticData.Skill.BoomShot.ActivePositionType.Self)
            {
                _currentState = State.Hit;
                _target = _summoner;
            }
            else
            {
                _currentState = State.Ready;
                _target = null;
            }

            _hitDir = Vector3.zero;
        }

        public override void Hit(ActorBase defender, bool isBackAttack)
        {
            // Only the first hit while Ready marks a target. Later hits return before the base Hit
            // runs.
            if (_currentState != State.Ready)
            {
                return;
            }

            base.Hit(defender, isBackAttack);

            _currentState = State.Hit;
            _target = defender;
            _markingEffectSerial = SingletonMonoBehaviour<EffectManager>.Instance.Attach(_target.gameObject, _skillInfo.MarkingEffectPath?.GetValue());
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(_target.Serial, _skillInfo.Id));

            _hitDir = (Owner.transform.position - _target.transform.position).normalized;
        }

        public override void Arrived()
        {
            base.Arrived();

            // If the move ends with nothing marked, the owner itself becomes the explosion target.
            if (_currentState == State.Ready)
            {
                _currentState = State.Hit;
                _target = Owner;
            }
        }

        public override void TurnEnd(Type.TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            SkillEnd();
        }

        /// <summary>
        /// Both checks run in one call, so the call that switches Hit to Active also applies any
        /// Damage entries that are already due. Damage timing follows the result frames and does
        /// not depend on the coroutine's waits.
        /// </summary>
        public override void UpdateAction(int frameCount)
        {
            if (IsDoing == false)
            {
                return;
            }

            // (주의) 캐릭터 스킬 연출이 실행된 후 완료될 때까지는 기다립니다.
            // 타이밍이 맞지 않으면 스킬 연출 모션 자체는 진행되지 않은채로 이펙트만 실행될 수 있음.

            if (_currentState == State.Hit && _activeTime <= frameCount)
            {
                _currentState = State.Active;
                DoAttackSkillAction();
            }

            if (_currentState == State.Active)
            {
                // _index carries over between calls, and the loop stops at the first entry still
                // in the future, so entries must be in frame order. For example, entries at frames
                // 40 and 45 with frameCount 42 apply the first and leave _index on the second.
                for (; _index < _resultInfos.Count; ++_index)
                {
                    var resultInfo = _resultInfos[_index];

                    if (frameCount < resultInfo.FrameCount)
                    {
                        break;
                    }

                    if (resultInfo.Param.Key == Type.SkillResultParameterType.Damage)
                    {
                        Owner.Hit(resultInfo.HitActor, float.Parse(resultInfo.Param.Value), Type.AttackType.Skill, _skillInfo.HitEffectPath?.GetValue(), _skillInfo.Id);
                    }
                }
            }
        }

        /// <summary>
        /// _target is set by this point, because Active is only reached from Hit and every path
        /// into Hit assigns a target.
        /// </summary>
        private IEnumerator DoAttackSkillActionCoroutine()
        {
            SingletonMonoBehaviour<EffectManager>.Instance.Detach(_markingEffectSerial);
            _markingEffectSerial = 0;

            yield return new WaitForSeconds(_skillInfo.ShotAction.SkillAtk_Animation_DelayTime);
            base.DoAttackSkillAction();
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam(Id, _target.Serial));
            yield return new WaitForSeconds(_skillInfo.ShotAction.SkillAtk_StartTime);
            Explosion();
        }

        /// <summary>
        /// Called by UpdateAction on the switch to Active. The base attack action runs later inside
        /// the coroutine, after the animation delay.
        /// </summary>
        public override void DoAttackSkillAction()
        {
            CoroutineManager.StartCoroutine(DoAttackSkillActionCoroutine());
        }

        public void Explosion()
        {
            _isActiveProjectile = true;

            var position = _target.transform.position;
            _projectile.Active(_target, 0, _skillInfo.AliveTime, _skillInfo.Radius, position, Vector3.zero, true);

            // The no-hit shake is chosen only for an empty result list. A non-empty list with no
            // Damage entry still gets the hit shake.
            if (_resultInfos == null || _resultInfos.Count == 0)
            {
                DoNoHitCameraShake();
            }
            else
            {
                DoHitCameraShake();
            }
        }

        public void OnDoneExplosion()
        {
            IsDoing = false;
        }
        
        public void OnEffectAttached()
        {
            _target.Freeze(_skillInfo.ExplosionFreezeInfo, _target);
        }

        public void OnActiveMoveArrive(ActorBase target, Vector3 position, float damage)
        {
            // Falls back to the owner only if no target was set before the moving projectile
            // arrived.
            if(_target == null)
            {
                _target = Owner;
            }
        }
    }
}
