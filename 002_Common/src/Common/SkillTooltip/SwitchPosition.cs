/*
 * Tooltip values for the SwitchPosition skill, taken from the buff that the skill names through
 * BuffId. The constructor fetches that buff's info once from StaticInfoManager and keeps it;
 * AliveTurn reads this cached entry. The damage-rate and damage-reduction getters instead call
 * GetBuffTableValue with the BuffId and one StatusType on every read. All remaining stats report
 * zero, and ApplyMonsterIds reports null.
 */
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticData.Skill;

namespace Common.SkillTooltip
{
    class SwitchPosition : ISkillTooltip
    {
        /// <summary>
        /// Set at construction; every buff-table getter reads its BuffId.
        /// </summary>
        private Common.StaticData.Skill.SwitchPosition _staticInfo = null;
        private BuffInfo _buffInfo = null;

        public SwitchPosition(Common.StaticData.Skill.SwitchPosition info, int level, bool isMono)
        {
            dt = info;
            _staticInfo = info;
            _level = level;
            _isMono = isMono;
            // Runs after _staticInfo is set because it needs BuffId. The cached entry is used only
            // by AliveTurn.
            _buffInfo = Common.StaticInfo.StaticInfoManager.Instance.BuffInfos[_staticInfo.BuffId];
        }

        /// <summary>
        /// Each damage getter pairs one tooltip stat with one StatusType of the skill's buff, so
        /// changing a mapping changes only that stat.
        /// </summary>
        public override float NormalAttackDamageRate { get { return GetBuffTableValue(_staticInfo.BuffId, Types.StatusType.NormalDamageRate); } }
        public override float AdditionalNormalAttackDamageToSummoner { get { return GetBuffTableValue(_staticInfo.BuffId, Types.StatusType.AddNormalDamageToSummoner); } }
        public override float AdditionalNormalAttackDamageToMonster { get { return GetBuffTableValue(_staticInfo.BuffId, Types.StatusType.AddNormalDamageToMonster); } }
        public override float SlingActionDamageRate { get { return GetBuffTableValue(_staticInfo.BuffId, Types.StatusType.SlingActionDamageRate); } }
        public override float AdditionalSlingActionDamageToSummoner { get { return GetBuffTableValue(_staticInfo.BuffId, Types.StatusType.SlingActionDamageToSummoner); } }
        public override float AdditionalSlingActionDamageToMonster { get { return GetBuffTableValue(_staticInfo.BuffId, Types.StatusType.SlingActionDamageToMonster); } }
        public override float ComboActionDamageRate { get { return GetBuffTableValue(_staticInfo.BuffId, Types.StatusType.ComboDamageRate); } }
        public override float AdditionalComboActionDamageToSummoner { get { return GetBuffTableValue(_staticInfo.BuffId, Types.StatusType.ComboDamageToSummoner); } }
        public override float AdditionalComboActionDamageToMonster { get { return GetBuffTableValue(_staticInfo.BuffId, Types.StatusType.ComboDamageToMonster); } }
        public override float DamageReduceRate { get { return GetBuffTableValue(_staticInfo.BuffId, Types.StatusType.DamageReduceRate); } }
        public override float MaxHitCount { get { return 0f; } }
        public override float Count { get { return 0f; } }
        public override float HitInterval { get { return 0f; } }
        public override float PushSpeed { get { return 0f; } }
        public override float Radius { get { return 0f; } }
        /// <summary>
        /// Falls back to 0 when no buff info was cached.
        /// </summary>
        public override float AliveTurn { get { return _buffInfo == null ? 0 : _buffInfo.AliveTurn; } }
        public override float ShieldAliveTurn { get { return 0f; } }
        public override float DampingSpeed { get { return 0f; } }
        public override List<int> ApplyMonsterIds { get { return null; } }
    }
}
