/*
 * Supplies tooltip figures for the LockOnLaser skill, reading hit count, hit interval, radius,
 * push speed and damping from the static skill record. The constructor keeps that record in both
 * the inherited dt field and a typed field, plus the level and mono flag. Damage rates, turns and
 * bonus damage stay at zero, and ApplyMonsterIds is null.
 */
using System.Collections.Generic;
using Common.StaticData.Skill;
using Common.Types;

namespace Common.SkillTooltip {
    public class LockOnLaser : ISkillTooltip {
        private StaticData.Skill.LockOnLaser _staticInfo;

        public LockOnLaser(StaticData.Skill.LockOnLaser info, int level, bool isMono)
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
        /// Passed through from the record unchanged; there is no division of a lifetime by
        /// HitInterval as in Tornado.
        /// </summary>
        public override float MaxHitCount
        {
            get { return _staticInfo.MaxHitCount; }
        }

        /// <summary>
        /// Count is fixed at one, whereas MultiLockOnLaser returns the number of its LaserInfos.
        /// </summary>
        public override float Count
        {
            get { return 1; }
        }

        public override float HitInterval
        {
            get { return _staticInfo.HitInterval; }
        }

        /// <summary>
        /// PushSpeed and DampingSpeed both dereference PushInfo, so the record must carry a
        /// non-null PushInfo or these getters throw.
        /// </summary>
        public override float PushSpeed
        {
            get { return _staticInfo.PushInfo.Speed; }
        }

        public override float Radius
        {
            get { return _staticInfo.Radius; }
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
            get { return _staticInfo.PushInfo.Damping; }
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
