/*
 * Abstract base for combo action data read from XML and MessagePack, holding the damage type, hit
 * freeze, rotation and client settings shared by every concrete action. The XmlInclude list lets
 * XmlSerializer read subclasses polymorphically, and the Union keys tag each subclass in
 * MessagePack data. Subclasses must supply HitCount, and the tooltip values fall back to it unless
 * overridden.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Action;
using Common.Types;
using MessagePack;

namespace Common.StaticData.ComboAction
{
    /// <summary>
    /// Union keys are written into serialized data, so each must stay unique and unchanged for
    /// existing payloads to read back; MultiLockOnMissile holds key 17 even though it appears
    /// earlier in the XmlInclude list.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(Slash)), XmlInclude(typeof(Bomb)), XmlInclude(typeof(Laser)), XmlInclude(typeof(LockOnLaser)), XmlInclude(typeof(NearLaser)),
    XmlInclude(typeof(Missile)), XmlInclude(typeof(LockOnMissile)), XmlInclude(typeof(MultiLockOnMissile)), XmlInclude(typeof(NearMissile)),
    XmlInclude(typeof(HomingMissile)), XmlInclude(typeof(ChainSlash)), XmlInclude(typeof(Grab)), XmlInclude(typeof(SlingMissile)),
    XmlInclude(typeof(Rush)), XmlInclude(typeof(LockOnRush)), XmlInclude(typeof(NearRush)), XmlInclude(typeof(LockOnSummonMinion)),
    XmlInclude(typeof(Acceleration)), XmlInclude(typeof(PushArea)), XmlInclude(typeof(AddBuff))]
    [Union(0, typeof(Slash)), Union(1, typeof(Bomb)), Union(2, typeof(Laser)), Union(3, typeof(LockOnLaser)), Union(4, typeof(NearLaser)),
    Union(5, typeof(Missile)), Union(6, typeof(LockOnMissile)), Union(7, typeof(NearMissile)), Union(8, typeof(HomingMissile)),
    Union(9, typeof(ChainSlash)), Union(10, typeof(Grab)), Union(11, typeof(SlingMissile)), Union(12, typeof(Rush)), Union(13, typeof(LockOnRush)),
    Union(14, typeof(NearRush)), Union(15, typeof(LockOnSummonMinion)), Union(16, typeof(Acceleration)), Union(17, typeof(MultiLockOnMissile)),
    Union(18, typeof(PushArea)), Union(19, typeof(AddBuff))]
    [XmlType("ComboActionInfo")]
    public abstract class ComboActionInfo : IntegerKeyData
    {
        public DamageType DamageType;

        public HitFreezeInfo FreezeInfo;

        public ActionRotateInfo RotateInfo = new ActionRotateInfo();
        public ActionClientInfo ClientInfo = new ActionClientInfo();

        public abstract int HitCount
        {
            get;
        }

        /// <summary>
        /// The tooltip hit count defaults to HitCount; subclasses override it where the tooltip
        /// shows only one shot or area.
        /// </summary>
        public virtual int HitCountUsingTooltip
        {
            get { return HitCount; }
        }

        /// <summary>
        /// Number of projectiles shown in tooltips; this stays zero unless a subclass overrides it.
        /// </summary>
        public virtual int CountUsingTooltip 
        {
            get { return 0; }
        }
    }
}
