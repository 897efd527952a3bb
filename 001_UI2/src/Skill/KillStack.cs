/*
 * SetSkillResult stores the results and clears IsDoing. DoIntervalAction walks the results to add
 * buffs and switches to End when a SkillEnd result is present. TurnEnd clears the stored results
 * every turn but calls SkillEnd only in the End state, so the skill carries over across turns
 * until then. ActiveSkill runs the attack action and resets the state to Ready.
 */
using Common.StaticData;
using Common.StaticData.Skill;
using Common.Types;
using Effect;
using System.Collections;
using UnityEngine;
using Controllers;
using System.Collections.Generic;

namespace Skill
{
    /// <summary>
    /// Skill that adds a buff for each Buff result and ends once a SkillEnd
    /// result arrives.
    /// </summary>
    class KillStack : SkillImpl
    {
        enum State
        {
            Ready,
            Active,
            End
        }

        private State _currentState;
        private Common.StaticData.Skill.KillStack _staticInfo;

        protected List<SkillResultInfo> _addBuffInfos = new List<SkillResultInfo>();

        public KillStack()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);
            _staticInfo = (Common.StaticData.Skill.KillStack)this._intergrateInfo;            
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
        {
            base.SetSkillResult(infos);

            IsDoing = false;
        }

        public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);

            DoAttackSkillAction();
            
            // Each activation restarts in Ready; only DoIntervalAction moves the state to End.
            _currentState = State.Ready;
        }

        public override void TurnEnd(TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);

            _resultInfos.Clear();
            if (_currentState == State.End)
            {
                SkillEnd();
            }
            
            
        }

        public override IEnumerator DoIntervalAction()
        {
            for (int i = 0; i < _resultInfos.Count; i++)
            {
                if (_resultInfos[i].Param.Key != SkillResultParameterType.Buff)
                    continue;

                Actor hitActor = (Actor)_resultInfos[i].HitActor;

                // The buff id comes from static data and the level from the skill, and Param.Value
                // is parsed as an int for the last argument, e.g. "3" passes 3.
                hitActor.AddBuff(_staticInfo.BuffId, _level, int.Parse(_resultInfos[i].Param.Value));
            }

            var resurrection = _resultInfos.Find((e) =>
            {
                return e.Param.Key == SkillResultParameterType.SkillEnd;
            });

            // A SkillEnd result anywhere in the list ends the skill at the next TurnEnd, and the
            // buffs in the same list are still applied first.
            if (resurrection != null)
            {
                _currentState = State.End;
            }

            // The coroutine finishes at once, without waiting.
            yield break;
        }
    }
}
