/*
 * Event payload naming a team and the id of the trap skill it activated.
 */
using Common.Types;

namespace Events
{
    public class OnTrapSkillActivateParam : EventParamType
    {
        public TeamType Team;
        public int SkillId;

        public OnTrapSkillActivateParam(TeamType team, int skillId)
        {
            Team = team;
            SkillId = skillId;
        }
    }
}
