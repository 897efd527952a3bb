/*
 * Combo action data for a slung missile with speed, offset, normal and strong effects, and whether
 * it is destroyed on hit.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.Types;

namespace Common.StaticData.ComboAction
{
    [Serializable]
    [XmlType("SlingMissile")]
    public class SlingMissile : ComboActionInfo
    {
        public float Speed;
        public OffsetInfo Offset = new OffsetInfo();
        public bool DestroyWhenHit;

        public VAHeader EffectPath;
        public VAHeader StrongEffectPath;

        public override int HitCount
        {
            // Fixed at 50 regardless of the settings, while tooltips show 1 instead.
            get { return 50; }
        }

        public override int HitCountUsingTooltip
        {
            get { return 1; }
        }
    }
}
