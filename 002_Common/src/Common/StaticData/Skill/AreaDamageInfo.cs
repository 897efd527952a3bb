/*
 * Serializable settings for an area hit: a radius, separate percent damage for actors and for
 * summoners, and an effect; LockOnMissileWithDamageArea reads the two percents from it.
 */
using System;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class AreaDamageInfo
    {
        public float Radius;
        public float PercentDamageForActor;
        public float PercentDamageForSummoner;
        public VAHeader EffectPath;
    }
}
