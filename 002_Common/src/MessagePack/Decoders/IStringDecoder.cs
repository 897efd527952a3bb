/*
 * Decodes a string at offset; readSize reports bytes consumed.
 */
namespace MessagePack.Decoders
{
	internal interface IStringDecoder
	{
		string Read(byte[] bytes, int offset, out int readSize);
	}
}
