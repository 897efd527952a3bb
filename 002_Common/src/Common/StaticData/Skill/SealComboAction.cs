/*
 * Skill data with a lifetime in turns, a damage value, a single-target flag, a radius, a sealed
 * turn count, and marking and area effects; its tooltip class is SealComboAction.
 */
using System;
using System.Xml.Serialization;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [XmlType("SealComboAction")]
    [Serializable]
    public class SealComboAction : SkillInfo
    {
        public int AliveTurn;
        public float Damage;
        public bool IsSingleTarget;
        public float Radius;
        public int SealedTurn;
        public VAHeader MarkingEffectPath;
        public VAHeader AreaEffectPath;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.SealComboAction);
        }
    }
}
