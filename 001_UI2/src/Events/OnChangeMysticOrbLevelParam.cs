/*
 * Event payload for a mystic orb level change, carrying both old and new levels.
 */
namespace Events
{
    public class OnChangeMysticOrbLevelParam : EventParamType
    {
        public int OldLevel;
        public int NewLevel;

        public OnChangeMysticOrbLevelParam(int oldLevel, int newLevel)
        {
            OldLevel = oldLevel;
            NewLevel = newLevel;
        }
    }
}
