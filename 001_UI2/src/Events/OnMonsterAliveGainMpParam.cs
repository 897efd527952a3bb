/*
 * Event payload giving a team and the MP amount it gains from a living monster.
 */
using Common.Types;

namespace Events
{
    public class OnMonsterAliveGainMpParam : EventParamType
    {
        public TeamType Team;
        public int MpAmount;

        public OnMonsterAliveGainMpParam(TeamType team, int mpAmount)
        {
            Team = team;
            MpAmount = mpAmount;
        }
    }
}
