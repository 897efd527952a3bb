/*
 * Mp cap, per-turn change, and the rage mode hp threshold and bonus points.
 */
using System;

namespace Common.StaticData
{
    [Serializable]
    public class MpInfo
    {
        public int MaxPoint;
        public int TurnChange;
        public float RageModeHpThreshold;
        public int RageModeAdditionalPoint;
    }
}
