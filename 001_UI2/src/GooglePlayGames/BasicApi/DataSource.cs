/*
 * Chooses where data is read from. ReadCacheOrNetwork is 0, the default.
 */
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly,
    }
}
