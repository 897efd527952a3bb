/*
 * Decodes a uint at offset; readSize reports bytes consumed.
 */
namespace MessagePack.Decoders
{
	internal interface IUInt32Decoder
	{
		uint Read(byte[] bytes, int offset, out int readSize);
	}
}
