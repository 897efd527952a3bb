/*
 * Abstract base for all sling action data, serializable both by XmlSerializer and by MessagePack
 * as a union of fourteen subtypes. Each subtype must define HitCount. HitCountUsingTooltip falls
 * back to HitCount unless a subtype overrides it, as Missile does.
 */
using System;
using System.Xml.Serialization;
using MessagePack;

namespace Common.StaticData.SlingAction
{
    [Serializable]
    [XmlType("SlingActionInfo")]
    [XmlInclude(typeof(ChainSlash))]
    [XmlInclude(typeof(LockOnLaser))]
    [XmlInclude(typeof(Laser))]
    [XmlInclude(typeof(SummonMinion))]
    [XmlInclude(typeof(GrabMove))]
    [XmlInclude(typeof(Rush))]
    [Union(2, typeof(LockOnLaser))]
    [Union(3, typeof(ChainSlash))]
    [Union(4, typeof(Laser))]
    [Union(5, typeof(Rush))]
    [Union(6, typeof(SummonMinion))]
    [Union(7, typeof(GrabMove))]
    [Union(8, typeof(MpGain))]
    [Union(9, typeof(PushArea))]
    [XmlInclude(typeof(GiveShield))]
    [XmlInclude(typeof(TouchAddBuff))]
    [XmlInclude(typeof(MpGain))]
    [XmlInclude(typeof(PushArea))]
    [Union(0, typeof(Slash))]
    [Union(1, typeof(Bomb))]
    [XmlInclude(typeof(Missile))]
    [XmlInclude(typeof(ShotMonster))]
    [Union(10, typeof(GiveShield))]
    [Union(11, typeof(TouchAddBuff))]
    [Union(12, typeof(Missile))]
    [Union(13, typeof(ShotMonster))]
    [XmlInclude(typeof(Bomb))]
    [XmlInclude(typeof(Slash))]
    public abstract class SlingActionInfo : IntegerKeyData
    {
        public Types.ActionTableType TableType;
        public Types.DamageType DamageType;

        public HitFreezeInfo FreezeInfo;
        /// <summary>
        /// Abstract, so each subtype must say how many hits it counts; most here return 0.
        /// </summary>
        public abstract int HitCount { get; }
        public virtual int HitCountUsingTooltip { get { return HitCount; } }
        public bool IsMovingAction = false;
        /// <summary>
        /// RotateInfo and ClientInfo start non-null, so data that omits them still yields objects.
        /// </summary>
        public Action.ActionRotateInfo RotateInfo = new Action.ActionRotateInfo();

        public Action.ActionClientInfo ClientInfo = new Action.ActionClientInfo();
    }
}
