// Stand-in for the Unity engine: the engine's seedable random generator.
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random _generator = new System.Random();

        public static void InitState(int seed)
        {
            _generator = new System.Random(seed);
        }

        // Both ends included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (float)_generator.NextDouble();
        }

        // The maximum is excluded; an empty range gives min.
        public static int Range(int min, int max)
        {
            return max > min ? _generator.Next(min, max) : min;
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = _generator.NextDouble() * Math.PI * 2.0;
                double radius = Math.Sqrt(_generator.NextDouble());
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }
    }
}
