/*
 * Currencies a price can use; Unknown is the zero default.
 */
namespace Common.Types
{
	public enum PaymentType
	{
		Unknown,
		Gold,
		Elixir,
		Jewel,
		Cash,
	}
}
