// Stand-in for Google Play services (Common.Api): the connection to the services that calls go through.
namespace Com.Google.Android.Gms.Common.Api
{
    public class GoogleApiClient
    {
    }
}
