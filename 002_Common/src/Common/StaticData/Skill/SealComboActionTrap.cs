/*
 * Trap skill data with a lifetime in turns, a combo seal turn count and an effect for the sealed
 * target; it has no tooltip class.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("SealComboActionTrap")]
    public class SealComboActionTrap : SkillInfo
    {
        public int AliveTurn;
        public int SealComboTurn;
        public VAHeader TargetSealEffectPath;

        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
