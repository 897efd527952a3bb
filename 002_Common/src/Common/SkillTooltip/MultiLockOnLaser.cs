/*
 * Supplies tooltip figures for MultiLockOnLaser, whose record holds a list of lasers. Count is the
 * list length, while hit count, hit interval and push speed come from the first laser only,
 * falling back to 0 when the list is empty. Damage rates, radius, turns and damping are zero, and
 * no monster list is given.
 */
using System.Collections.Generic;
using Common.StaticData.Skill;
using Common.Types;

namespace Common.SkillTooltip {
    public class MultiLockOnLaser : ISkillTooltip {
        private StaticData.Skill.MultiLockOnLaser _staticInfo;

        public MultiLockOnLaser(StaticData.Skill.MultiLockOnLaser info, int level, bool isMono)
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
            // Only LaserInfos[0] is read. If the lasers differ, for example the first allows 3
            // hits and the second 5, the tooltip shows 3. The Count check avoids indexing an empty
            // list.
            get { return _staticInfo.LaserInfos.Count > 0 ? _staticInfo.LaserInfos[0].MaxHitCount : 0; }
        }

        public override float Count
        {
            // The number of lasers, so three LaserInfos give Count 3, while MaxHitCount still
            // comes from the first laser alone.
            get
            { return _staticInfo.LaserInfos.Count; }
        }

        public override float HitInterval
        {
            get { return _staticInfo.LaserInfos.Count > 0 ? _staticInfo.LaserInfos[0].HitInterval : 0; }
        }

        public override float PushSpeed
        {
            // Dereferences the first laser's PushInfo, so that entry must carry a PushInfo
            // whenever the list is not empty.
            get { return _staticInfo.LaserInfos.Count > 0 ? _staticInfo.LaserInfos[0].PushInfo.Speed : 0; }
        }

        public override float Radius
        {
            get { return 0f; }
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
            get { return 0f; }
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
