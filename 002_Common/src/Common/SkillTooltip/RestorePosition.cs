/*
 * Supplies tooltip figures for RestorePosition. Every numeric property returns 0 and
 * ApplyMonsterIds returns null, so none of the figures depend on the skill record, level or mono
 * flag. The constructor still stores the record in the inherited dt field and a typed field, along
 * with level and isMono, in the same way as the other tooltip classes.
 */
using System.Collections.Generic;
using Common.StaticData.Skill;

namespace Common.SkillTooltip {
    public class RestorePosition : ISkillTooltip {
        private StaticData.Skill.RestorePosition _staticInfo;

        /// <summary>
        /// Sets dt, _level and _isMono just as the other tooltip constructors do, so any inherited
        /// member that reads them finds them filled.
        /// </summary>
        public RestorePosition(StaticData.Skill.RestorePosition info, int level, bool isMono)
        {
            dt = info;
            _staticInfo = info;
            _level = level;
            _isMono = isMono;
        }

        public override float NormalAttackDamageRate
        {
            get { return 0f; }
        }

        public override float SlingActionDamageRate
        {
            get { return 0f; }
        }

        public override float ComboActionDamageRate
        {
            get { return 0f; }
        }

        public override float DamageReduceRate
        {
            get { return 0f; }
        }

        /// <summary>
        /// All counts, timings and radii are fixed at 0, and nothing is read from the record.
        /// </summary>
        public override float MaxHitCount
        {
            get { return 0f; }
        }

        public override float Count
        {
            get { return 0f; }
        }

        public override float HitInterval
        {
            get { return 0f; }
        }

        public override float PushSpeed
        {
            get { return 0f; }
        }

        public override float Radius
        {
            get { return 0f; }
        }

        public override float AliveTurn
        {
            get { return 0f; }
        }

        public override float ShieldAliveTurn
        {
            get { return 0f; }
        }

        public override float DampingSpeed
        {
            get { return 0f; }
        }

        /// <summary>
        /// Null rather than an empty list, so callers must check before iterating.
        /// </summary>
        public override List<int> ApplyMonsterIds
        {
            get { return null; }
        }

        public override float AdditionalNormalAttackDamageToSummoner
        {
            get { return 0f; }
        }

        public override float AdditionalNormalAttackDamageToMonster
        {
            get { return 0f; }
        }

        public override float AdditionalSlingActionDamageToSummoner
        {
            get { return 0f; }
        }

        public override float AdditionalSlingActionDamageToMonster
        {
            get { return 0f; }
        }

        public override float AdditionalComboActionDamageToSummoner
        {
            get { return 0f; }
        }

        public override float AdditionalComboActionDamageToMonster
        {
            get { return 0f; }
        }
    }
}
