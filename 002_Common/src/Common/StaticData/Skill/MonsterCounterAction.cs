/*
 * Skill data with a lifetime in turns, a buff id and a shield lifetime in turns; GetTooltipType
 * returns null.
 */
using System;
using Common.StaticData.Skill.Projectile;

namespace Common.StaticData.Skill
{
    [Serializable]
    [System.Xml.Serialization.XmlType("MonsterCounterAction")]
    public class MonsterCounterAction : SkillInfo
    {
        public int AliveTurn;
        public string BuffId;
        public int ShieldAliveTurn;

        public override Type GetTooltipType()
        {
            return null;
        }
    }
}
