/*
 * Result type that exposes its status through getStatus.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
			Com.Google.Android.Gms.Common.Api.Status getStatus();

	}
}
