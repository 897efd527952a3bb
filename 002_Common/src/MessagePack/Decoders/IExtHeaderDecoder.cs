/*
 * Decodes an ExtensionHeader at offset; readSize reports bytes consumed.
 */
namespace MessagePack.Decoders
{
	internal interface IExtHeaderDecoder
	{
		ExtensionHeader Read(byte[] bytes, int offset, out int readSize);
	}
}
