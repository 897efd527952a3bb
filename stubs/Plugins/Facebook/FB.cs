// Stand-in for the Facebook SDK (Facebook.Unity): initializes and signs in one local player, who is
// granted the permissions asked for.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result);

    public static class FB
    {
        internal const string PlayerId = "local-player";

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            // Always signs in at once with every permission granted, unlike Facebook, where the
            // player can cancel or decline.
            AccessToken.CurrentAccessToken = new AccessToken(PlayerId, new List<string>(permissions));
            callback?.Invoke(new LoginResult());
        }
    }
}
