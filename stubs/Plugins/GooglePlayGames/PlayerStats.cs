// Stand-in for Google Play Games: the play statistics of the signed-in player.
namespace GooglePlayGames
{
    public class PlayerStats
    {
    }
}
