using System;
using System.Xml.Serialization;

namespace Common.StaticData
{
    /// <summary>
    /// How an actor moves when shot; SlingInfo and ParabolicInfo add what their moves need.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(SlingInfo)), XmlInclude(typeof(ParabolicInfo))]
    [XmlType("MoveInfo")]
    public class MoveInfo : IntegerKeyData
    {
        public float AttackSize;
        public float MaxMovingSpeed;
        public float MinDampingSpeed;
        public float MaxDampingSpeed;
        public bool StopWhenHit;
    }
}
