// Stand-in for MessagePack's Unity extension (MessagePack.Unity): resolves the engine structs
// Vector2, Vector3, Quaternion and Color, each written as an array of its float components.
using MessagePack.Formatters;

namespace MessagePack.Unity
{
    public class UnityResolver : IFormatterResolver
    {
        public static readonly IFormatterResolver Instance = new UnityResolver();

        private UnityResolver()
        {
        }

        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            return Cache<T>.Formatter;
        }

        private static class Cache<T>
        {
            /// <summary>
            /// Only Vector2, Vector3, Quaternion and Color resolve here, unlike MessagePack's
            /// UnityResolver, which also covers Vector4, Rect, Bounds, Color32 and more.
            /// </summary>
            public static readonly IMessagePackFormatter<T> Formatter = FloatStruct<T>.Layout == null ? null : new FloatStructFormatter<T>(FloatStruct<T>.Layout);
        }

        private class FloatStructFormatter<T> : IMessagePackFormatter<T>
        {
            private readonly FloatStruct<T> _layout;

            public FloatStructFormatter(FloatStruct<T> layout)
            {
                _layout = layout;
            }

            public int Serialize(ref byte[] bytes, int offset, T value, IFormatterResolver formatterResolver)
            {
                int start = offset;
                offset += MessagePackBinary.WriteArrayHeader(ref bytes, offset, _layout.Count);
                foreach (float component in _layout.Split(value))
                {
                    offset += MessagePackBinary.WriteSingle(ref bytes, offset, component);
                }

                return offset - start;
            }

            public T Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
            {
                int start = offset;
                int size;
                int count = MessagePackBinary.ReadArrayHeader(bytes, offset, out size);
                offset += size;
                var components = new float[_layout.Count];
                for (int i = 0; i < count; i++)
                {
                    // Extra array elements are still read as floats and then dropped, where
                    // MessagePack skips them whatever their type.
                    float component = MessagePackBinary.ReadSingle(bytes, offset, out size);
                    offset += size;
                    if (i < components.Length)
                    {
                        components[i] = component;
                    }
                }

                readSize = offset - start;
                return _layout.Join(components);
            }
        }
    }
}
