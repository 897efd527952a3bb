/*
 * Decodes a map header at offset as a uint; readSize reports bytes consumed.
 */
namespace MessagePack.Decoders
{
	internal interface IMapHeaderDecoder
	{
		uint Read(byte[] bytes, int offset, out int readSize);
	}
}
