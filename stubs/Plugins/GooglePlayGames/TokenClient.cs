// Stand-in for Google Play Games: hands out the signed-in player's ID token.
namespace GooglePlayGames
{
    internal interface TokenClient
    {
        string GetIdToken();
    }
}
