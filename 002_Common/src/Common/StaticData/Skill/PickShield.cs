/*
 * Skill data with a shield area effect and a shield lifetime in turns, shown through the
 * PickShield tooltip class.
 */
using System;
using System.Xml.Serialization;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class PickShield : SkillInfo
    {
        public VAHeader ShieldAreaEffectPath;
        public int ShieldAliveTurn;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.PickShield);
        }
    }
}
