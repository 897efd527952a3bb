/*
 * Pairs a disc capsule id with a count of that capsule.
 */
using System;

namespace Common.StaticData
{
    [Serializable]
    public class FixedCubeInfo
    {
        public int DiscCapsuleId;
        public int Count;
    }
}
