/*
 * Supplies tooltip figures for the chain lightning skill straight from its static record, with no
 * buff lookup. MaxHitCount, HitInterval and Radius are read from the record on each call, Count is
 * fixed at 1f, and every other figure is 0f or null.
 */
using Common.Types;
using Common.StaticInfo;

namespace Common.SkillTooltip
{
    public class ChainLightning : ISkillTooltip
    {
        Common.StaticData.Skill.ChainLightning _staticInfo;

        /// <summary>
        /// Only stores its arguments; it reads no StaticInfoManager table.
        /// </summary>
        public ChainLightning(Common.StaticData.Skill.ChainLightning info, int level, bool isMono)
        {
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
        /// Passed through from the record as a float; for example, a record MaxHitCount of 3 shows
        /// as 3f.
        /// </summary>
        public override float MaxHitCount { get { return _staticInfo.MaxHitCount; } }
        /// <summary>
        /// Count stays 1f whatever the record holds.
        /// </summary>
        public override float Count { get { return 1f;} }
        /// <summary>
        /// HitInterval and Radius likewise come straight from the record, with no scaling by level.
        /// </summary>
        public override float HitInterval { get { return _staticInfo.HitInterval; } }
        public override float PushSpeed { get { return 0f; } }
        public override float Radius { get { return _staticInfo.Radius; } }
        public override float AliveTurn { get { return 0f; } }
        public override float ShieldAliveTurn { get { return 0f; } }
        public override float DampingSpeed { get { return 0f; } }
        public override System.Collections.Generic.List<int> ApplyMonsterIds { get { return null; } }

        public override float AdditionalNormalAttackDamageToSummoner { get { return 0f; } }
        public override float AdditionalNormalAttackDamageToMonster { get { return 0f; } }
        public override float AdditionalSlingActionDamageToSummoner { get { return 0f; } }
        public override float AdditionalSlingActionDamageToMonster { get { return 0f; } }
        public override float AdditionalComboActionDamageToSummoner { get { return 0f; } }
        public override float AdditionalComboActionDamageToMonster { get { return 0f; } }
    }
}
