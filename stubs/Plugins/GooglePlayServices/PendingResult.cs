// Stand-in for Google Play services (Common.Api): the result of a call, handed to a callback.
namespace Com.Google.Android.Gms.Common.Api
{
    public class PendingResult<R> where R : Result
    {
    }
}
