// Stand-in for Google Play services (Games.Stats): the play statistics of a player.
namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats
    {
    }
}
