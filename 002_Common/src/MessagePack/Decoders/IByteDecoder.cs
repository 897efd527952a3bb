/*
 * Decodes a byte at offset; readSize reports bytes consumed.
 */
namespace MessagePack.Decoders
{
	internal interface IByteDecoder
	{
		byte Read(byte[] bytes, int offset, out int readSize);
	}
}
