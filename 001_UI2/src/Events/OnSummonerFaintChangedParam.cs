/*
 * Event payload giving a team and a turn count for a summoner faint change.
 */
using Common.Types;

namespace Events
{
    public class OnSummonerFaintChangedParam : EventParamType
    {
        public TeamType Team;
        public int Turn;

        public OnSummonerFaintChangedParam(TeamType team, int turn)
        {
            Team = team;
            Turn = turn;
        }
    }
}
