// Stand-in for MessagePack's Unity extension (MessagePack.Unity.Extension): resolves arrays of the
// engine structs, each written whole as one extension block of little-endian floats.
using System;
using System.Buffers.Binary;
using MessagePack.Formatters;
using MessagePack.Unity;
using UnityEngine;

namespace MessagePack.Unity.Extension
{
    public class UnityBlitResolver : IFormatterResolver
    {
        public static readonly IFormatterResolver Instance = new UnityBlitResolver();

        private UnityBlitResolver()
        {
        }

        public IMessagePackFormatter<T> GetFormatter<T>()
        {
            return Cache<T>.Formatter;
        }

        private static object Make(Type arrayType)
        {
            // Only arrays of these four structs resolve here, unlike MessagePack's
            // UnityBlitResolver, which also covers arrays of Vector4, Rect and Bounds.
            var types = new[] { typeof(Vector2), typeof(Vector3), typeof(Quaternion), typeof(Color) };
            int index = Array.IndexOf(types, arrayType.IsArray ? arrayType.GetElementType() : null);
            if (index < 0)
            {
                return null;
            }

            return Activator.CreateInstance(typeof(BlitFormatter<>).MakeGenericType(types[index]), (sbyte)(30 + index));
        }

        private static class Cache<T>
        {
            public static readonly IMessagePackFormatter<T> Formatter = (IMessagePackFormatter<T>)Make(typeof(T));
        }

        private class BlitFormatter<TElement> : IMessagePackFormatter<TElement[]>
        {
            private readonly sbyte _typeCode;
            private readonly FloatStruct<TElement> _layout = FloatStruct<TElement>.Layout;

            public BlitFormatter(sbyte typeCode)
            {
                _typeCode = typeCode;
            }

            public int Serialize(ref byte[] bytes, int offset, TElement[] value, IFormatterResolver formatterResolver)
            {
                if (value == null)
                {
                    return MessagePackBinary.WriteNil(ref bytes, offset);
                }

                var data = new byte[value.Length * _layout.Count * sizeof(float)];
                int position = 0;
                foreach (var element in value)
                {
                    foreach (float component in _layout.Split(element))
                    {
                        BinaryPrimitives.WriteSingleLittleEndian(data.AsSpan(position), component);
                        position += sizeof(float);
                    }
                }

                return MessagePackBinary.WriteExtensionFormat(ref bytes, offset, _typeCode, data);
            }

            public TElement[] Deserialize(byte[] bytes, int offset, IFormatterResolver formatterResolver, out int readSize)
            {
                if (MessagePackBinary.IsNil(bytes, offset))
                {
                    readSize = 1;
                    return null;
                }

                var ext = MessagePackBinary.ReadExtensionFormat(bytes, offset, out readSize);
                if (ext.TypeCode != _typeCode)
                {
                    throw new InvalidOperationException(string.Format("Extension type {0} is not {1}.", ext.TypeCode, _typeCode));
                }

                var result = new TElement[ext.Data.Length / (_layout.Count * sizeof(float))];
                int position = 0;
                for (int i = 0; i < result.Length; i++)
                {
                    var components = new float[_layout.Count];
                    for (int c = 0; c < components.Length; c++)
                    {
                        components[c] = BinaryPrimitives.ReadSingleLittleEndian(ext.Data.AsSpan(position));
                        position += sizeof(float);
                    }

                    result[i] = _layout.Join(components);
                }

                return result;
            }
        }
    }
}
