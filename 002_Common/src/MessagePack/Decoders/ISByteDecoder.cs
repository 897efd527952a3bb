/*
 * Decodes an sbyte at offset; readSize reports bytes consumed.
 */
namespace MessagePack.Decoders
{
	internal interface ISByteDecoder
	{
		sbyte Read(byte[] bytes, int offset, out int readSize);
	}
}
