/*
 * Projectile movement data made of an abstract base with effect, start time, count and interval,
 * plus two variants read polymorphically from XML and tagged for MessagePack. Homing adds speed,
 * turn rate, deploy directions and a straight flag. Parabolic adds a hit effect, air time and a
 * height graph prefab path.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.Logic;
using MessagePack;

namespace Common.StaticData.Skill.Projectile
{
    [XmlInclude(typeof(Parabolic)), XmlInclude(typeof(Homing))]
    [Union(0, typeof(Homing)), Union(1, typeof(Parabolic))]
    [XmlType("IProjectileMove")]
    public abstract class IProjectileMove
    {
        public VAHeader EffectPath;
        public float StartTime;
        public int Count;
        public float Interval;
    }

    public class Homing : IProjectileMove
    {
        public float Speed;
        /// <summary>
        /// Turn rate falls back to 0.1 when the XML omits it.
        /// </summary>
        public float RotateSpeed = 0.1f;
        [XmlElement("DeployDir")]
        public List<Vector3> DeployDirs;
        public bool IsStraight;
    }

    public class Parabolic : IProjectileMove
    {
        public VAHeader HitEffectPath;
        public float AirTime;
        public string HeightGraphPrefabPath;
    }
}
