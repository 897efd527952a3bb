/*
 * Exposes the tooltip figures for the LightningRod skill as fixed overrides of ISkillTooltip. The
 * constructor stores the static skill record both in the inherited dt field and in a typed field,
 * along with the level and mono flag. Only AliveTurn reads from that record. MaxHitCount and Count
 * are one, and the damage, push, radius, shield and bonus figures are zero.
 */
using System.Collections.Generic;
using Common.StaticData.Action;
using Common.StaticData.Skill;
using Common.Types;

namespace Common.SkillTooltip {
    public class LightningRod : ISkillTooltip {
        private StaticData.Skill.LightningRod _staticInfo;

        /// <summary>
        /// Takes the skill's static record; level and isMono are kept only in inherited fields, and
        /// no property in this class reads them.
        /// </summary>
        public LightningRod(StaticData.Skill.LightningRod info, int level, bool isMono)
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
        /// One hit and one instance, fixed whatever the record holds, unlike LockOnLaser, which
        /// reads MaxHitCount from data.
        /// </summary>
        public override float MaxHitCount
        {
            get { return 1; }
        }

        public override float Count
        {
            get { return 1; }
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

        public override float AliveTurn
        {
            get { return _staticInfo.AliveTurn; }
        }

        public override float ShieldAliveTurn
        {
            get { return 0; }
        }

        public override float DampingSpeed
        {
            get { return 0; }
        }

        public override List<int> ApplyMonsterIds
        {
            // Returns null rather than an empty list, so any caller that iterates it must check
            // for null first.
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
