/*
 * Skill data for a size change that lasts AliveTurn turns: a defense size, pushing settings, ids
 * of a parabolic move and a sling move, a model scale for each of small, medium and large, a buff
 * id, a hit freeze, and effects for defender hits, freezing, sizing up and sizing down.
 */
using System;
using System.Xml.Serialization;
using Common.StaticData.Actor;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    [XmlType("ChangeSize")]
    public class ChangeSize : SkillInfo
    {
        public int AliveTurn;
        public float DefenseSize;
        public PusingInfo PushingInfo;
        public int ParabolicMoveId;
        public int SlingMoveId;
        public float SmallModelScale;
        public float MediumModelScale;
        public float LargeModelScale;
        public string BuffId;
        public HitFreezeInfo ChangeSizeFreezeInfo;
        public VAHeader OverrideDefenderHitEffectPath;
        public VAHeader FreezeEffect;
        public VAHeader SizeUpEffect;
        public VAHeader SizeDownEffect;

        public bool IsSelfSealCombo;

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.ChangeSize);
        }
    }
}
