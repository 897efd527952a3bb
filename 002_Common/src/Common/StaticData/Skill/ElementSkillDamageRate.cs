/*
 * Skill data with a lifetime in turns and a summoner effect; GetTooltipType returns null, so there
 * is no tooltip class.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("ElementSkillDamageRate")]
    public class ElementSkillDamageRate : SkillInfo
    {
        public int AliveTurn;
        public VAHeader SummonerEffectPath;

        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
