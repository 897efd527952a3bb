/*
 * Plain data holder for the account panel. The constructor copies its arguments into public
 * fields.
 */
namespace UI2.InGame.View
{
    /// <summary>
    /// What the account panel shows of a player.
    /// </summary>
    public class AccountInfoModel
    {
        public string NickName;
        public string GuildName;
        public string GuildMarkPath;
        public string ScoreIconPath;
        public int ArenaPoint;
        public string Country;

        /// <summary>
        /// Arguments are stored as given, with no checks, and the fields stay writable afterwards.
        /// </summary>
        public AccountInfoModel(string nickName, string guildName, string guildMarkPath, string scoreIconPath, int arenaPoint, string country)
        {
            NickName = nickName;
            GuildName = guildName;
            GuildMarkPath = guildMarkPath;
            ScoreIconPath = scoreIconPath;
            ArenaPoint = arenaPoint;
            Country = country;
        }
    }
}
