/*
 * Driven by UpdateAction frames. When the Attack entry's frame passes, it plays the attack action,
 * which starts RestorePositionCoroutine; when the EndFrame entry's frame passes, it stops doing.
 * The coroutine runs a timed sequence from static data, with two camera shakes between its steps.
 * SetSkillResult picks out the Attack, the owner's HpDelta and the EndFrame entries; TurnEnd ends
 * the skill and clears the results.
 */
using Common.StaticData.Skill;

using Controllers;
using Effect;
using Events;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Utility;

namespace Skill
{
    /// <summary>
    /// Returns the owner to where it stood at activation, hiding and showing the model, then heals
    /// it by its HpDelta result.
    /// </summary>
    public class RestorePosition : SkillImpl
    {
        private enum State
        {
            Ready,
            Active,
            End,
        }

        private Common.StaticData.Skill.RestorePosition _skillInfo;

        private Vector3 _targetPosition;
        /// <summary>
        /// Parsed as a float but applied through an int cast; for example, "12.7" heals 12.
        /// </summary>
        private float _recoverHp;
        private SkillResultInfo _activeInfo;
        private SkillResultInfo _endInfo;
        private State _currentState;

        public RestorePosition() : base()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _skillInfo = (Common.StaticData.Skill.RestorePosition)_intergrateInfo;
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            _activeInfo = _resultInfos.Find((SkillResultInfo e) => { return e.Param.Key == Common.Types.SkillResultParameterType.Attack; });

            if (_activeInfo == null)
            {
                // Without an Attack entry nothing plays and the skill ends at once.
                _currentState = State.End;
                IsDoing = false;
            }
            else
            {
                // Only the owner's own HpDelta entry counts; none yields a zero heal.
                SkillResultInfo recoverHpInfo = _resultInfos.Find((SkillResultInfo e) => { return e.Param.Key == Common.Types.SkillResultParameterType.HpDelta && e.HitActor.Serial == Owner.Serial; });

                _recoverHp = recoverHpInfo != null ? float.Parse(recoverHpInfo.Param.Value) : 0f;
            }

            // Looked up whichever branch ran above; UpdateAction reads its frame on every update
            // while the skill is doing.
            _endInfo = _resultInfos.Find((SkillResultInfo e) => { return e.Param.Key == Common.Types.SkillResultParameterType.EndFrame; });
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);
            _targetPosition = owner.transform.position;
            _currentState = State.Ready;
        }

        public override void UpdateAction(int frameCount)
        {
            if (IsDoing == false)
            {
                return;
            }

            _time += Time.fixedDeltaTime;

            if (_currentState == State.Ready && _activeInfo.FrameCount <= frameCount)
            {
                _currentState = State.Active;
                DoAttackSkillAction();
            }

            // EndFrame entry is required when Attack exists; the skill stops on its frame even if the
            // coroutine is still running.
            if (_endInfo.FrameCount <= frameCount)
            {
                _currentState = State.End;
                IsDoing = false;
            }
        }

        /// <summary>
        /// Overridden so every attack action also starts the restore coroutine through
        /// CoroutineManager.
        /// </summary>
        public override void DoAttackSkillAction()
        {
            base.DoAttackSkillAction();
            CoroutineManager.StartCoroutine(RestorePositionCoroutine());
        }

        private IEnumerator RestorePositionCoroutine()
        {
            // Each wait counts from the step before it, so the delays add up; for example, a start
            // time of 0.2, a hide delay of 0.3 and a restore delay of 0.5 move the owner 1.0
            // second after the attack action.
            yield return new WaitForSeconds(_skillInfo.ShotAction.SkillAtk_StartTime);
            SingletonMonoBehaviour<EffectManager>.Instance.Attach(Owner.gameObject, _skillInfo.RestorePositionStartEffectPath?.GetValue());

            yield return new WaitForSeconds(_skillInfo.ModelHideDelayTime);
            Owner.HideModel();

            //  충격효과
            DoHitCameraShake();

            yield return new WaitForSeconds(_skillInfo.RestoreDelayTime);
            // The move happens while the model is hidden, between HideModel and ShowModel.
            Owner.transform.position = _targetPosition;

            SingletonMonoBehaviour<EffectManager>.Instance.Attach(Owner.gameObject, _skillInfo.RestorePositionEndEffectPath?.GetValue());

            yield return new WaitForSeconds(_skillInfo.ModelShowDelayTime);
            Owner.ShowModel();
            // Runs even when no owner HpDelta entry existed, calling RecoverHp(0) in that case.
            Owner.RecoverHp((int)_recoverHp);

            //  충격효과
            DoHitCameraShake();
        }

        public override void TurnEnd(Common.Types.TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);
            SkillEnd();
            _resultInfos.Clear();
        }
    }
}
