/*
 * Event payload naming a dead actor by serial together with the team it belonged to.
 */
using Common.Types;

namespace Events
{
    public class OnDeadParam : EventParamType
    {
        public int Serial;
        public TeamType Team;

        public OnDeadParam(int serial, TeamType team)
        {
            Serial = serial;
            Team = team;
        }
    }
}
