/*
 * Laid out like SealComboActionTrap, with SealSkillTurn in place of SealComboTurn, and likewise no
 * tooltip class.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class SealSkillTrap : SkillInfo
    {
        public int AliveTurn;
        public int SealSkillTurn;
        public VAHeader TargetSealEffectPath;

        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
