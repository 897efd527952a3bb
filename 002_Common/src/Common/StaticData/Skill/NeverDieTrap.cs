/*
 * Skill data with a lifetime in turns and a monster effect; it has no tooltip class.
 */
using System;
using System.Xml.Serialization;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class NeverDieTrap : SkillInfo
    {
        public int AliveTurn;
        public VAHeader MonsterEffectPath;

        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
