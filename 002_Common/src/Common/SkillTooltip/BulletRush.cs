/*
 * Tooltip values for the BulletRush skill, built from its static skill data plus a level and a
 * mono flag. Only MaxHitCount and Radius come from the data, both from the rush's splash info.
 * Every other stat reports zero, and ApplyMonsterIds reports null. These two getters read the
 * stored info on every call, so that info must carry RushInfo and SplashInfo by the time they are
 * read.
 */
using System.Collections.Generic;
using Common.StaticData.Skill;

namespace Common.SkillTooltip
{
    class BulletRush : ISkillTooltip
    {
        /// <summary>
        /// Set at construction; MaxHitCount and Radius read its rush info.
        /// </summary>
        private Common.StaticData.Skill.BulletRush _staticInfo = null;

        public BulletRush(Common.StaticData.Skill.BulletRush info, int level, bool isMono)
        {
            // The same info object goes into the inherited dt and into the typed field that the
            // getters read.
            dt = info;
            _staticInfo = info;
            _level = level;
            _isMono = isMono;
        }

        public override float NormalAttackDamageRate { get { return 0f; } }
        public override float SlingActionDamageRate { get { return 0f; } }
        public override float ComboActionDamageRate { get { return 0f; } }
        public override float DamageReduceRate { get { return 0f; } }
        /// <summary>
        /// Reports one more than the splash hit limit, so a splash MaxHitCount of 3 shows as 4.
        /// </summary>
        public override float MaxHitCount { get { return _staticInfo.RushInfo.SplashInfo.MaxHitCount + 1; } }
        public override float Count { get { return 1f; } }
        public override float HitInterval { get { return 0f; } }
        public override float PushSpeed { get { return 0f; } }
        /// <summary>
        /// The splash radius is passed through unchanged.
        /// </summary>
        public override float Radius { get { return _staticInfo.RushInfo.SplashInfo.Radius; } }
        public override float AliveTurn { get { return 0f; } }
        public override float ShieldAliveTurn { get { return 0f; } }
        public override float DampingSpeed { get { return 0f; } }
        public override List<int> ApplyMonsterIds { get { return null; } }

        public override float AdditionalNormalAttackDamageToSummoner { get { return 0f; } }
        public override float AdditionalNormalAttackDamageToMonster { get { return 0f; } }
        public override float AdditionalSlingActionDamageToSummoner { get { return 0f; } }
        public override float AdditionalSlingActionDamageToMonster { get { return 0f; } }
        public override float AdditionalComboActionDamageToSummoner { get { return 0f; } }
        public override float AdditionalComboActionDamageToMonster { get { return 0f; } }
    }
}
