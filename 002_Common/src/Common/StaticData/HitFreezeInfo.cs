using System;

namespace Common.StaticData
{
    /// <summary>
    /// Slows the hit actors to FreezeSpeed for Duration seconds.
    /// </summary>
    [Serializable]
    public class HitFreezeInfo
    {
        public enum FreezeType
        {
            None,
            Attacker,
            Defense,
            All,
        }

        public FreezeType FreezingType;
        public float FreezeSpeed;
        public float Duration;
        public bool ApplyVelocity;
        public bool IsScaleFreeze;
        public bool IsEffectFreeze;
    }
}
