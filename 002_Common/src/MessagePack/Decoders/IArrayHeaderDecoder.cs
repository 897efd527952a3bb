/*
 * Decodes an array header at offset as a uint; readSize reports bytes consumed.
 */
namespace MessagePack.Decoders
{
	internal interface IArrayHeaderDecoder
	{
		uint Read(byte[] bytes, int offset, out int readSize);
	}
}
