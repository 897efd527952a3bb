/*
 * Generic formatter over the non-generic base; Deserialize reads T at offset, given a resolver,
 * and reports readSize.
 */
using MessagePack.Formatters;

namespace MessagePack.Formatters
{
	public interface IMessagePackFormatter<T> : IMessagePackFormatter
	{
		T Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize);
	}
}
