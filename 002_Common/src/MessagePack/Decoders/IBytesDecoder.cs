/*
 * Decodes a byte array at offset; readSize reports bytes consumed.
 */
namespace MessagePack.Decoders
{
	internal interface IBytesDecoder
	{
		byte[] Read(byte[] bytes, int offset, out int readSize);
	}
}
