/*
 * Event payload holding both sides of an arena match result, each a TeamInfo of team, name,
 * summoner id, arena point and country, plus a Skip flag.
 */
using Common.Types;

namespace Events
{
    public class OnArenaMatchResultParam : EventParamType
    {
        public class TeamInfo
        {
            public TeamType TeamType;
            public string Name;
            public int SummonerId;
            public int ArenaPoint;
            public string Country;

            public TeamInfo(TeamType teamType, string name, int summonerId, int arenaPoint, string country)
            {
                TeamType = teamType;
                Name = name;
                SummonerId = summonerId;
                ArenaPoint = arenaPoint;
                Country = country;
            }
        }

        public TeamInfo MyUserInfo;
        public TeamInfo EnemyUserInfo;
        public bool Skip;

        /// <summary>
        /// Exchanges the two references, so the same object can be read from the other side's view;
        /// calling it twice restores the first order.
        /// </summary>
        public void Swap()
        {
            TeamInfo myUserInfo = MyUserInfo;
            MyUserInfo = EnemyUserInfo;
            EnemyUserInfo = myUserInfo;
        }
    }
}
