/*
 * Reports tooltip figures for the LockOnMissile skill, deriving hit count and missile count from
 * the record's MissileInfos list. The other figures, including damage rates, radius and turns, are
 * zero, and ApplyMonsterIds is null. The constructor stores the record, level and mono flag in
 * inherited and typed fields.
 */
using System.Collections.Generic;
using Common.StaticData.Action;
using Common.StaticData.Skill;
using Common.Types;
using System.Linq;

namespace Common.SkillTooltip {
    public class LockOnMissile : ISkillTooltip {
        private StaticData.Skill.LockOnMissile _staticInfo;

        public LockOnMissile(StaticData.Skill.LockOnMissile info, int level, bool isMono)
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
                // Each missile contributes one direct hit plus the sum of its splashes'
                // MaxHitCount. For two missiles with splash hit counts {3} and {2, 1}, the total
                // is (1+3)+(1+2+1)=8. A missile with no splashes counts 1, and an empty
                // MissileInfos gives 0.
                return _staticInfo.MissileInfos.Sum(info => {
                    return 1 + info.SplashInfos.Sum(splashInfo => splashInfo.MaxHitCount);
                });
            }
        }

        /// <summary>
        /// Counts missile entries, not hits, so the two-missile example gives 2 here even though
        /// MaxHitCount is 8.
        /// </summary>
        public override float Count
        {
            get { return _staticInfo.MissileInfos.Count; }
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
