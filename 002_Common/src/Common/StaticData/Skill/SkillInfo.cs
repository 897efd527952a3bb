/*
 * Skill static data built around an abstract SkillInfo base that holds timing, cost, presentation
 * and cooldown settings. It uses ShotActionInfo and IntervalActionInfo timing blocks, parameter
 * and buff value tables, and tooltip parameter data. XmlInclude and Union attributes register the
 * concrete skill types for XmlSerializer and MessagePack. InstantSkillType merges a list of flags
 * on its first non-None read and caches the result. ProcessTime is derived from the shot action's
 * delays, so ShotAction must be set before it is read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common.Locale;
using Common.Types;
using MessagePack;
using UnityEngine;

namespace Common.StaticData.Skill
{
    // Union keys are stored in serialized data, so each must stay unique and unchanged for
    // existing payloads; the numbering skips some values, such as 1 and 15.
    [XmlInclude(typeof(ChainLightning)), XmlInclude(typeof(GiveShield)), XmlInclude(typeof(PoisonArea)), XmlInclude(typeof(ChangeSize)),
    XmlInclude(typeof(KillStack)), XmlInclude(typeof(StatusDelta)), XmlInclude(typeof(LockOnMissile)), XmlInclude(typeof(RestorePosition)),
    XmlInclude(typeof(NextTurn)), XmlInclude(typeof(TrollPotion)), XmlInclude(typeof(OgrePotion)), XmlInclude(typeof(BoomShot)),
    XmlInclude(typeof(Tornado)), XmlInclude(typeof(LockOnLaser)), XmlInclude(typeof(ChainFireBall)), XmlInclude(typeof(ExposeWeakPoint)),
    XmlInclude(typeof(Betray)), XmlInclude(typeof(PickShield)), XmlInclude(typeof(PickMonsterHeal)), XmlInclude(typeof(AlchemistSkill)),
    XmlInclude(typeof(MultiLockOnLaser)), XmlInclude(typeof(LightningManSkill)), XmlInclude(typeof(MiracleVision)), XmlInclude(typeof(PiratesSkill)),
    XmlInclude(typeof(LightningRod)), XmlInclude(typeof(LockOnMissileWithDamageArea)),
    XmlInclude(typeof(SealComboActionTrap)), XmlInclude(typeof(SealSkillTrap)), XmlInclude(typeof(ClientDummyTrap)), XmlInclude(typeof(NeverDieTrap)),
    XmlInclude(typeof(CountDownBomb)), XmlInclude(typeof(SummonerCounterTrap)), XmlInclude(typeof(SealComboAction)), XmlInclude(typeof(HpDrain)),
    XmlInclude(typeof(DelayedComboAction)), XmlInclude(typeof(CounterAction)), XmlInclude(typeof(ElementSkillDamageRate)), XmlInclude(typeof(LockOnComboAction)), 
    XmlInclude(typeof(GravityArea)), XmlInclude(typeof(MonsterCounterAction))]
    [Union(0, typeof(BoomShot)), Union(2, typeof(ChainFireBall)), Union(3, typeof(StatusDelta)), Union(4, typeof(LockOnLaser)),
    Union(5, typeof(NextTurn)), Union(6, typeof(ChainLightning)), Union(7, typeof(SealComboAction)), Union(8, typeof(CounterAction)), Union(9, typeof(ChangeSize)),
    Union(10, typeof(Tornado)), Union(11, typeof(ElementSkillDamageRate)), Union(12, typeof(MonsterCounterAction)), Union(13, typeof(TrollPotion)), 
    Union(14, typeof(OgrePotion)), Union(17, typeof(PoisonArea)), Union(18, typeof(GiveShield)), Union(21, typeof(RestorePosition)),
    Union(22, typeof(ExposeWeakPoint)), Union(23, typeof(SummonerCounterTrap)), Union(24, typeof(SealComboActionTrap)), Union(25, typeof(SealSkillTrap)),
    Union(26, typeof(ClientDummyTrap)), Union(27, typeof(NeverDieTrap)), Union(28, typeof(KillStack)), Union(29, typeof(LockOnComboAction)), Union(30, typeof(HpDrain)),
    Union(32, typeof(PickShield)), Union(33, typeof(LockOnMissile)), Union(34, typeof(PickMonsterHeal)), Union(35, typeof(GravityArea)), Union(36, typeof(MiracleVision)),
    Union(37, typeof(Betray)), Union(38, typeof(CountDownBomb)), Union(39, typeof(DelayedComboAction)), Union(40, typeof(LockOnMissileWithDamageArea)), 
    Union(41, typeof(LightningManSkill)), Union(42, typeof(MultiLockOnLaser)), Union(43, typeof(AlchemistSkill)), Union(44, typeof(LightningRod)), 
    Union(45, typeof(PiratesSkill))]
    [XmlType("SkillInfo")]
    public abstract class SkillInfo : IntegerKeyData
    {
        // Raw flag list from repeated InstantSkillType XML elements; the InstantSkillType property
        // combines these entries.
        [XmlElement("InstantSkillType")]
        public List<InstantSkillType> InstantSkillTypes;

        // Cached combined flags, where None means not yet computed; a list that combines to None
        // is therefore recomputed on every read.
        private InstantSkillType _instantSkillType = InstantSkillType.None;
        public InstantSkillType InstantSkillType
        {
            get
            {
                if (_instantSkillType != InstantSkillType.None)
                    return _instantSkillType;

                // InstantSkillTypes is null when the XML has no InstantSkillType element and
                // nothing else assigned it; the result is then None.
                for (var i = 0; InstantSkillTypes != null && i < InstantSkillTypes.Count; ++i)
                {
                    // The first entry replaces the None start value and later entries are ORed in,
                    // so entries A and B give A|B. Once a non-None result is cached, later edits
                    // to InstantSkillTypes no longer change the property.
                    if (i == 0)
                        _instantSkillType = InstantSkillTypes[i];
                    else
                        _instantSkillType |= InstantSkillTypes[i];
                }
                return _instantSkillType;
            }
        }

        // Sum of the shot action's animation delay and attack start time, for example 0.5 + 0.3 =
        // 0.8; reading it with a null ShotAction throws, and subclasses may override it.
        public virtual float ProcessTime => ShotAction.SkillAtk_Animation_DelayTime + ShotAction.SkillAtk_StartTime;
        public DamageType DamageType;
        public SkillElementType Element = SkillElementType.None;
        public int UsingCost;

        // These fall back to 0 and false when the XML omits them.
        public int OwnerActorId = 0;
        public bool IsTrap = false;

        public string PrefabPath;
        public string ExplanationVideoPath;

        public int SummonerSkillAttackAnimationIndex;
        public VAHeader HitEffectPath;
        public bool SummonerRotateToTarget;
        public float RotateTime;

        public string HitActorShakeId;
        public string HitCameraShakeId;
        public string NoHitCameraShakeId;

        [XmlElement("DescTextList")]
        public List<string> DescTextList;

        public bool IsUsable = true;
        // When omitted, a skill is usable and NextSkillActiveTime is 3.
        public float NextSkillActiveTime = 3f;

        public Common.Types.MonsterGrade SkillGrade;
        public int MinimumArena;

        public bool IsHide;

        public float PostDelay = 0f;
        public bool IsHitTheFirstTargetFreeze = true;

        public int CoolTimeTurn;
        public HitFreezeInfo FreezeInfo;

        // ProcessTime reads this block, so it must be present in the data for that property to
        // work.
        public ShotActionInfo ShotAction;

        public IntervalActionInfo IntervalAction;

        // Parameter kinds from repeated TableType elements.
        [XmlElement("TableType")]
        public List<SkillParamType> TableTypes;

        public float AliveTime;

        // XmlSerializer ignores non-public fields, so this list is never filled from XML and can
        // only be set by code.
        protected List<string> _buffIds;

        public string ActionMessage;

        public LocaleType Name;
        public LocaleType DescText;
        public LocaleType SpeechText;
        public LocaleType CastType_Tooltip;

        // Each concrete skill returns the type its tooltip uses.
        public abstract Type GetTooltipType();
    }

    /// <summary>
    /// Timing and effect settings for the skill's shot; ProcessTime reads
    /// SkillAtk_Animation_DelayTime and SkillAtk_StartTime from here.
    /// </summary>
    [Serializable]
    public class ShotActionInfo
    {
        public float Skill_StartTime;
        public float SkillAtk_Animation_DelayTime;
        public VAHeader SkillAtk_Monster_Effect_Path;
        public VAHeader SkillAtk_Summoner_Effect_Path;
        public float SkillAtk_StartTime;

        /// <summary>
        /// 오디오 Id와 딜레이 시간이 담겨 있는 Speech 사운드 정보.
        /// 0 시간에 나오게 하고 싶다면 Dic에 직접 넣어주어야 함.
        /// </summary>
        public IdAudioCollection<int> SpeechSoundCollection = new IdAudioCollection<int>();

        public SkillSpeechType SpeechType;

        public float PauseTime = 0;

        /// <summary>
        /// Defaults to true when the XML omits it.
        /// </summary>
        public bool IsDeadlySkillCost = true;
    }

    /// <summary>
    /// Summoner animation delay and index, attack start time, effect, speech text and speech sounds
    /// for the skill's interval action.
    /// </summary>
    [Serializable]
    public class IntervalActionInfo
    {
        public float SummonerAnimation_DelayTime;
        public int SummonerAnimationIndex;
        public float AttackStartTime;
        public VAHeader Summoner_Effect;
        public LocaleType SpeechText;

        /// <summary>
        /// 오디오 Id와 딜레이 시간이 담겨 있는 Speech 사운드 정보.
        /// 0 시간에 나오게 하고 싶다면 Dic에 직접 넣어주어야 함.
        /// </summary>
        public IdAudioCollection<int> SpeechSoundCollection = new IdAudioCollection<int>();
    }

    /// <summary>
    /// Monster and summoner values for one skill parameter, keyed through the SkillParamKeyTable
    /// base.
    /// </summary>
    public class SkillTable : SkillParamKeyTable
    {
        public float MonsterValue;
        public float SummonerValue;
    }

    /// <summary>
    /// A single value for one buff, keyed through the BuffKeyTable base.
    /// </summary>
    public class BuffTable : BuffKeyTable
    {
        public float Value;
    }

    /// <summary>
    /// Tooltip layout keyed by an integer id, listing parameters from repeated TooltipParam
    /// elements.
    /// </summary>
    [Serializable]
    public class SkillTooltipInfo : IntegerKeyData
    {
        [XmlElement("TooltipParam")]
        public List<TooltipInfo> TooltipParams;

        [Serializable]
        public class TooltipInfo
        {
            public string SpriteName;
            public SkillTooltipType TooltipType;
            /// <summary>
            /// Number format string, which falls back to "0" when the XML omits it.
            /// </summary>
            public string NumberForamt = "0";

            public LocaleType Title;
        }
    }
}
