/*
 * Event payload for a skill attack: the skill id and the target actor's serial.
 */
namespace Events
{
    public class OnSkillAttackParam : EventParamType
    {
        public int SkillId;
        public int TargetSerial;

        public OnSkillAttackParam(int skillId, int targetSerial)
        {
            SkillId = skillId;
            TargetSerial = targetSerial;
        }
    }
}
