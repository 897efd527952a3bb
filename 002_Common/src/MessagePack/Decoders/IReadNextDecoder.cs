/*
 * Takes bytes and offset and returns an int, with no readSize out parameter.
 */
namespace MessagePack.Decoders
{
	internal interface IReadNextDecoder
	{
		int Read(byte[] bytes, int offset);
	}
}
