using System;

namespace Common.Logic
{
    /// <summary>
    /// A table's 2D value; Convert gives the engine's vector.
    /// </summary>
    [Serializable]
    public struct Vector2
    {
        public float X;
        public float Y;

        public UnityEngine.Vector2 Convert()
        {
            return new UnityEngine.Vector2(X, Y);
        }
    }
}
