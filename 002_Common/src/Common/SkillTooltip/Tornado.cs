/*
 * Reports tooltip figures for Tornado from its skill record. Hit interval and radius pass through,
 * and hit count is derived as lifetime divided by hit interval. Count is one; damage rates, turns,
 * push and damping are zero, and no monster list is returned. The constructor stores the record,
 * level and mono flag.
 */
using System.Collections.Generic;
using Common.Types;

namespace Common.SkillTooltip {
    public class Tornado : ISkillTooltip {
        private StaticData.Skill.Tornado _staticInfo;

        public Tornado(StaticData.Skill.Tornado info, int level, bool isMono)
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
            // AliveTime divided by HitInterval; for example, AliveTime 3 and HitInterval 0.5 give
            // 6. A HitInterval of 0 is passed straight into the division.
            get { return _staticInfo.AliveTime / _staticInfo.HitInterval; }
        }

        public override float Count
        {
            // Count is fixed at 1; only MaxHitCount scales with the record's timing.
            get { return 1; }
        }

        public override float HitInterval
        {
            get { return _staticInfo.HitInterval; }
        }

        public override float PushSpeed
        {
            get { return 0; }
        }

        public override float Radius
        {
            // Radius and HitInterval pass through unchanged, while PushSpeed stays 0 because no
            // push data is read.
            get { return _staticInfo.Radius; }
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
