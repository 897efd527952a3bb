/*
 * Unlike the other decoders, Read takes no buffer and returns a bool directly.
 */
namespace MessagePack.Decoders
{
	internal interface IBooleanDecoder
	{
		bool Read();
	}
}
