/*
 * Skill data for one lock-on missile and a damage area that lasts AliveTurn turns; through
 * IPercentDamagable it reports the area's actor and summoner percent damage.
 */
using System;
using Common.StaticData.Action;
using Common.SkillTooltip;

namespace Common.StaticData.Skill
{
    [Serializable]
    public class LockOnMissileWithDamageArea : SkillInfo, IPercentDamagable
    {
        public MissileInfo MissileInfo;
        public int AliveTurn;
        public AreaDamageInfo AreaDamage;

        /// <summary>
        /// Returns 0 when AreaDamage is null instead of throwing; the summoner getter below does
        /// the same.
        /// </summary>
        public float GetPercentDamageForActor()
        {
            return AreaDamage?.PercentDamageForActor ?? 0f;
        }

        public float GetPercentDamageForSummoner()
        {
            return AreaDamage?.PercentDamageForSummoner ?? 0f;
        }

        public override Type GetTooltipType()
        {
            return typeof(Common.SkillTooltip.LockOnMissileWithDamageArea);
        }
    }
}
