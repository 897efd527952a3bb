/*
 * Event payload listing activated skill ids and whether they are my team's.
 */
using System.Collections.Generic;

namespace Events
{
    public class OnSkillActiveParam : EventParamType
    {
        public List<int> SkillIds;
        public bool IsMyTeam;

        public OnSkillActiveParam(List<int> skillIds, bool isMyTeam)
        {
            SkillIds = skillIds;
            IsMyTeam = isMyTeam;
        }
    }
}
