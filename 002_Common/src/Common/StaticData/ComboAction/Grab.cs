/*
 * Combo action data for grabbing a target, with throw and pull speeds, an offset, and a shield
 * lifetime in turns.
 */
using System;
using System.Xml.Serialization;
using Common.Logic;
using Common.Types;

namespace Common.StaticData.ComboAction
{
    [Serializable]
    [XmlType("Grab")]
    public class Grab : ComboActionInfo
    {
        public float ThrowSpeed;
        public float PullingSpeed;
        public Vector3 Offset;

        public int ShieldAliveTurn;

        public override int HitCount
        {
            get { return 0; }
        }

        /// <summary>
        /// The action deals no counted hits, yet its tooltip shows one hit.
        /// </summary>
        public override int HitCountUsingTooltip
        {
            get { return 1; }
        }
    }
}
