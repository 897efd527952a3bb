/*
 * Concrete tooltip builders for individual skills, each wrapping its matching static skill data
 * and the chosen level and table set. Each constructor stores the data in both dt and a typed
 * field, so base lookups by Id and subclass reads of skill-specific fields see the same object.
 * Buff-based skills derive their attack and damage numbers from per-level buff rows through
 * GetBuffTableValue. Other skills return constants or fields of their static data. Helper creates
 * the right subclass from a skill id by reflection; the caller still has to call Init before
 * reading the lists.
 */
using System;
using System.Collections.Generic;
using Common.StaticData;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;

namespace Common.SkillTooltip
{
    /// <summary>
    /// Tooltip for the HpDrain skill, where the only skill-specific value is AliveTurn. Damage and
    /// Hp still come from the base table lookups when those types are configured.
    /// </summary>
    public class HpDrain : ISkillTooltip
    {
        Common.StaticData.Skill.HpDrain _staticInfo;

        public HpDrain(Common.StaticData.Skill.HpDrain info, int level, bool isMono)
        {
            dt = info;
            _staticInfo = info;
            _level = level;
            _isMono = isMono;
        }
       
        public override float NormalAttackDamageRate { get { return 0f; } }
        public override float SlingActionDamageRate { get { return 0; } }
        public override float ComboActionDamageRate { get { return 0; } }
        public override float DamageReduceRate { get { return 0; } }
        public override float MaxHitCount { get { return 0f; } }
        public override float Count { get { return 0f; } }
        public override float HitInterval { get { return 0f; } }
        public override float PushSpeed { get { return 0f; } }
        public override float Radius { get { return 0f; } }
        /// <summary>
        /// Taken straight from the static data, with no level dependence, unlike table-backed
        /// values.
        /// </summary>
        public override float AliveTurn { get { return _staticInfo.AliveTurn; } }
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

    /// <summary>
    /// Tooltip for KillStack, whose attack and damage-reduction numbers all come from the buff
    /// named by its BuffId, looked up at the current level.
    /// </summary>
    public class KillStack : ISkillTooltip
    {
        Common.StaticData.Skill.KillStack _staticInfo;
        BuffInfo _buffInfo;

        public KillStack(Common.StaticData.Skill.KillStack info, int level, bool isMono)
        {
            dt = info;
            _staticInfo = info;
            _level = level;
            _isMono = isMono;

            // Buff definition is only looked up when an id is set, which leaves _buffInfo null for
            // skills without a buff; AliveTurn handles that case.
            if (!string.IsNullOrEmpty(_staticInfo.BuffId))
            {
                _buffInfo = StaticInfoManager.Instance.BuffInfos[_staticInfo.BuffId];
            }
        }
        
        /// <summary>
        /// Every value here goes through GetBuffTableValue, so an empty BuffId, a stat the buff
        /// does not list, or a missing level row each gives 0.
        /// </summary>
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
        public override float MaxHitCount { get { return 0; } }
        public override float Count { get { return 0; } }
        public override float HitInterval { get { return 0f; } }
        public override float PushSpeed { get { return 0f; } }
        public override float Radius { get { return 0f; } }
        /// <summary>
        /// AliveTurn comes from the buff definition, not the per-level table, so it is the same at
        /// every level.
        /// </summary>
        public override float AliveTurn { get { return _buffInfo == null ? 0 : _buffInfo.AliveTurn; } }
        public override float ShieldAliveTurn { get { return 0f; } }
        public override float DampingSpeed { get { return 0f; } }
        public override List<int> ApplyMonsterIds { get { return null; } }
    }

    /// <summary>
    /// Tooltip for LightningManSkill, showing normal-attack values from its damage-penalty buff
    /// plus move-speed and hit-count numbers read from its own static data.
    /// </summary>
    public class LightningManSkill : ISkillTooltip
    {
        Common.StaticData.Skill.LightningManSkill _staticInfo;
        BuffInfo _buffInfo;

        public LightningManSkill(Common.StaticData.Skill.LightningManSkill info, int level, bool isMono)
        {
            dt = info;
            _staticInfo = info;
            _level = level;
            _isMono = isMono;
            // Unlike KillStack, the lookup runs without checking for an empty id, so the static
            // data must name a penalty buff.
            _buffInfo = StaticInfoManager.Instance.BuffInfos[_staticInfo.DamagePenaltyBuffId];
        }
        
        /// <summary>
        /// Adds the six LightningManSkill-only tooltip types after the base types. It makes a
        /// second pass over the same parameters, so these entries always follow every base entry,
        /// whatever their position in the data.
        /// </summary>
        public override void Init()
        {
            // Must run first, because the base Init clears _numbers; calling it after the loop
            // would erase the extra entries.
            base.Init();
            for (var index = 0; index < TooltipInfo.TooltipParams.Count; index++)
            {
                switch (TooltipInfo.TooltipParams[index].TooltipType)
                {
                    case SkillTooltipType.AddNormalDamageRateWhenHit:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, AddNormalDamageRateWhenHit));
                        break;
                    case SkillTooltipType.MoveSpeedRate_Small:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, MoveSpeedRate_Small));
                        break;
                    case SkillTooltipType.MoveSpeedRate_Medium:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, MoveSpeedRate_Medium));
                        break;
                    case SkillTooltipType.MoveSpeedRate_Large:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, MoveSpeedRate_Large));
                        break;
                    case SkillTooltipType.HitCountDamageRate_Min:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, HitCountDamageRate_Min));
                        break;
                    case SkillTooltipType.HitCountDamageRate_Rate:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, HitCountDamageRate_Rate));
                        break;
                }
            }
        }
        
        /// <summary>
        /// Only the normal-attack values come from the penalty buff; sling, combo and
        /// damage-reduction values are fixed at 0.
        /// </summary>
        public override float NormalAttackDamageRate { get { return GetBuffTableValue(_staticInfo.DamagePenaltyBuffId, StatusType.NormalDamageRate); } }
        public override float AdditionalNormalAttackDamageToSummoner { get { return GetBuffTableValue(_staticInfo.DamagePenaltyBuffId, StatusType.AddNormalDamageToSummoner); } }
        public override float AdditionalNormalAttackDamageToMonster { get { return GetBuffTableValue(_staticInfo.DamagePenaltyBuffId, StatusType.AddNormalDamageToMonster); } }
        public override float SlingActionDamageRate { get { return 0; } }
        public override float AdditionalSlingActionDamageToSummoner { get { return 0; } }
        public override float AdditionalSlingActionDamageToMonster { get { return 0; } }
        public override float ComboActionDamageRate { get { return 0; } }
        public override float AdditionalComboActionDamageToSummoner { get { return 0; } }
        public override float AdditionalComboActionDamageToMonster { get { return 0; } }
        public override float DamageReduceRate { get { return 0; } }
        public override float MaxHitCount { get { return 0; } }
        public override float Count { get { return 0; } }
        public override float HitInterval { get { return 0f; } }
        public override float PushSpeed { get { return 0f; } }
        public override float Radius { get { return 0f; } }
        public override float AliveTurn { get { return 0f; } }
        public override float ShieldAliveTurn { get { return 0f; } }
        public override float DampingSpeed { get { return 0f; } }
        /// <summary>
        /// These read the static data directly and do not depend on level or table choice.
        /// </summary>
        public float AddNormalDamageRateWhenHit { get { return _staticInfo.AddNormalDamageRateWhenHit; } }
        public float MoveSpeedRate_Small { get { return _staticInfo.SmallMoveRateInfo.MoveSpeedRate; } }
        public float MoveSpeedRate_Medium { get { return _staticInfo.MediumMoveRateInfo.MoveSpeedRate; } }
        public float MoveSpeedRate_Large { get { return _staticInfo.LargeMoveRateInfo.MoveSpeedRate; } }
        /// <summary>
        /// Only the first hit-count entry is shown, and 0 is returned for both its Min and its Rate
        /// when the list is empty.
        /// </summary>
        public float HitCountDamageRate_Min { get { return _staticInfo.HitCountDamageRates.Count > 0 ? _staticInfo.HitCountDamageRates[0].Min : 0; } }
        public float HitCountDamageRate_Rate { get { return _staticInfo.HitCountDamageRates.Count > 0 ? _staticInfo.HitCountDamageRates[0].Rate : 0; } }
        public override List<int> ApplyMonsterIds { get { return null; } }
    }

    /// <summary>
    /// Tooltip for DelayedComboAction, with the same buff-driven values as KillStack but with the
    /// buff definition required rather than optional.
    /// </summary>
    public class DelayedComboAction : ISkillTooltip
    {
        Common.StaticData.Skill.DelayedComboAction _staticInfo;
        BuffInfo _buffInfo;

        public DelayedComboAction(Common.StaticData.Skill.DelayedComboAction info, int level, bool isMono)
        {
            dt = info;
            _staticInfo = info;
            _level = level;
            _isMono = isMono;

            // Looked up unconditionally, so BuffId must be set; AliveTurn still guards against a
            // null result.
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
        public override float MaxHitCount { get { return 0; } }
        public override float Count { get { return 0; } }
        public override float HitInterval { get { return 0f; } }
        public override float PushSpeed { get { return 0f; } }
        public override float Radius { get { return 0f; } }
        public override float AliveTurn { get { return _buffInfo == null ? 0 : _buffInfo.AliveTurn; } }
        public override float ShieldAliveTurn { get { return 0f; } }
        public override float DampingSpeed { get { return 0f; } }
        public override List<int> ApplyMonsterIds { get { return null; } }
    }

    /// <summary>
    /// Tooltip for CountDownBomb, showing a single hit with a radius taken from static data; damage
    /// comes from the base skill table lookups.
    /// </summary>
    public class CountDownBomb : ISkillTooltip
    {
        Common.StaticData.Skill.CountDownBomb _staticInfo;

        public CountDownBomb(Common.StaticData.Skill.CountDownBomb info, int level, bool isMono)
        {
            dt = info;
            _staticInfo = info;
            _level = level;
            _isMono = isMono;
        }
        
        
        public override float NormalAttackDamageRate { get { return 0f; } }
        public override float SlingActionDamageRate { get { return 0f; } }
        public override float ComboActionDamageRate { get { return 0f; } }
        public override float DamageReduceRate { get { return 0f; } }
        /// <summary>
        /// Fixed at 1, so the tooltip always shows one hit and one instance for this skill.
        /// </summary>
        public override float MaxHitCount { get { return 1f; } }
        public override float Count { get { return 1f; } }
        public override float HitInterval { get { return 0f; } }
        public override float PushSpeed { get { return 0f; } }
        /// <summary>
        /// Radius is read from static data and does not vary with level.
        /// </summary>
        public override float Radius { get { return _staticInfo.Radius; } }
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

    /// <summary>
    /// Builds tooltip objects without the caller needing to know the concrete class.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Picks the subclass from the skill data's GetTooltipType and calls its (data, level,
        /// isMono) constructor. The returned object has empty lists until the caller runs Init.
        /// </summary>
        public static ISkillTooltip MakeSkillTooltipInstance(int id, int level, bool isMono)
        {
            var skillInfo = StaticInfoManager.Instance.SkillInfos[id];
            // Activator binds by the runtime types of the arguments, so the type must have a
            // public constructor taking the actual skill data type, an int and a bool. The cast
            // throws if that type does not derive from ISkillTooltip.
            return (ISkillTooltip)Activator.CreateInstance(skillInfo.GetTooltipType(), new object[] { skillInfo, level, isMono });
        }
    }
}
