/*
 * Gender enum of the ads API. Unknown is 0, the default.
 */
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Unknown,
		Male,
		Female
	}
}
