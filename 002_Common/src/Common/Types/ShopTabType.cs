/*
 * Shop tabs, numbered zero to three in declaration order.
 */
namespace Common.Types
{
	public enum ShopTabType
	{
		Gold,
		Elixir,
		Jewel,
		Event,
	}
}
