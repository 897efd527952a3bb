// Stand-in for Google Play services (Common.Api): the status code a call ended with.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
    }
}
