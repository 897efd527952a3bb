// Stand-in for MessagePack's Unity extension: the engine structs that are written as their float
// components, in order (x, y, z, w or r, g, b, a).
using System;
using UnityEngine;

namespace MessagePack.Unity
{
    internal class FloatStruct<T>
    {
        public static readonly FloatStruct<T> Layout = (FloatStruct<T>)For(typeof(T));

        private readonly Func<T, float[]> _split;
        private readonly Func<float[], T> _join;

        private FloatStruct(int count, Func<T, float[]> split, Func<float[], T> join)
        {
            Count = count;
            _split = split;
            _join = join;
        }

        public int Count { get; private set; }

        public float[] Split(T value)
        {
            return _split(value);
        }

        public T Join(float[] components)
        {
            return _join(components);
        }

        private static object For(Type type)
        {
            if (type == typeof(Vector2))
            {
                return new FloatStruct<Vector2>(2, v => new[] { v.x, v.y }, f => new Vector2(f[0], f[1]));
            }

            if (type == typeof(Vector3))
            {
                return new FloatStruct<Vector3>(3, v => new[] { v.x, v.y, v.z }, f => new Vector3(f[0], f[1], f[2]));
            }

            if (type == typeof(Quaternion))
            {
                return new FloatStruct<Quaternion>(4, q => new[] { q.x, q.y, q.z, q.w }, f => new Quaternion(f[0], f[1], f[2], f[3]));
            }

            if (type == typeof(Color))
            {
                return new FloatStruct<Color>(4, c => new[] { c.r, c.g, c.b, c.a }, f => new Color(f[0], f[1], f[2], f[3]));
            }

            return null;
        }
    }
}
