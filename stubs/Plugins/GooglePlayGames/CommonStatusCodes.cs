// Stand-in for Google Play Games (BasicApi): the status of a call to the service.
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        Success = 0,
        SignInRequired = 4,
    }
}
