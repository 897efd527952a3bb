/*
 * Supplies tooltip figures for the change size skill by pairing its static record with the buff
 * that record names. The constructor stores the record, level and mono flag and caches the buff
 * entry from StaticInfoManager, so its tables must be loaded first. Every damage-rate and
 * damage-reduction getter passes the record's BuffId and one StatusType to GetBuffTableValue.
 * AliveTurn reads the skill record, not the buff, and the other figures are 0f or null.
 */
using Common.Types;
using Common.StaticInfo;

namespace Common.SkillTooltip
{
    public class ChangeSize : ISkillTooltip
    {
        /// <summary>
        /// Skill record read on each call for BuffId and AliveTurn.
        /// </summary>
        Common.StaticData.Skill.ChangeSize _staticInfo;
        Common.StaticData.BuffInfo _buffInfo;

        /// <summary>
        /// A null info throws NullReferenceException at the BuffId lookup; level and isMono are not
        /// read by this class's own getters.
        /// </summary>
        public ChangeSize(Common.StaticData.Skill.ChangeSize info, int level, bool isMono)
        {
            dt = info;
            _staticInfo = info;
            _level = level;
            _isMono = isMono;

            _buffInfo = StaticInfoManager.Instance.BuffInfos[_staticInfo.BuffId];
        }

        public override float NormalAttackDamageRate { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.NormalDamageRate); } }
        public override float AdditionalNormalAttackDamageToSummoner { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToSummoner); } }
        public override float AdditionalNormalAttackDamageToMonster { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.AddNormalDamageToMonster); } }

        public override float SlingActionDamageRate { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageRate); } }
        public override float AdditionalSlingActionDamageToSummoner { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToSummoner); } }
        public override float AdditionalSlingActionDamageToMonster { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.SlingActionDamageToMonster); } }

        public override float ComboActionDamageRate { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageRate); } }
        public override float AdditionalComboActionDamageToSummoner { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToSummoner); } }
        public override float AdditionalComboActionDamageToMonster { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.ComboDamageToMonster); } }

        public override float DamageReduceRate { get { return GetBuffTableValue(_staticInfo.BuffId, StatusType.DamageReduceRate); } }
        public override float MaxHitCount { get { return 0f; } }
        public override float Count { get { return 0f; } }
        public override float HitInterval { get { return 0f; } }
        public override float PushSpeed { get { return 0f; } }
        /// <summary>
        /// Radius is fixed at 0f for this skill.
        /// </summary>
        public override float Radius { get { return 0f; } }
        /// <summary>
        /// Duration comes from the skill record rather than the cached buff entry, which is the
        /// reverse of the betray tooltip.
        /// </summary>
        public override float AliveTurn { get { return _staticInfo.AliveTurn; } }
        public override float ShieldAliveTurn { get { return 0f; } }
        public override float DampingSpeed { get { return 0f; } }
        public override System.Collections.Generic.List<int> ApplyMonsterIds { get { return null; } }
    }
}
