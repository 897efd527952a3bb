/*
 * Hands out the formatter for a type T through GetFormatter<T>.
 */
namespace MessagePack
{
	public interface IFormatterResolver
	{
		MessagePack.Formatters.IMessagePackFormatter<T> GetFormatter<T>();
	}
}
