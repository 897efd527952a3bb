/*
 * A skill with no effect of its own: activation finishes doing at once, and the skill ends at the
 * first turn end, after the base turn-end handling.
 */
using Common;

using Controllers;
using Effect;
using Events;
using UnityEngine;

namespace Skill
{
    public class NextTurn : SkillImpl
    {
        public NextTurn() : base()
        {
        }

        public override void ActiveSkill(Actor target)
        {
            base.ActiveSkill(target);

            IsDoing = false;
        }

        public override void TurnEnd(Common.Types.TeamType currentTurnTeam)
        {
            base.TurnEnd(currentTurnTeam);
            SkillEnd();
        }
    }
}
