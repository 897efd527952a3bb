using Common.Types;

namespace Types
{
    public static class Helper
    {
        /// <summary>
        /// Black and White face each other; a team with no opponent is its own.
        /// </summary>
        public static TeamType GetEnemyTeam(this TeamType team)
        {
            switch (team)
            {
                case TeamType.Black:
                    return TeamType.White;
                case TeamType.White:
                    return TeamType.Black;
                default:
                    return team;
            }
        }
    }
}
