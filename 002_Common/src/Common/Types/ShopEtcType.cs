/*
 * Miscellaneous shop entries; Vip is the only member, with value zero.
 */
namespace Common.Types
{
	public enum ShopEtcType
	{
		Vip,
	}
}
