/*
 * Purchase limit periods; Unknown is zero and so the default value.
 */
namespace Common.Types
{
	public enum BuyLimitType
	{
		Unknown,
		Unlimited,
		Permanently,
		Daily,
		Weekly,
		Monthly,
		TierLeagueSeason,
	}
}
