/*
 * Derives tooltip figures for PiratesSkill from its single MissileInfo. Hit count is the missile
 * plus all its splashes, and radius is taken from the first splash. Damage rates, turns, push and
 * bonus figures are zero, and ApplyMonsterIds is null. The constructor stores the record, level
 * and mono flag.
 */
using System.Collections.Generic;
using System.Linq;

namespace Common.SkillTooltip {
    /// <summary>
    /// Declared without an access modifier, so unlike the public tooltip classes it is internal to
    /// its assembly.
    /// </summary>
    class PiratesSkill : ISkillTooltip {
        private StaticData.Skill.PiratesSkill _staticInfo;

        public PiratesSkill(StaticData.Skill.PiratesSkill info, int level, bool isMono)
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

        public override float MaxHitCount
        {
            get {
                // One direct hit plus every splash's MaxHitCount; splashes with 2 and 3 give
                // 1+2+3=6, and no splashes give 1.
                return 1 + _staticInfo.MissileInfo.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount);
            }
        }

        public override float Count
        {
            // A single missile, so Count is 1 however many splashes it has.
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
            get {
                // Uses the first splash's radius only; an empty SplashInfos gives 0 instead of
                // indexing past the end.
                return _staticInfo.MissileInfo.SplashInfos.Count == 0 ? 0 : _staticInfo.MissileInfo.SplashInfos[0].Radius;
            }
        }

        public override float AliveTurn
        {
            get { return 0; }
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
