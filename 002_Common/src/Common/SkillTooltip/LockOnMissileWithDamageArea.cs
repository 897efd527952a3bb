/*
 * Gives tooltip figures for a single missile with a damage area. Hit count comes from the
 * missile's splash list, radius from the area damage, and AliveTurn from the skill record. Every
 * other figure is zero or null, and construction only stores the record, level and mono flag.
 */
using System.Collections.Generic;
using Common.StaticData.Skill;

namespace Common.SkillTooltip {
    public class LockOnMissileWithDamageArea : ISkillTooltip {
        private StaticData.Skill.LockOnMissileWithDamageArea _staticInfo;

        public LockOnMissileWithDamageArea(StaticData.Skill.LockOnMissileWithDamageArea info, int level, bool isMono)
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
            // Counts splash entries rather than summing their MaxHitCount as LockOnMissile and
            // PiratesSkill do. With three splashes each allowing two hits, this gives 1+3=4, not
            // 7.
            get { return 1 + _staticInfo.MissileInfo.SplashInfos.Count; }
        }

        public override float Count
        {
            // Count is one because the record holds a single MissileInfo, not a list.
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
            // Radius is taken from AreaDamage, not from the missile's splashes, so splash sizes do
            // not change this figure.
            get { return _staticInfo.AreaDamage.Radius; }
        }

        public override float AliveTurn
        {
            // AliveTurn comes from the skill record itself rather than from AreaDamage.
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
