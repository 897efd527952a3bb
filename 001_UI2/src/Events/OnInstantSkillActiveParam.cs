/*
 * Event payload naming an instant skill and whether it belongs to my team.
 */
namespace Events
{
    public class OnInstantSkillActiveParam : EventParamType
    {
        public int SkillId;
        public bool IsMyTeam;
    }
}
