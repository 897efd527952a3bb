/*
 * An area skill that places a poison effect and deals periodic damage. For the Enemy_Monster
 * instant type it waits in Ready until Hit or Arrived marks an actor. It then waits for the Attack
 * entry's frame in UpdateAction before starting DelayedActive. Other types go straight to Active
 * and start DelayedActive at the owner's position. DelayedActive waits ProcessTime, sends the
 * attack event, attaches the area effect and stops doing. Each DoIntervalAction applies the
 * unframed Damage entries, and TurnEnd ends the skill when no turns remain or its owner has died
 * and IsFinishWhenDead is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Common.StaticData.Skill;

using Controllers;
using Effect;
using Events;
using Utility;

namespace Skill
{
    public class PoisonArea : SkillImpl
    {
        private enum State
        {
            Ready,
            Hit,
            Active,
        }

        private Common.StaticData.Skill.PoisonArea _skillInfo;

        private Vector3 _targetPosition;
        /// <summary>
        /// Serial of the attached area effect; TurnEnd detaches it when the skill ends.
        /// </summary>
        private int _effectSerial;

        private SkillResultInfo _attackInfo;

        /// <summary>
        /// Serial of the marked actor, sent with the attack event; it stays 0 for types other than
        /// Enemy_Monster, since Hit and Arrived act only in Ready.
        /// </summary>
        private int _markingSerial;
        private State _currentState;

        public PoisonArea() : base()
        {
        }

        private void Start()
        {

        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            SkillResultInfo activeInfo = _resultInfos.Find((SkillResultInfo e) => { return e.Param.Key == Common.Types.SkillResultParameterType.Attack; });

            // Reset first so a result set with no Attack entry never keeps a target from an
            // earlier cast.
            _attackInfo = null;

            if (activeInfo == null)
            {
                // With IsDoing false, UpdateAction returns before the Hit-state check, so
                // _attackInfo is never read while null.
                IsDoing = false;
                return;
            }

            _attackInfo = activeInfo;
            // Enemy_Monster casts place the area at the Attack entry's position; other types set
            // _targetPosition to the owner's position in ActiveSkill.
            _targetPosition = _attackInfo.Position;
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _skillInfo = (Common.StaticData.Skill.PoisonArea)_intergrateInfo;
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            _markingSerial = 0;
            _remainTurn = _skillInfo.AliveTurn;

            // Only Enemy_Monster waits for a marked actor and the Attack frame; every other type
            // activates after ProcessTime without marking anyone.
            if (_skillInfo.InstantSkillType != Common.Types.InstantSkillType.Enemy_Monster)
            {
                _currentState = State.Active;

                _targetPosition = owner.transform.position;
                CoroutineManager.StartCoroutine(DelayedActive(_skillInfo.ProcessTime));
            }
            else
            {
                _currentState = State.Ready;
            }
        }

        public override void Hit(ActorBase defender, bool isBackAttack)
        {
            if (_currentState != State.Ready)
            {
                return;
            }

            // The first hit while Ready marks the defender; later hits are ignored because the
            // state has moved to Hit.
            _markingSerial = defender.Serial;
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(_markingSerial, Id));
            _currentState = State.Hit;
        }

        public override void UpdateAction(int frameCount)
        {
            if (IsDoing == false)
            {
                return;
            }

            //  히트
            if (_currentState == State.Hit && _attackInfo.FrameCount <= frameCount)
            {
                _currentState = State.Active;

                DoAttackSkillAction();
                CoroutineManager.StartCoroutine(DelayedActive(_skillInfo.ProcessTime));
            }
        }

        public override void Arrived()
        {
            // If Arrived comes while still Ready, so that no Hit came first, the owner itself
            // becomes the marked actor.
            if (_currentState == State.Ready)
            {
                _markingSerial = Owner.Serial;
                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(_markingSerial, Id));
                _currentState = State.Hit;
            }
        }

        public override IEnumerator DoIntervalAction()
        {
            for (int i = 0; i < _resultInfos.Count; i++)
            {
                SkillResultInfo info = _resultInfos[i];

                // Only Damage entries with frame int.MaxValue are periodic poison ticks; framed
                // entries are not applied here.
                if (info.Param.Key != Common.Types.SkillResultParameterType.Damage ||
                    info.FrameCount != int.MaxValue)
                {
                    continue;
                }

                Owner.Hit(
                            info.HitActor,
                            float.Parse(info.Param.Value),
                            Common.Types.AttackType.Skill,
                            _skillInfo.HitEffectPath?.GetValue(),
                            _skillInfo.Id);
            }

            // The one-second wait happens only when results exist; the results are then cleared,
            // so each stored set is applied by only one interval action.
            if (_resultInfos.Count != 0)
            {
                yield return new WaitForSeconds(1.0f);
            }

            _resultInfos.Clear();
        }

        public override void TurnEnd(Common.Types.TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            // For example, with IsFinishWhenDead true, a dead owner ends the area even if turns
            // remain.
            if (_remainTurn <= 0 ||
                (_skillInfo.IsFinishWhenDead && Owner.IsDead))
            {
                SingletonMonoBehaviour<EffectManager>.Instance.Detach(_effectSerial);
                SkillEnd();
            }

            _resultInfos.Clear();
        }

        private IEnumerator DelayedActive(float delay)
        {
            yield return new WaitForSeconds(delay);
            SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam(Id, _markingSerial));

            _effectSerial = SingletonMonoBehaviour<EffectManager>.Instance.Attach(
                                                                                Owner.transform,
                                                                                _targetPosition,
                                                                                _skillInfo.AreaEffectPath?.GetValue());

            IsDoing = false;
        }
    }
}
