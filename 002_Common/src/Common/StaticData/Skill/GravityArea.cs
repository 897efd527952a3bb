/*
 * Skill data for an area that lasts AliveTurn turns, with a radius, a damping speed and an area
 * effect; it has no tooltip class.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class GravityArea : SkillInfo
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
            return null;
        }
    }
}
