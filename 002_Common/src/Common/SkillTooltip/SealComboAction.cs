/*
 * Provides tooltip figures for SealComboAction, reading only Radius and AliveTurn from the skill
 * record. Every damage rate, count, timing and bonus is 0, and ApplyMonsterIds is null. Unlike
 * LockOnComboAction, it builds no monster list and uses no buff table. The constructor stores the
 * record, level and mono flag.
 */
using System.Collections.Generic;
using Common.StaticData.Skill;

namespace Common.SkillTooltip {
    public class SealComboAction : ISkillTooltip {
        private StaticData.Skill.SealComboAction _staticInfo;

        public SealComboAction(StaticData.Skill.SealComboAction info, int level, bool isMono)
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
        /// There are no hit figures: MaxHitCount, Count, HitInterval and PushSpeed are all 0.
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
            // Radius and AliveTurn pass straight through from the record, so a record with radius
            // 2.5 and 3 turns shows 2.5 and 3.
            get { return _staticInfo.Radius; }
        }

        public override float AliveTurn
        {
            get { return _staticInfo.AliveTurn; }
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
        /// Null rather than a list; this skill reports no monsters that the effect applies to.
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
