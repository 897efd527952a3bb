/*
 * Event payload for a skill toggle result: the requested skill id, a ToggleSkillResult value, and
 * a list of toggled skill ids.
 */
using Common.Types;
using System.Collections.Generic;

namespace Events
{
    public class OnToggleSkillResultParam : EventParamType
    {
        public int SkillId;
        public ToggleSkillResult Result;
        public List<int> ToggledSkillIds;

        public OnToggleSkillResultParam(int skillId, ToggleSkillResult result, List<int> toggledSkillIds)
        {
            SkillId = skillId;
            Result = result;
            ToggledSkillIds = toggledSkillIds;
        }
    }
}
