/*
 * Delegate shape for deserializing T, taking custom formatters as an object array first.
 */
using MessagePack.Formatters;

namespace MessagePack.Internal
{
	internal delegate T AnonymousDeserializeFunc<T>(object[] customFormatters, byte[] bytes, int offset, IFormatterResolver resolver, out int readSize);
}
