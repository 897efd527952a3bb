/*
 * Supplies tooltip figures for the boom shot skill straight from its static record, with no buff
 * lookup. PushSpeed comes from the record's PushInfo and Radius from the record. MaxHitCount and
 * Count are fixed at 1f, and every other figure is 0f or null.
 */
using Common.Types;
using Common.StaticInfo;

namespace Common.SkillTooltip
{
    public class BoomShot : ISkillTooltip
    {
        Common.StaticData.Skill.BoomShot _staticInfo;

        /// <summary>
        /// Only stores its arguments; unlike the buff-based tooltips, it reads no StaticInfoManager
        /// table.
        /// </summary>
        public BoomShot(Common.StaticData.Skill.BoomShot info, int level, bool isMono)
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
        /// Both are fixed at 1f, independent of level and of the record.
        /// </summary>
        public override float MaxHitCount { get { return 1f; } }
        public override float Count { get { return 1f; } }
        public override float HitInterval { get { return 0f; } }
        /// <summary>
        /// Dereferences PushInfo on each call, so a record with a null PushInfo throws here rather
        /// than at construction.
        /// </summary>
        public override float PushSpeed { get { return _staticInfo.PushInfo.Speed; } }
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
