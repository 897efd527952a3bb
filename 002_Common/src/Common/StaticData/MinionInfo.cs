/*
 * Minion model, size, rotation range and effects, keyed by Id. Effect starts as an empty
 * EffectInfo rather than null.
 */
using System;
using Common.StaticData.Actor;

namespace Common.StaticData
{
    [Serializable]
    public class MinionInfo : IntegerKeyData
    {
        public string ModelPrefabPath;
        public float Size;
        public float RotateMinValue;
        public float RotateMaxValue;

        public EffectInfo Effect = new EffectInfo();
    }
}
