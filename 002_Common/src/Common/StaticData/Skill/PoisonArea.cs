/*
 * Skill data with the same fields as GravityArea (lifetime, radius, damping speed, area effect and
 * two flags), but with a PoisonArea tooltip class.
 */
using System;
using System.Xml.Serialization;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("PoisonArea")]
    public class PoisonArea : SkillInfo
    {
        public int AliveTurn;
        public float Radius;
        public float DampingSpeed;
        public VAHeader AreaEffectPath;

		/// <summary>
		/// Both flags are false unless the XML sets them.
		/// </summary>
		public bool IsAttachTarget = false;
		public bool IsFinishWhenDead = false;

		public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.PoisonArea);
        }
    }
}
