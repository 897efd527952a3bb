/*
 * Skill data with a lifetime in turns plus effects for HP recovery and for the target, shown
 * through the HpDrain tooltip class.
 */
using System;
using System.Xml.Serialization;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class HpDrain : SkillInfo
    {
        public int AliveTurn;
        public VAHeader HpRecoverEffectPath;
        public VAHeader TargetEffectPath;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.HpDrain);
        }
    }
}
