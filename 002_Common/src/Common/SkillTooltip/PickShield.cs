/*
 * Provides tooltip figures for PickShield. AliveTurn and ShieldAliveTurn both report the record's
 * ShieldAliveTurn, every other numeric figure is zero, and the monster list is null. The
 * constructor stores the record, level and mono flag.
 */
using System.Collections.Generic;
using Common.StaticData.Skill;

namespace Common.SkillTooltip {
    public class PickShield : ISkillTooltip {
        private StaticData.Skill.PickShield _staticInfo;
        /// <summary>
        /// level and isMono go only into inherited fields; none of this class's getters depend on
        /// them.
        /// </summary>
        public PickShield(StaticData.Skill.PickShield info, int level, bool isMono)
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
        /// MaxHitCount and Count are 0 here, unlike LightningRod, where both are 1.
        /// </summary>
        public override float MaxHitCount
        {
            get { return 0; }
        }

        public override float Count
        {
            get { return 0; }
        }

        public override float HitInterval
        {
            get { return 0; }
        }

        public override float PushSpeed
        {
            get { return 0; }
        }

        public override float Radius
        {
            get { return 0; }
        }

        /// <summary>
        /// AliveTurn mirrors ShieldAliveTurn, so a record value of 3 shows as 3 for both; no
        /// separate AliveTurn is read from the record.
        /// </summary>
        public override float AliveTurn
        {
            get { return _staticInfo.ShieldAliveTurn; }
        }

        public override float ShieldAliveTurn
        {
            get { return _staticInfo.ShieldAliveTurn; }
        }

        public override float DampingSpeed
        {
            get { return 0; }
        }

        public override List<int> ApplyMonsterIds
        {
            // Null instead of an empty list, as with the other skills that have no target filter,
            // so callers must check before iterating.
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
