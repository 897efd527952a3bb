/*
 * Camera shake entry with a Scale, keyed by Id.
 */
using System;

namespace Common.StaticData
{
    [Serializable]
    public class ShakeInfo : IStaticData<string>, ICloneable
    {
        public string Id;
        public float Scale;

        public string Key { get { return Id; } }

        public object Clone()
        {
            // A shallow copy is enough because the fields are a string and a float. Changing the
            // copy's Scale leaves the original unchanged.
            return MemberwiseClone();
        }
    }
}
