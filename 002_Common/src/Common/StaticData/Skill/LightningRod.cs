/*
 * Skill data with a lifetime in turns, a hit cap, a delay before attacking, and target and attack
 * effects; its tooltip class is LightningRod.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("LightningRod")]
    public class LightningRod : SkillInfo
    {
        public int AliveTurn;
        public int MaxHitCount;
        public float AttackDelayTime;
        public VAHeader TargetEffectPath;
        public VAHeader AttackEffectPath;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.LightningRod);
        }
    }
}
