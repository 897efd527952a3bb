/*
 * Implements a skill that locks on to one actor, buffs it and runs until a turn end finds it
 * finished. ActiveSkill resets the remaining turns and the target, then starts the attack action.
 * SetSkillResult then looks for a LockOnTarget entry, applies the static buff for one turn count
 * and shows a marking. TurnEnd ends the skill when turns run out, no target was locked or the
 * target has died.
 */
using Common.StaticData.Skill;
using Common.Types;
using Controllers;
using System.Collections.Generic;
using Events;
using Utility;
using UnityEngine;
using Common.StaticData;

namespace Skill
{
    internal class Betray : SkillImpl
    {
        private Common.StaticData.Skill.Betray _staticInfo;
        private Actor _target;

        enum State
        {
            Active,
            End,
        }
        private State _currentState;

        public Betray()
        {
        }

        public override void SetInfo(int id, int level, int serial)
        {
            base.SetInfo(id, level, serial);
            // The integrated info must be the Betray static data type; otherwise the as cast
            // leaves _staticInfo null.
            _staticInfo = _intergrateInfo as Common.StaticData.Skill.Betray;
        }

        public override void SetSkillResult(List<SkillResultInfo> infos)
		{
			base.SetSkillResult(infos);

			var info = _resultInfos.Find(e => e.Param.Key == SkillResultParameterType.LockOnTarget);
			// With no LockOnTarget result, the skill ends at the next TurnEnd without applying a buff.
			_currentState = State.End;
			if (info != null)
			{
				_currentState = State.Active;
				_target = info.HitActor as Actor;
				_target.AddBuff(_staticInfo.BuffId, Level, 1);

				EventSystem.Instance.SendMessage(EventAttributeType.OnShowSkillMarking, new OnShowSkillMarkingParam(_target.Serial, _staticInfo.Id) );
			}

			// IsDoing is cleared whether or not a target was found.
			IsDoing = false;
		}

		public override void ActiveSkill(Actor owner)
        {
            base.ActiveSkill(owner);
            _remainTurn = _staticInfo.AliveTurn;
            _target = null;

            DoAttackSkillAction();
        }

		public override void TurnEnd(TeamType currentTurnTeam)
		{
			base.TurnEnd(currentTurnTeam);
			if (_remainTurn <= 0 || _currentState == State.End || (_target != null && _target.IsDead))
			{
				if (_target != null)
				{
					// The attack event is sent only when a target was locked, even if that target
					// has died.
					EventSystem.Instance.SendMessage(EventAttributeType.OnSkillAttack, new OnSkillAttackParam( _staticInfo.Id, _target.Serial));
				}
				SkillEnd();
			}
		}
	}
}
