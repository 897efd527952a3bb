/*
 * Skill data with a damage penalty buff id, move and hit-damping rates for the small, medium and
 * large cases, a normal damage rate added on hit, and a list of damage rates keyed by hit count.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class LightningManSkill : SkillInfo
    {
        /// <summary>
        /// One pair of rates, used once for each of the three size cases.
        /// </summary>
        [Serializable]
        public class MoveRateInfo
        {
            public float MoveSpeedRate;
            public float HitDampingRate;
        }

        public string DamagePenaltyBuffId;

        public MoveRateInfo SmallMoveRateInfo;
        public MoveRateInfo MediumMoveRateInfo;
        public MoveRateInfo LargeMoveRateInfo;

        public float AddNormalDamageRateWhenHit;
        /// <summary>
        /// Each HitCountDamageRate element is read directly into the list, with no wrapper element.
        /// </summary>
        [XmlElement("HitCountDamageRate")]
        public List<DamageInfo.HitCountDamageRate> HitCountDamageRates;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.LightningManSkill);
        }
    }
}
