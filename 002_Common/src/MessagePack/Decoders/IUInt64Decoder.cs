/*
 * Decodes a ulong at offset; readSize reports bytes consumed.
 */
namespace MessagePack.Decoders
{
	internal interface IUInt64Decoder
	{
		ulong Read(byte[] bytes, int offset, out int readSize);
	}
}
