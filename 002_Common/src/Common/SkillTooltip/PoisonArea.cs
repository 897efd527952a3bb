/*
 * Reports tooltip figures for PoisonArea straight from the skill record, passing radius, AliveTurn
 * and DampingSpeed through unchanged. Count is one. Hit count, hit interval, push speed, damage
 * rates and bonus damage are zero, and no monster list is returned. The constructor stores the
 * record, level and mono flag.
 */
using System.Collections.Generic;
using Common.StaticData.Skill;

namespace Common.SkillTooltip {
    public class PoisonArea : ISkillTooltip {
        private StaticData.Skill.PoisonArea _staticInfo;

        public PoisonArea(StaticData.Skill.PoisonArea info, int level, bool isMono)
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
            // MaxHitCount stays 0 even though Count is 1, because no hit figure is derived from
            // AliveTurn or an interval here, unlike Tornado.
            get { return 0; }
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
            // Radius and AliveTurn are read on each access, so edits to the record object show on
            // the next call.
            get { return _staticInfo.Radius; }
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
            // DampingSpeed comes from the record itself, not from a PushInfo as in LockOnLaser,
            // and PushSpeed stays 0.
            get { return _staticInfo.DampingSpeed; }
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
