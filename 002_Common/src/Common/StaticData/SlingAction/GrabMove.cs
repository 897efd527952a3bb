/*
 * Sling action data for a grab: start time, throw speed, delay, pulling speed and a Vector3
 * offset; its HitCount is always 0.
 */
using System;
using System.Xml.Serialization;
using Common.Logic;

namespace Common.StaticData.SlingAction
{
    [Serializable]
    [XmlType("GrabMove")]
    public class GrabMove : SlingActionInfo
    {
        public float StartTime;
        public float ThrowSpeed;
        public float DelayTime;
        public float PullingSpeed;
        public Vector3 Offset;

        public override int HitCount
        {
            get { return 0; }
        }
    }
}
