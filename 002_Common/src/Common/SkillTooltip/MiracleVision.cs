/*
 * Turns the MiracleVision skill's buff into tooltip figures. The constructor resolves the buff row
 * from BuffInfos by the skill's BuffId. Each damage-rate and reduction property then asks
 * GetBuffTableValue for one StatusType of that same buff, and AliveTurn reads the resolved row's
 * AliveTurn. Hit counts, radius, push and shield figures are zero, and no monster list is given.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticInfo;
using Common.StaticData.Skill;
using Common.Types;

namespace Common.SkillTooltip {
    public class MiracleVision : ISkillTooltip {
        private StaticData.Skill.MiracleVision _staticInfo;
        private BuffInfo _buffInfo;

        public MiracleVision(StaticData.Skill.MiracleVision info, int level, bool isMono)
        {
            dt = info;
            _staticInfo = info;
            _level = level;
            _isMono = isMono;
            // Resolved once at construction, so AliveTurn does not see later changes to the buff
            // table; a null result makes AliveTurn report 0.
            _buffInfo = StaticInfoManager.Instance.BuffInfos[_staticInfo.BuffId];
        }

        public override float NormalAttackDamageRate
        {
            // Every rate getter passes the same BuffId with a different StatusType; for example,
            // NormalDamageRate uses StatusType.NormalDamageRate. The value comes from
            // GetBuffTableValue on each access and is not stored here.
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.NormalDamageRate); }
        }

        public override float AdditionalNormalAttackDamageToSummoner
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToSummoner); }
        }

        public override float AdditionalNormalAttackDamageToMonster
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToMonster); }
        }

        public override float SlingActionDamageRate
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageRate); }
        }

        public override float AdditionalSlingActionDamageToSummoner
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToSummoner); }
        }

        public override float AdditionalSlingActionDamageToMonster
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToMonster); }
        }

        public override float ComboActionDamageRate
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageRate); }
        }

        public override float AdditionalComboActionDamageToSummoner
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToSummoner); }
        }

        public override float AdditionalComboActionDamageToMonster
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToMonster); }
        }

        public override float DamageReduceRate
        {
            get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.DamageReduceRate); }
        }

        /// <summary>
        /// No hit or spread figures apply to this skill, so MaxHitCount, Count, HitInterval,
        /// PushSpeed and Radius are fixed at 0.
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
            // Unlike LockOnComboAction, the duration comes from the buff row, not the skill
            // record, and falls back to 0 when the lookup yielded null.
            get { return _buffInfo == null ? 0 : _buffInfo.AliveTurn; }
        }

        public override float ShieldAliveTurn
        {
            get { return 0f; }
        }

        public override float DampingSpeed
        {
            get { return 0f; }
        }

        public override List<int> ApplyMonsterIds
        {
            get { return null; }
        }
    }
}
