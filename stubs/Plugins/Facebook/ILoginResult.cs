// Stand-in for the Facebook SDK (Facebook.Unity): the answer to a sign-in.
namespace Facebook.Unity
{
    public interface ILoginResult
    {
    }

    internal class LoginResult : ILoginResult
    {
    }
}
