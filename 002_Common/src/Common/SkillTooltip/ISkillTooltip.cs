/*
 * Turns a skill's static data and level into the numbers and id lists shown in its tooltip.
 * Subclasses supply the source data, level and table choice in their constructors, and override
 * the abstract values. Init then walks the tooltip parameters configured for the skill id in order
 * and records each recognised value. Damage, Hp, HpRate and Shield come from per-level skill table
 * rows, and percent damage comes from the skill data itself. Init must run before
 * GetToolTipNumbers or GetIntegerList is read, because both lists start empty and only Init fills
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.StaticData;
using Common.StaticData.Action;
using Common.StaticData.Skill;
using Common.StaticInfo;
using Common.Types;

namespace Common.SkillTooltip
{
    /// <summary>
    /// Base for per-skill tooltip builders. Each subclass fills dt, _level and _isMono in its
    /// constructor and answers every abstract value, returning 0 or null where a value does not
    /// apply to that skill.
    /// </summary>
    public abstract class ISkillTooltip
    {
        /// <summary>
        /// Source skill data, which must be set before anything reads Id, TooltipInfo or the
        /// percent-damage values, since all of them go through it.
        /// </summary>
        protected SkillInfo dt;
        /// <summary>
        /// Looked up again by Id on every access, with no caching, so Init and each damage getter
        /// repeat the dictionary lookup.
        /// </summary>
        protected SkillTooltipInfo TooltipInfo { get { return StaticInfoManager.Instance.SkillTooltipInfos[Id]; } }
        
        /// <summary>
        /// Level used as part of every skill and buff table key, so the same skill shows different
        /// numbers per level.
        /// </summary>
        protected int _level;
        protected bool _isMono;

        /// <summary>
        /// Reads one per-level buff stat and returns 0 instead of failing when the id is empty, the
        /// buff is unknown, the buff does not list the stat, or no row exists for this level.
        /// </summary>
        protected float GetBuffTableValue(string buffId, StatusType statusType)
        {
            if (string.IsNullOrEmpty(buffId))
            {
                return 0;
            }
            
            var buffInfo = StaticInfoManager.Instance.BuffInfos[buffId];
            if (buffInfo == null)
            {
                return 0;
            }

            // Skips the table lookup for stats the buff never declares, so, for example, a buff
            // listing only NormalDamageRate yields 0 for DamageReduceRate.
            if (!buffInfo.TypeList.Contains(statusType))
            {
                return 0;
            }

            BuffTable table = null;
            
            // The key combines buff id, current level and stat, so a row missing for one level
            // gives 0 only at that level.
            if (!_isMono)
                table = StaticInfoManager.Instance.BuffTable.Get(new BuffKeyType(buffId, _level, statusType));
            else
                table = MonoStaticInfoManager.Instance.BuffTable.Get(new BuffKeyType(buffId, _level, statusType));

            if (table == null)
            {
                return 0;
            }

            return table.Value;
        }
        
        /// <summary>
        /// Looks up the row keyed by skill id, level and parameter, then picks the monster or
        /// summoner column. For example, with MonsterValue 120 and SummonerValue 40, the default
        /// call returns 120, and passing false returns 40. A missing row gives 0.
        /// </summary>
        protected float GetSkillTableValue(int skillId, SkillParamType type, bool isMonsterValue = true)
        {
            SkillTable table = null;
            
            if (!_isMono)
                table = StaticInfoManager.Instance.SkillTable.Get(new SkillKeyType(skillId, _level, type));
            else
                table = MonoStaticInfoManager.Instance.SkillTable.Get(new SkillKeyType(skillId, _level, type));
            
            if (table == null)
            {
                return 0;
            }

            return isMonsterValue ? table.MonsterValue : table.SummonerValue;
        }
        
        /// <summary>
        /// Ordered (type, value) pairs built by Init and returned as-is by GetToolTipNumbers; a
        /// subclass Init may append further pairs.
        /// </summary>
        protected List<KeyValuePair<SkillTooltipType, float>> _numbers = new List<KeyValuePair<SkillTooltipType, float>>();
        /// <summary>
        /// Ordered (type, id list) pairs for list-valued tooltip entries; in the shown code only
        /// ApplyMonsterIds goes here.
        /// </summary>
        protected List<KeyValuePair<SkillTooltipType, List<int>>> _list = new List<KeyValuePair<SkillTooltipType, List<int>>>();

        /// <summary>
        /// Rebuilds both lists from the skill's tooltip parameters, keeping their configured order.
        /// For example, parameters [MonsterDamage, Radius, ApplyMonsterIds] give _numbers =
        /// [(MonsterDamage, m), (Radius, r)] and _list = [(ApplyMonsterIds, ids)]. Types not
        /// handled here are ignored, so subclasses can add them in their own Init.
        /// </summary>
        public virtual void Init()
        {
            // Clearing first makes repeated Init calls replace the previous results instead of
            // appending duplicates.
            _numbers.Clear();
            _list.Clear();
            
            // With no tooltip definition for this skill, both lists stay empty.
            if (TooltipInfo == null)
            {
                return;
            }
            
            // One entry per parameter, so a type listed twice in the data produces two pairs with
            // the same value.
            for (var index = 0; index < TooltipInfo.TooltipParams.Count; index++)
            {
                switch (TooltipInfo.TooltipParams[index].TooltipType)
                {
                    case SkillTooltipType.SummonerDamage:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, SummonerDamage));
                        break;
                    case SkillTooltipType.MonsterDamage:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, MonsterDamage));
                        break;
                    case SkillTooltipType.PercentSummonerDamage:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, PercentSummonerDamage));
                        break;
                    case SkillTooltipType.PercentMonsterDamage:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, PercentMonsterDamage));
                        break;
                    case SkillTooltipType.SplashSummonerDamage:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, SplashSummonerDamage));
                        break;
                    case SkillTooltipType.SplashMonsterDamage:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, SplashMonsterDamage));
                        break;
                    case SkillTooltipType.Hp:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, Hp));
                        break;
                    case SkillTooltipType.HpRate:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, HpRate));
                        break;
                    case SkillTooltipType.Shield:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, Shield));
                        break;
                    case SkillTooltipType.NormalAttackDamageRate:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, NormalAttackDamageRate));
                        break;
                    case SkillTooltipType.AdditionalNormalAttackDamageToSummoner:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, AdditionalNormalAttackDamageToSummoner));
                        break;
                    case SkillTooltipType.AdditionalNormalAttackDamageToMonster:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, AdditionalNormalAttackDamageToMonster));
                        break;
                    case SkillTooltipType.SlingActionDamageRate:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, SlingActionDamageRate));
                        break;
                    case SkillTooltipType.AdditionalSlingActionDamageToSummoner:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, AdditionalSlingActionDamageToSummoner));
                        break;
                    case SkillTooltipType.AdditionalSlingActionDamageToMonster:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, AdditionalSlingActionDamageToMonster));
                        break;
                    case SkillTooltipType.ComboActionDamageRate:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, ComboActionDamageRate));
                        break;
                    case SkillTooltipType.AdditionalComboActionDamageToSummoner:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, AdditionalComboActionDamageToSummoner));
                        break;
                    case SkillTooltipType.AdditionalComboActionDamageToMonster:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, AdditionalComboActionDamageToMonster));
                        break;
                    case SkillTooltipType.DamageReduceRate:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, DamageReduceRate));
                        break;
                    case SkillTooltipType.MaxHitCount:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, MaxHitCount));
                        break;
                    case SkillTooltipType.Count:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, Count));
                        break;
                    case SkillTooltipType.HitInterval:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, HitInterval));
                        break;
                    case SkillTooltipType.PushSpeed:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, PushSpeed));
                        break;
                    case SkillTooltipType.AliveTurn:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, AliveTurn));
                        break;
                    case SkillTooltipType.ShieldAliveTurn:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, ShieldAliveTurn));
                        break;
                    case SkillTooltipType.DampingSpeed:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, DampingSpeed));
                        break;
                    case SkillTooltipType.Radius:
                        _numbers.Add(new KeyValuePair<SkillTooltipType, float>(TooltipInfo.TooltipParams[index].TooltipType, Radius));
                        break;
                    // The property value is stored even when it is null, so subclasses returning
                    // null put a pair with a null list into _list.
                    case SkillTooltipType.ApplyMonsterIds:
                        _list.Add(new KeyValuePair<SkillTooltipType, List<int>>(TooltipInfo.TooltipParams[index].TooltipType, ApplyMonsterIds));
                        break;
                }
            }
        }
        
        /// <summary>
        /// Returns the live list, so a later Init call changes what earlier callers hold.
        /// </summary>
        public List<KeyValuePair<SkillTooltipType, float>> GetToolTipNumbers()
        {
            return _numbers;
        }

        public List<KeyValuePair<SkillTooltipType, List<int>>> GetIntegerList()
        {
            return _list;
        }

        /// <summary>
        /// All skill table lookups in this class key on this id.
        /// </summary>
        public int Id { get { return dt.Id; } }
        /// <summary>
        /// Each subclass must answer every one of these; Init reads only those whose type is listed
        /// in the skill's tooltip parameters.
        /// </summary>
        public abstract float NormalAttackDamageRate { get; }
        public abstract float AdditionalNormalAttackDamageToSummoner { get; }
        public abstract float AdditionalNormalAttackDamageToMonster { get; }
        public abstract float SlingActionDamageRate { get; }
        public abstract float AdditionalSlingActionDamageToSummoner { get; }
        public abstract float AdditionalSlingActionDamageToMonster { get; }
        public abstract float ComboActionDamageRate { get; }
        public abstract float AdditionalComboActionDamageToSummoner { get; }
        public abstract float AdditionalComboActionDamageToMonster { get; }
        public abstract float DamageReduceRate { get; }
        public abstract float MaxHitCount { get; }
        public abstract float Count { get; }
        public abstract float HitInterval { get; }
        public abstract float PushSpeed { get; }
        public abstract float Radius { get; }
        public abstract float AliveTurn { get; }
        public abstract float ShieldAliveTurn { get; }
        public abstract float DampingSpeed { get; }
        public abstract List<int> ApplyMonsterIds { get; }

        /// <summary>
        /// Returns 0 unless the skill's tooltip parameters include SummonerDamage; Init only calls
        /// it when they do, so the check matters for direct callers.
        /// </summary>
        public virtual float SummonerDamage
        { 
            get 
            { 
                if (!TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.SummonerDamage))
                {
                    return 0f;
                }
                
                // The Damage row read from the summoner column; MonsterDamage below reads the same
                // row's monster column.
                return GetSkillTableValue(Id, SkillParamType.Damage, false);
            } 
        }
        public virtual float MonsterDamage
        {
            get
            {
                if (!TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.MonsterDamage))
                {
                    return 0f;
                }
                
                return GetSkillTableValue(Id, SkillParamType.Damage); 
            }
        }

        public virtual float SplashSummonerDamage
        {
            get
            {
                if (!TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.SplashSummonerDamage))
                {
                    return 0f;
                }
                
                // Splash values read the SubDamage row rather than Damage, using the same column
                // split as the direct damage pair.
                return GetSkillTableValue(Id, SkillParamType.SubDamage, false); 
            }
        }
        
        public virtual float SplashMonsterDamage
        {
            get
            {
                if (!TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.SplashMonsterDamage))
                {
                    return 0f;
                }
                
                return GetSkillTableValue(Id, SkillParamType.SubDamage); 
            }
        }
        
        /// <summary>
        /// Does no tooltip-parameter check and needs no table; it returns 0 unless the skill data
        /// implements IPercentDamagable.
        /// </summary>
        public virtual float PercentSummonerDamage
        {
            get
            {
                var percentDamagable = dt as IPercentDamagable;
                if (percentDamagable != null)
                {
                    return percentDamagable.GetPercentDamageForSummoner();
                }
                
                return 0f;
            }
        }
        
        public virtual float PercentMonsterDamage
        {
            get
            {
                var percentDamagable = dt as IPercentDamagable;
                if (percentDamagable != null)
                {
                    return percentDamagable.GetPercentDamageForActor();
                }
                
                return 0f;
            }
        }
        
        /// <summary>
        /// Hp, HpRate and Shield follow the same gate, returning 0 unless their type is configured,
        /// and read the monster column of their own parameter row.
        /// </summary>
        public virtual float Hp
        {
            get
            {
                if (!TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.Hp))
                {
                    return 0f;
                }
                
                return GetSkillTableValue(Id, SkillParamType.Hp); 
            }
        }

        /// <summary>
        /// Uses the same gated lookup as Hp, written as a conditional expression, and Shield below
        /// repeats it.
        /// </summary>
        public virtual float HpRate
        {
            get
            {
                return TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.HpRate)
                    ? GetSkillTableValue(Id, SkillParamType.HpRate)
                    : 0f;
            }
        }

        public virtual float Shield
        {
            get
            {
                return TooltipInfo.TooltipParams.Exists(e => e.TooltipType == SkillTooltipType.Shield)
                    ? GetSkillTableValue(Id, SkillParamType.Shield)
                    : 0f;
            }
        }
    }
}
