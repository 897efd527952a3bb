/*
 * Decodes a ushort at offset; readSize reports bytes consumed.
 */
namespace MessagePack.Decoders
{
	internal interface IUInt16Decoder
	{
		ushort Read(byte[] bytes, int offset, out int readSize);
	}
}
