/*
 * Event payload marking a skill, by id, on the actor with the given serial.
 */
namespace Events
{
    public class OnShowSkillMarkingParam : EventParamType
    {
        public int Serial;
        public int SkillId;

        public OnShowSkillMarkingParam(int serial, int skillId)
        {
            Serial = serial;
            SkillId = skillId;
        }
    }
}
