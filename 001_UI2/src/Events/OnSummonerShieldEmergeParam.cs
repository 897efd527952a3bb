/*
 * Event payload naming the team whose summoner shield emerged.
 */
using Common.Types;

namespace Events
{
    public class OnSummonerShieldEmergeParam : EventParamType
    {
        public TeamType Team;

        public OnSummonerShieldEmergeParam(TeamType team)
        {
            Team = team;
        }
    }
}
