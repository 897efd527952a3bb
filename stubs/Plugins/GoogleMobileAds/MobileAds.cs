// Stand-in for Google Mobile Ads (Api): starts the ads service for an app id.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }
}
