// Stand-in for Google Mobile Ads (Api): starts the ads service for an app id.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        internal static string AppId { get; private set; }

        public static void Initialize(string appId)
        {
            AppId = appId;
        }
    }
}
