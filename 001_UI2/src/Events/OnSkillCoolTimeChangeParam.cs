/*
 * Event payload giving a skill id and its new cool time value.
 */
namespace Events
{
    public class OnSkillCoolTimeChangeParam : EventParamType
    {
        public int SkillId;
        public int CoolTime;

        public OnSkillCoolTimeChangeParam(int skillId, int coolTime)
        {
            SkillId = skillId;
            CoolTime = coolTime;
        }
    }
}
