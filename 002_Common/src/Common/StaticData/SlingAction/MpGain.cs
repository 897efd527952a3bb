/*
 * Sling action data with an MP amount, an activation count defaulting to 1 and an MP effect; its
 * HitCount is always 0.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.SlingAction
{
    [Serializable]
    [XmlType("MpGain")]
    public class MpGain : SlingActionInfo
    {
        public int MpAmount;
        public int MaxActivateCount = 1;
        public DirectingInfo.MonsterAliveGainMpInfo MpEffect;

        public override int HitCount
        {
            get { return 0; }
        }
    }
}
