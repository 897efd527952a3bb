/*
 * Tooltip values for the HomingMissile skill, built from its static skill data plus a level and a
 * mono flag. Only Count is derived from the data; every other stat reports zero, and
 * ApplyMonsterIds reports null. The typed info is kept so Count can reach the missile list
 * directly.
 */
using System.Collections.Generic;
using Common.StaticData.Skill;

namespace Common.SkillTooltip
{
    class HomingMissile : ISkillTooltip
    {
        /// <summary>
        /// Set at construction; Count reads its missiles.
        /// </summary>
        private Common.StaticData.Skill.HomingMissile _staticInfo = null;

        public HomingMissile(Common.StaticData.Skill.HomingMissile info, int level, bool isMono)
        {
            // The same info object goes into the inherited dt and into the typed field that Count
            // reads.
            dt = info;
            _staticInfo = info;
            _level = level;
            _isMono = isMono;
        }

        public override float NormalAttackDamageRate { get { return 0f; } }
        public override float SlingActionDamageRate { get { return 0f; } }
        public override float ComboActionDamageRate { get { return 0f; } }
        public override float DamageReduceRate { get { return 0f; } }
        public override float MaxHitCount { get { return 0f; } }
        /// <summary>
        /// Counts the curved missile entries, so a skill with three CurvedMissileInfo elements
        /// shows 3. The static class starts the list empty, so a skill with no entries shows 0.
        /// </summary>
        public override float Count { get { return _staticInfo.CurvedMissileInfos.Count; } }
        public override float HitInterval { get { return 0f; } }
        public override float PushSpeed { get { return 0f; } }
        public override float Radius { get { return 0f; } }
        public override float AliveTurn { get { return 0f; } }
        public override float ShieldAliveTurn { get { return 0f; } }
        public override float DampingSpeed { get { return 0f; } }
        public override List<int> ApplyMonsterIds { get { return null; } }

        public override float AdditionalNormalAttackDamageToSummoner { get { return 0f; } }
        public override float AdditionalNormalAttackDamageToMonster { get { return 0f; } }
        public override float AdditionalSlingActionDamageToSummoner { get { return 0f; } }
        public override float AdditionalSlingActionDamageToMonster { get { return 0f; } }
        public override float AdditionalComboActionDamageToSummoner { get { return 0f; } }
        public override float AdditionalComboActionDamageToMonster { get { return 0f; } }
    }
}
