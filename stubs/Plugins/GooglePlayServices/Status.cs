// Stand-in for Google Play services (Common.Api): the status code a call ended with.
namespace Com.Google.Android.Gms.Common.Api
{
    public class Status
    {
        private readonly int _statusCode;

        public Status(int statusCode)
        {
            _statusCode = statusCode;
        }

        public int getStatusCode()
        {
            return _statusCode;
        }
    }
}
