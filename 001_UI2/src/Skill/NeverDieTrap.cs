/*
 * A trap skill whose work happens in DoIntervalAction. When results are stored, it announces the
 * trap activation, plays the attack action, waits the shot's start time, and then heals the
 * HpDelta targets. Storing results marks the skill as no longer doing. TurnEnd clears the results
 * before ending the skill.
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
    /// <summary>
    /// Trap that revives: on its interval, each HpDelta target recovers exactly 1 HP rather than the
    /// result's value.
    /// </summary>
    public class NeverDieTrap : SkillImpl
    {
        private Common.StaticData.Skill.NeverDieTrap _staticInfo;

        public NeverDieTrap() : base()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);

            _staticInfo = (Common.StaticData.Skill.NeverDieTrap)_intergrateInfo;
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);
            IsDoing = false;
        }

        public override void TurnEnd(Common.Types.TeamType currentTurnTeam)
        {
            // Results are cleared before the base turn end, so a later interval action finds
            // nothing left to apply.
            _resultInfos.Clear();
            base.TurnEnd(currentTurnTeam);
            SkillEnd();
        }

        public override IEnumerator DoIntervalAction()
        {
            // With no stored results the coroutine finishes without yielding, so nothing is
            // announced or played.
            if (_resultInfos.Count != 0)
            {
                SingletonMonoBehaviour<EventSystem>.Instance.SendMessage(EventAttributeType.OnTrapSkillActivate, new OnTrapSkillActivateParam(Owner.Team, Id));

                DoAttackSkillAction();

                yield return new WaitForSeconds(_staticInfo.ShotAction.SkillAtk_StartTime);

                for (int i = 0; i < _resultInfos.Count; i++)
                {
                    SkillResultInfo info = _resultInfos[i];

                    // The 'as' cast leaves non-Actor hit actors null; those are logged and skipped
                    // before the key is even checked.
                    Actor target = info.HitActor as Actor;

                    if (target == null)
                    {
                        Debug.Log("[NeverDieTrap] HitActor is null ");

                        continue;
                    }

                    if (info.Param.Key != Common.Types.SkillResultParameterType.HpDelta)
                    {
                        continue;
                    }

                    target.RecoverHp(1);
                }
            }
        }
    }
}
