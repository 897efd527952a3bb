using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Net.Utility;

namespace Net
{
    /// <summary>
    /// One message on the wire: a 4-byte big-endian header whose top byte is the length of the
    /// type name and whose low 24 bits are the length of the message bytes, then the type name
    /// (the message's full protobuf name in ASCII), then the message bytes.
    /// </summary>
    public static class MessageFrame
    {
        private static readonly Lazy<Dictionary<string, MessageParser>> _parsers = new Lazy<Dictionary<string, MessageParser>>(FindParsers);

        public static void Write(Stream stream, IMessage message)
        {
            var name = Encoding.ASCII.GetBytes(message.Descriptor.FullName);
            var bytes = message.ToByteArray();
            int header = (name.Length << 24) | bytes.Length.ToUnsignedMediumInt();
            stream.Write(new[] { (byte)(header >> 24), (byte)(header >> 16), (byte)(header >> 8), (byte)header }, 0, 4);
            stream.Write(name, 0, name.Length);
            stream.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// Returns the next message whose type this assembly holds, skipping the others, or null
        /// once the stream ends.
        /// </summary>
        public static async Task<IMessage> ReadAsync(Stream stream)
        {
            var header = new byte[4];
            while (await ReadFullyAsync(stream, header))
            {
                int value = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
                int nameLength = header[0];
                var body = new byte[nameLength + value.ToUnsignedMediumInt()];
                if (!await ReadFullyAsync(stream, body))
                {
                    break;
                }

                MessageParser parser;
                if (_parsers.Value.TryGetValue(Encoding.ASCII.GetString(body, 0, nameLength), out parser))
                {
                    return parser.ParseFrom(body, nameLength, body.Length - nameLength);
                }
            }
            return null;
        }

        private static async Task<bool> ReadFullyAsync(Stream stream, byte[] buffer)
        {
            int offset = 0;
            while (offset < buffer.Length)
            {
                int read = await stream.ReadAsync(buffer, offset, buffer.Length - offset);
                if (read == 0)
                {
                    return false;
                }
                offset += read;
            }
            return true;
        }

        private static Dictionary<string, MessageParser> FindParsers()
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
            return typeof(MessageFrame).Assembly.GetTypes()
                .Where(type => typeof(IMessage).IsAssignableFrom(type) && type.IsClass && type.GetProperty("Parser", flags) != null)
                .ToDictionary(
                    type => ((MessageDescriptor)type.GetProperty("Descriptor", flags).GetValue(null)).FullName,
                    type => (MessageParser)type.GetProperty("Parser", flags).GetValue(null));
        }
    }
}
