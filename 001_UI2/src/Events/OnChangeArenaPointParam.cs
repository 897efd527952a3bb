/*
 * Event payload carrying a new arena point total together with a mystic orb level.
 */
namespace Events
{
    public class OnChangeArenaPointParam : EventParamType
    {
        public int ArenaPoint;
        public int MysticOrbLevel;

        public OnChangeArenaPointParam(int arenaPoint, int mysticOrbLevel)
        {
            ArenaPoint = arenaPoint;
            MysticOrbLevel = mysticOrbLevel;
        }
    }
}
