/*
 * Holds every static game-data table in one lazily created, process-wide instance and loads them
 * all from a single resource root. Each private field wraps one resource file. The constructor
 * uses reflection to sort those fields into three lists by the loader interface each implements,
 * and Init walks those lists, so adding a field of a registered loader type is enough to have it
 * loaded. Init must run before the data is read. Callers then reach data through accessor
 * properties and lookup methods, some of which derive values such as the orb level or tier grade
 * by scanning threshold tables.
 */
using System.Collections.Generic;
using System.Linq;
using Common.StaticData;
using Common.StaticData.Tooltip;
using Common.StaticData.Cube;
using Common.Types;
using Common.StaticData.Mission;
using Common.StaticData.SummonerAction;
using Common.StaticData.ComboAction;
using Common.StaticData.AutoAction;
using Common.StaticData.SlingAction;
using Common.StaticData.Shop;
using Common.StaticData.Skill;
using Common.StaticData.Action;
using Common.StaticData.Actor;
using Common.StaticData.Ranking;
using Common.StaticData.MetaSystem;
using Common.StaticData.MysticOrbLevelTable;
using System.Reflection;

namespace Common.StaticInfo
{
    /// <summary>
    /// Sealed, with a private constructor, so Instance is the only way to obtain the object.
    /// </summary>
    public sealed class StaticInfoManager
    {
        /// <summary>
        /// Declared volatile so that a thread seeing a non-null reference in the unlocked check
        /// also sees the fully constructed object.
        /// </summary>
        private static volatile StaticInfoManager _instance;
        public static StaticInfoManager Instance
        {
            get
            {
                // The outer check lets every call after creation skip the lock. The inner check,
                // taken under the lock, stops two threads that both saw null from each building an
                // instance and running the reflection scan twice.
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new StaticInfoManager();
                        }
                    }
                }

                return _instance;
            }
        }

        /// <summary>
        /// Set by Init to the root it was last given; null until Init first runs.
        /// </summary>
        public string ResourcePath;

        /// <summary>
        /// The constructor fills these lists from the fields below. Init iterates the lists rather
        /// than the fields, so a loader is initialized only if its value implements one of the
        /// three interfaces.
        /// </summary>
        List<IStaticInfo> _staticInfos = new List<IStaticInfo>();
        List<ISpecificInfo> _specificInfos = new List<ISpecificInfo>();
        List<IStaticTableInfo> _staticTableInfos = new List<IStaticTableInfo>();

        #region StaticInfo
        /// <summary>
        /// Keyed collections, each bound to a file path relative to the resource root given to
        /// Init. Depending on the table, keys are ints, strings or enum values.
        /// </summary>
        private readonly StaticInfo<int, MoveInfo> _moveInfo = new StaticInfo<int, MoveInfo>("MoveInfo.xml");
        private readonly StaticInfo<int, ActorInfo> _actorInfo = new StaticInfo<int, ActorInfo>("ActorInfo.xml");
        private readonly StaticInfo<int, ComboActionInfo> _comboActionInfo = new StaticInfo<int, ComboActionInfo>("ComboActionInfo.xml");
        private readonly StaticInfo<int, SlingActionInfo> _slingActionInfo = new StaticInfo<int, SlingActionInfo>("SlingActionInfo.xml");
        private readonly StaticInfo<int, AutoActionInfo> _autoActionInfo = new StaticInfo<int, AutoActionInfo>("AutoActionInfo.xml");
        private readonly StaticInfo<int, SummonerActionInfo> _summonerActionInfo = new StaticInfo<int, SummonerActionInfo>("SummonerActionInfo.xml");
        private readonly StaticInfo<int, SkillInfo> _skillInfo = new StaticInfo<int, SkillInfo>("SkillInfo.xml");
        /// <summary>
        /// Declared as StaticInfo&lt;int, OrbInfo&gt; but constructed as OrbStaticInfo, so whatever
        /// that subclass adds applies when Init loads this file.
        /// </summary>
        private readonly StaticInfo<int, OrbInfo> _orbInfo = new OrbStaticInfo("OrbInfo.json");
        private readonly StaticInfo<string, ShakeInfo> _shakeInfo = new StaticInfo<string, ShakeInfo>("ShakeInfo.xml");
        private readonly StaticInfo<string, BuffInfo> _buffInfo = new StaticInfo<string, BuffInfo>("BuffInfo.xml");
        private readonly StaticInfo<SizeType, TeamPushingSpeedInfo> _teamPushingSpeedInfo = new StaticInfo<SizeType, TeamPushingSpeedInfo>("TeamPushingSpeedInfo.xml");
        private readonly StaticInfo<int, EmotionInfo> _emotionInfo = new StaticInfo<int, EmotionInfo>("EmotionInfo.xml");
        private readonly StaticInfo<int, DailyRewardLimitInfo> _dailyRewardLimitInfo = new StaticInfo<int, DailyRewardLimitInfo>("MysticOrbLevelTable/DailyRewardLimitInfo.json");
        private readonly StaticInfo<int, MatchRewardInfo> _matchRewardInfo = new StaticInfo<int, MatchRewardInfo>("MysticOrbLevelTable/MatchRewardInfo.json");

        private readonly StaticInfo<int, MinionInfo> _minionInfo = new StaticInfo<int, MinionInfo>("MinionInfo.xml");
        private readonly StaticInfo<int, SkillTooltipInfo> _skillTooltipInfo = new StaticInfo<int, SkillTooltipInfo>("SkillTooltipInfo.xml");
        private readonly StaticInfo<int, MonsterTooltipInfo> _monsterTooltipInfo = new StaticInfo<int, MonsterTooltipInfo>("MonsterTooltipInfo.xml");
        private readonly StaticInfo<int, MissionInfo> _missionInfo = new StaticInfo<int, MissionInfo>("Mission/MissionInfo.xml");
        private readonly StaticInfo<int, MissionRewardInfo> _missionRewardInfo = new StaticInfo<int, MissionRewardInfo>("Mission/MissionRewardInfo.json");
        private readonly StaticInfo<int, PeriodicMissionInfo> _periodicMissionInfo = new StaticInfo<int, PeriodicMissionInfo>("Mission/PeriodicMissionInfo.json");
        private readonly StaticInfo<int, SummonerDirectingInfo> _summonerDirectingInfo = new StaticInfo<int, SummonerDirectingInfo>("SummonerDirectingInfo.xml");
        private readonly StaticInfo<int, SummonerSkillLevelUpInfo> _summonerSkillLevelUpInfo = new StaticInfo<int, SummonerSkillLevelUpInfo>("SummonerSkillLevelUpInfo.json");

        private readonly StaticInfo<int, ProductInfo> _shopProductInfo = new StaticInfo<int, ProductInfo>("Shop/ProductInfo.json");
        private readonly StaticInfo<int, Common.StaticData.Shop.EventInfo> _shopEventInfo = new StaticInfo<int, Common.StaticData.Shop.EventInfo>("Shop/EventInfo.json");        
        private readonly StaticInfo<ArenaMatchType, ElixirMatchInfo> _elixirMatchInfo = new StaticInfo<ArenaMatchType, ElixirMatchInfo>("ElixirMatchInfo.xml");
        private readonly StaticInfo<ConsumeGrade, CubeUIInfo> _cubeUIInfo = new StaticInfo<ConsumeGrade, CubeUIInfo>("Cube/CubeUIInfo.json");
        private readonly StaticInfo<int, AdsRewardInfo> _adsRewardInfo = new StaticInfo<int, AdsRewardInfo>("AdsRewardInfo.json");
        private readonly StaticInfo<int, Common.StaticData.Cube.DisplayInfo> _cubeDisplayInfo = new StaticInfo<int, Common.StaticData.Cube.DisplayInfo>("Cube/CubeDisplayInfo.json");
        private readonly StaticInfo<int, MakeCubeRewardInfo> _makeCubeRewardInfo = new StaticInfo<int, MakeCubeRewardInfo>("Mission/MakeCubeRewardInfo.json");

        private readonly StaticInfo<int, EtcProductInfo> _shopEtcProductInfo = new StaticInfo<int, EtcProductInfo>("Shop/EtcProductInfo.json");

        #endregion

        #region VAInfo
        private readonly VAStaticInfoList<Common.StaticData.VisualEffectInfo> _visualEffectInfo = new VAStaticInfoList<Common.StaticData.VisualEffectInfo>("VisualEffectInfoList.xml", "Visual");
        private readonly VAStaticInfoList<Common.StaticData.AudioEffectInfo> _audioEffectInfo = new VAStaticInfoList<Common.StaticData.AudioEffectInfo>("AudioEffectInfoList.xml", "Audio");
        #endregion

        #region SpecificInfo
        /// <summary>
        /// Each SpecificInfo wraps a single object loaded from one file rather than a keyed set;
        /// the properties further down read it through Get.
        /// </summary>
        private readonly SpecificInfo<MpInfo> _mpInfo = new SpecificInfo<MpInfo>("MpInfo.xml");
        private readonly SpecificInfo<EffectInfo> _effectInfo = new SpecificInfo<EffectInfo>("EffectInfo.xml");
        private readonly SpecificInfo<ArrowInfo> _arrowInfo = new SpecificInfo<ArrowInfo>("ArrowInfo.xml");
        private readonly SpecificInfo<DirectingInfo> _directingInfo = new SpecificInfo<DirectingInfo>("DirectingInfo.xml");
        private readonly SpecificInfo<LevelUpInfoList> _levelUpInfoList = new SpecificInfo<LevelUpInfoList>("LevelUpInfo.json");
        private readonly SpecificInfo<NormalHitInfo> _normalHitInfo = new SpecificInfo<NormalHitInfo>("NormalHitInfo.xml");
        private readonly SpecificInfo<SoundInfo> _soundInfo = new SpecificInfo<SoundInfo>("SoundInfo.xml");
        private readonly SpecificInfo<DamageInfo> _damageInfo = new SpecificInfo<DamageInfo>("DamageInfo.xml");
        private readonly SpecificInfo<ColorInfo> _colorInfo = new SpecificInfo<ColorInfo>("ColorInfo.xml");        
        private readonly SpecificInfo<MatchRewardFixedInfo> _matchRewardFixedInfo = new SpecificInfo<MatchRewardFixedInfo>("MatchRewardFixedInfo.json");
        private readonly SpecificInfo<GameLogicInfo> _gameLogicInfo = new SpecificInfo<GameLogicInfo>("GameLogicInfo.json");
        private readonly SpecificInfo<EloInfo> _eloInfo = new SpecificInfo<EloInfo>("MysticOrbLevelTable/EloInfo.json");
        private readonly SpecificInfo<IntroInfo> _introInfo = new SpecificInfo<IntroInfo>("IntroInfo.xml");
        private readonly SpecificInfo<MakeCubeInfo> _makeCubeInfo = new SpecificInfo<MakeCubeInfo>("Cube/MakeCubeInfo.json");
        private readonly SpecificInfo<StageInfo> _stageInfo = new SpecificInfo<StageInfo>("StageInfo.xml");
        /// <summary>
        /// The loaded value is a dictionary of lists keyed by int, read through GetFixedCubeInfo. A
        /// failure there still stops Init.
        /// </summary>
        private readonly SpecificInfo<Dictionary<int, List<FixedCubeInfo>>> _fixedCubeInfo = new SpecificInfo<Dictionary<int, List<FixedCubeInfo>>>("Cube/FixedCubeInfo.json");
        private readonly SpecificInfo<WinEloMatchRewardInfo> _winEloMatchRewardInfo = new SpecificInfo<WinEloMatchRewardInfo>("Mission/WinELOMatchRewardInfo.json");
        private readonly SpecificInfo<TierLeagueInfo> _tierLeagueInfo = new SpecificInfo<TierLeagueInfo>("Ranking/TierLeagueInfo.json");
        private readonly SpecificInfo<OneLineTipInfo> _oneLIneTipInfo = new SpecificInfo<OneLineTipInfo>("OneLineTipInfo.xml");
        private readonly SpecificInfo<VipInfo> _vipInfo = new SpecificInfo<VipInfo>("System/VipInfo.json");
        private readonly SpecificInfo<EloAchievementMissionInfo> _eloAchievementMissionInfo = new SpecificInfo<EloAchievementMissionInfo>("Mission/EloAchievementMissionInfo.json");
        private readonly SpecificInfo<NewTierEnterMissionInfo> _newTierEnterMissionInfo = new SpecificInfo<NewTierEnterMissionInfo>("Mission/NewTierEnterMissionInfo.json");
        private readonly SpecificInfo<TierAdditionalInfo> _tierAdditionalInfo = new SpecificInfo<TierAdditionalInfo>("MysticOrbLevelTable/TierAdditionalInfo.json");

        #endregion

        #region StaticTableInfo
        /// <summary>
        /// Tables keyed by dedicated key types. The three action tables share the
        /// MonsterActionParam row type but load from separate files into separate dictionaries.
        /// </summary>
        private readonly StaticTableInfo<IntegerKeyType, ActorTable> _actorTable = new StaticTableInfo<IntegerKeyType, ActorTable>("ActorTableInfo.json");
        private readonly StaticTableInfo<ActionKeyType, MonsterActionParam> _comboActionTable = new StaticTableInfo<ActionKeyType, MonsterActionParam>("ComboActionTableInfo.json");
        private readonly StaticTableInfo<ActionKeyType, MonsterActionParam> _slingActionTable = new StaticTableInfo<ActionKeyType, MonsterActionParam>("SlingActionTableInfo.json");
        private readonly StaticTableInfo<ActionKeyType, MonsterActionParam> _autoActionTable = new StaticTableInfo<ActionKeyType, MonsterActionParam>("AutoActionTableInfo.json");
        private readonly StaticTableInfo<IntegerKeyType, SummonerActionParam> _summonerActionTable = new StaticTableInfo<IntegerKeyType, SummonerActionParam>("SummonerActionTableInfo.json");
        private readonly StaticTableInfo<SkillKeyType, SkillTable> _skillTable = new StaticTableInfo<SkillKeyType, SkillTable>("SkillTableInfo.json");
        private readonly StaticTableInfo<BuffKeyType, BuffTable> _buffTable = new StaticTableInfo<BuffKeyType, BuffTable>("BuffTableInfo.json");
        private readonly StaticTableInfo<IntegerKeyType, MinionTable> _minionTable = new StaticTableInfo<IntegerKeyType, MinionTable>("MinionTableInfo.json");
        #endregion


        /// <summary>
        /// Field initializers have already run when this body starts, so every loader field holds
        /// its object. Instance|NonPublic returns the private instance fields, including the three
        /// lists themselves; those match no interface and are skipped. The static _instance and
        /// SyncRoot are not returned. Each value lands in the first list whose interface it
        /// implements, so it is registered once. Reflection does not promise declaration order, so
        /// load order within a list should not be relied on.
        /// </summary>
        private StaticInfoManager()
        {
            var fields = typeof(StaticInfoManager).GetFields(BindingFlags.Instance | BindingFlags.NonPublic);

            foreach (var field in fields)
            {
                var value = field.GetValue(this);
                var infoList = value as IStaticInfo;
                if (infoList != null)
                {
                    _staticInfos.Add(infoList);
                    continue;
                }

                var specificInfo = value as ISpecificInfo;
                if (specificInfo != null)
                {
                    _specificInfos.Add(specificInfo);
                    continue;
                }

                var tableInfo = value as IStaticTableInfo;
                if (tableInfo != null)
                {
                    _staticTableInfos.Add(tableInfo);
                }
            }
        }

        /// <summary>
        /// Loads every registered file under resourcePath in three passes: keyed collections first,
        /// then single objects, then tables. SpecificInfo loaders get no truncate flag. An
        /// exception from any loader skips everything after it, which can leave the data partly
        /// loaded; StaticTableInfo, for example, throws ResourceLoadFailedException when its file
        /// is missing.
        /// </summary>
        public void Init(string resourcePath, bool isBinary = false, bool truncate = true, bool isReload = false)
        {
            ResourcePath = resourcePath;

            foreach (var staticInfo in _staticInfos)
            {
                staticInfo.Init(resourcePath, isBinary, truncate, isReload);
            }

            foreach (var staticInfo in _specificInfos)
            {
                staticInfo.Init(resourcePath, isBinary, isReload);
            }

            foreach (var staticInfo in _staticTableInfos)
            {
                staticInfo.Init(resourcePath, isBinary, truncate, isReload);
            }
        }

        public StaticInfo<int, ActorInfo> ActorInfos { get { return _actorInfo; } }
        public StaticInfo<int, ComboActionInfo> ComboActionInfos { get { return _comboActionInfo; } }
        public StaticInfo<int, SlingActionInfo> SlingActionInfos { get { return _slingActionInfo; } }
        public StaticInfo<int, AutoActionInfo> AutoActionInfos { get { return _autoActionInfo; } }
        public StaticInfo<int, SummonerActionInfo> SummonerActionInfos { get { return _summonerActionInfo; } }
        public StaticInfo<int, MoveInfo> MoveInfos { get { return _moveInfo; } }
        public StaticInfo<int, SkillInfo> SkillInfos { get { return _skillInfo; } }
        public StaticInfo<int, OrbInfo> OrbInfos { get { return _orbInfo; } }
        public StaticInfo<string, ShakeInfo> ShakeInfos { get { return _shakeInfo; } }
        public StaticInfo<string, BuffInfo> BuffInfos { get { return _buffInfo; } }
        public StaticInfo<int, EmotionInfo> EmotionInfos { get { return _emotionInfo; } }
        public StaticInfo<int, DailyRewardLimitInfo> DailyRewardLimitInfos { get { return _dailyRewardLimitInfo; } }
     
        public StaticInfo<int, MinionInfo> MinionInfos { get { return _minionInfo; } }
        public StaticInfo<int, SkillTooltipInfo> SkillTooltipInfos { get { return _skillTooltipInfo; } }
        public StaticInfo<int, MonsterTooltipInfo> MonsterTooltipInfos { get { return _monsterTooltipInfo; } }
        public StaticInfo<int, MissionInfo> MissionInfos { get { return _missionInfo; } }
        public StaticInfo<int, MissionRewardInfo> MissionRewardInfos { get { return _missionRewardInfo; } }
        public StaticInfo<int, PeriodicMissionInfo> PeriodicMissionInfos { get { return _periodicMissionInfo; } }
        public StaticInfo<int, SummonerDirectingInfo> SummonerDirectingInfos { get { return _summonerDirectingInfo; } }
        public StaticInfo<int, SummonerSkillLevelUpInfo> SummonerSkillLevelUpInfos { get { return _summonerSkillLevelUpInfo; } }
        public StaticInfo<int, ProductInfo> ShopProductInfos { get { return _shopProductInfo; } }
        public StaticInfo<int, Common.StaticData.Shop.EventInfo> ShopEventInfos { get { return _shopEventInfo; } }
        public StaticInfo<ArenaMatchType, ElixirMatchInfo> ElixirMatchInfos { get { return _elixirMatchInfo; } }
        public StaticInfo<ConsumeGrade, CubeUIInfo> CubeUIInfos { get { return _cubeUIInfo; } }
        public StaticInfo<int, AdsRewardInfo> AdsRewardInfos { get { return _adsRewardInfo; } }
        public StaticInfo<int, Common.StaticData.Cube.DisplayInfo> CubeDisplayInfos { get { return _cubeDisplayInfo; } }
        public StaticInfo<int, MakeCubeRewardInfo> MakeCubeRewardInfos { get { return _makeCubeRewardInfo; } }
        public StaticInfo<int, EtcProductInfo> EtcProductInfos { get { return _shopEtcProductInfo; } }

        public VAStaticInfoList<Common.StaticData.VisualEffectInfo> VisualEffectInfos { get { return _visualEffectInfo; } }
        public VAStaticInfoList<Common.StaticData.AudioEffectInfo> AudioEffectInfos { get { return _audioEffectInfo; } }

        /// <summary>
        /// These properties call Get on every access instead of caching the returned object.
        /// </summary>
        public MpInfo MpInfo { get { return _mpInfo.Get(); } }
        public EffectInfo EffectInfo { get { return _effectInfo.Get(); } }
        public ArrowInfo ArrowInfo { get { return _arrowInfo.Get(); } }
        public DirectingInfo DirectingInfo { get { return _directingInfo.Get(); } }
        /// <summary>
        /// Both delegate to the loaded LevelUpInfoList, whose Retrieve and GetMaxLevel decide what
        /// an unknown grade or level yields.
        /// </summary>
        public LevelUpInfo LevelUpInfo(MonsterGrade type, int level) { return _levelUpInfoList.Get().Retrieve(type, level); }
        public int LevelUpInfoGetMaxLevel(MonsterGrade type) { return _levelUpInfoList.Get().GetMaxLevel(type); }
        public SoundInfo SoundInfo { get { return _soundInfo.Get(); } }
        public DamageInfo DamageInfo { get { return _damageInfo.Get(); } }
        public ColorInfo ColorInfo { get { return _colorInfo.Get(); } }
        public EloInfo EloInfos { get { return _eloInfo.Get(); } }
        /// <summary>
        /// Scans the Elo table in stored order, so it relies on rows sorted by ascending Elo. It
        /// stops at the first row whose Elo is above elo and returns that row's Level minus one; if
        /// no row is above, it returns the last row's Level. Example with rows (0, 1), (1000, 2),
        /// (2000, 3): elo 1500 stops at the 2000 row and returns 2. Elo 2500 passes every row and
        /// returns 3. Elo -10 stops at the first row and returns 0.
        /// </summary>
        public int GetMysticOrbLevel(int elo)
        {
            var eloTable = _eloInfo.Get().items;
            int i = 0;
            for (; i < eloTable.Count; i++)
            {
                if (elo < eloTable[i].Elo)
                {
                    // The next row's Level minus one equals the previous row's level only while
                    // levels step by exactly one.
                    return eloTable[i].Level - 1;
                }
            }

            // After a full pass i equals Count, so this reads the last row.
            return eloTable[i - 1].Level;
        }

        public MatchRewardFixedInfo MatchRewardFixedInfo { get { return _matchRewardFixedInfo.Get(); } }
        public GameLogicInfo GameLogicInfo { get { return _gameLogicInfo.Get(); } }
        public MakeCubeInfo MakeCubeInfos { get { return _makeCubeInfo.Get(); } }        
        public StageInfo StageInfo { get { return _stageInfo.Get(); } }
        /// <summary>
        /// Returns the first WinReward row whose Level equals mysticOrbLevel, or the default of
        /// RewardData when none matches.
        /// </summary>
        public WinEloMatchRewardInfo.RewardData GetWinEloMatchRewards(int mysticOrbLevel)
        {
            return _winEloMatchRewardInfo.Get().WinReward.Where(x => x.Level == mysticOrbLevel).FirstOrDefault();
        }

        /// <summary>
        /// Same lookup, but over CompleteReward.
        /// </summary>
        public WinEloMatchRewardInfo.RewardData GetCompleteEloMatchRewards(int mysticOrbLevel)
        {
            return _winEloMatchRewardInfo.Get().CompleteReward.Where(x => x.Level == mysticOrbLevel).FirstOrDefault();
        }

        public TierLeagueInfo GetTierLeagueInfo()
        {
            return _tierLeagueInfo.Get();
        }
        
        public OneLineTipInfo GetOneLineTipInfo()
        {
            return _oneLIneTipInfo.Get();
        }
        
        public VipInfo GetVipInfo()
        {
            return _vipInfo.Get();
        }

        public EloAchievementMissionInfo GetEloAchievementMissionInfo()
        {
            return _eloAchievementMissionInfo.Get();
        }

        public NewTierEnterMissionInfo GetNewTierEnterRewardInfo()
        {
            return _newTierEnterMissionInfo.Get();
        }

        /// <summary>
        /// Indexes the loaded dictionary directly, so an unknown cubeId throws KeyNotFoundException
        /// instead of returning null or an empty list.
        /// </summary>
        public List<FixedCubeInfo> GetFixedCubeInfo(int cubeId)
        {
            return _fixedCubeInfo.Get()[cubeId];
        }

        /// <summary>
        /// The extra summoner hp of the orb level the rating reaches; 0 when that level has none.
        /// </summary>
        public int GetAdditionalSummonerHp(int elo)
        {
            // The level comes from GetMysticOrbLevel, so a rating below the first threshold looks
            // up the first row's Level minus one.
            var level = GetMysticOrbLevel(elo);
            // List.Find returns the first matching row or null; the next line maps null to 0.
            var info = _tierAdditionalInfo.Get().items.Find(x => x.Level == level);

            return info == null ? 0 : info.AdditionalSummonerHp;
        }

        /// <summary>
        /// Walks Grades in stored order, assuming ascending Elo, and keeps the grade of the last
        /// row whose Elo is at or below elo. Example with rows at 1000 and 1500: elo 1200 takes the
        /// first row's grade and stops at the second row. Elo 1500 takes the second row's grade.
        /// Elo 900 stops immediately and returns Unknown, and an empty list also returns Unknown.
        /// </summary>
        public ConsumeGrade GetTierLeagueGrade(int elo)
        {
            ConsumeGrade grade = ConsumeGrade.Unknown;
            
            var gradeInfo = _tierLeagueInfo.Get().Grades;
            for (int i = 0; i < gradeInfo.Count; i++)
            {
                if (elo < gradeInfo[i].Elo)
                {
                    return grade;
                }

                grade = gradeInfo[i].Grade;
            }

            return grade;
        }
        
        /// <summary>
        /// These return the table objects themselves. Get and the indexer throw
        /// StaticInfoNotFoundException for a missing key; IsExist tests for a key first.
        /// </summary>
        public StaticTableInfo<IntegerKeyType, ActorTable> ActorTable { get { return _actorTable; } }
        public StaticTableInfo<ActionKeyType, MonsterActionParam> ComboActionParamTable { get { return _comboActionTable; } }
        public StaticTableInfo<ActionKeyType, MonsterActionParam> SlingActionParamTable { get { return _slingActionTable; } }
        public StaticTableInfo<ActionKeyType, MonsterActionParam> AutoActionParamTable { get { return _autoActionTable; } }
        public StaticTableInfo<IntegerKeyType, SummonerActionParam> SummonerActionParamTable { get { return _summonerActionTable; } }
        public StaticTableInfo<SkillKeyType, SkillTable> SkillTable { get { return _skillTable; } }
        public StaticTableInfo<BuffKeyType, BuffTable> BuffTable { get { return _buffTable; } }
        public StaticTableInfo<IntegerKeyType, MinionTable> MinionTable { get { return _minionTable; } }
        public IntroInfo IntroInfo { get { return _introInfo.Get(); } }

        /// <summary>
        /// Declared last, but as a static readonly field it is initialized before Instance can
        /// first run, so the lock never receives null.
        /// </summary>
        private static readonly object SyncRoot = new object();
    }

}
