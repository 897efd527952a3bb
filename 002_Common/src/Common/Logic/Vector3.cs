using System;

namespace Common.Logic
{
    /// <summary>
    /// A table's 3D value; Convert gives the engine's vector.
    /// </summary>
    [Serializable]
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public UnityEngine.Vector3 Convert()
        {
            return new UnityEngine.Vector3(X, Y, Z);
        }
    }
}
