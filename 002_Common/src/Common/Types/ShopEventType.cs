/*
 * Shop event kinds; Discount is zero and the default.
 */
namespace Common.Types
{
	public enum ShopEventType
	{
		Discount,
		FirstBuy,
		MysticOrb,
		TierLeague,
	}
}
