/*
 * Owns seven level tables and loads them all from one resource folder. The single instance is
 * created lazily on first access, and each table gets its file name when that instance is built.
 * Init stores the folder in ResourcePath and passes it, with the same binary, truncate and reload
 * flags, to every table in turn. The read-only properties then return the same table objects for
 * the life of the instance.
 */
using Common.StaticData;
using Common.StaticData.Action;
using Common.StaticData.Actor;
using Common.StaticData.Skill;
using Common.StaticData.SummonerAction;

namespace Common.StaticInfo
{
    /// <summary>
    /// The level tables of mono stages, loaded from their own folder beside StaticInfoManager's.
    /// </summary>
    public sealed class MonoStaticInfoManager
    {
        private static MonoStaticInfoManager _instance;
        public static MonoStaticInfoManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MonoStaticInfoManager();
                }

                return _instance;
            }
        }

        public string ResourcePath;

        /// <summary>
        /// Readonly fields keep each table the same object across repeated Init calls, so
        /// references taken from the properties keep pointing at the tables that Init reloads.
        /// </summary>
        private readonly StaticTableInfo<IntegerKeyType, ActorTable> _actorTable = new StaticTableInfo<IntegerKeyType, ActorTable>("ActorTableInfo.json");
        /// <summary>
        /// The combo and sling tables share key and value types and differ only in their file.
        /// </summary>
        private readonly StaticTableInfo<ActionKeyType, MonsterActionParam> _comboActionTable = new StaticTableInfo<ActionKeyType, MonsterActionParam>("ComboActionTableInfo.json");
        private readonly StaticTableInfo<ActionKeyType, MonsterActionParam> _slingActionTable = new StaticTableInfo<ActionKeyType, MonsterActionParam>("SlingActionTableInfo.json");
        private readonly StaticTableInfo<IntegerKeyType, SummonerActionParam> _summonerActionTable = new StaticTableInfo<IntegerKeyType, SummonerActionParam>("SummonerActionTableInfo.json");
        private readonly StaticTableInfo<SkillKeyType, SkillTable> _skillTable = new StaticTableInfo<SkillKeyType, SkillTable>("SkillTableInfo.json");
        private readonly StaticTableInfo<BuffKeyType, BuffTable> _buffTable = new StaticTableInfo<BuffKeyType, BuffTable>("BuffTableInfo.json");
        private readonly StaticTableInfo<IntegerKeyType, MinionTable> _minionTable = new StaticTableInfo<IntegerKeyType, MinionTable>("MinionTableInfo.json");

        public void Init(string resourcePath, bool isBinary = false, bool truncate = true, bool isReload = false)
        {
            // Stored before any table loads, so ResourcePath reflects this call even if a table
            // fails.
            ResourcePath = resourcePath;

            // Tables initialize in this order. If one throws, the tables after it are not
            // initialized in this call.
            var tables = new IStaticTableInfo[] { _actorTable, _comboActionTable, _slingActionTable, _summonerActionTable, _skillTable, _buffTable, _minionTable };
            foreach (var table in tables)
            {
                table.Init(resourcePath, isBinary, truncate, isReload);
            }
        }

        public StaticTableInfo<IntegerKeyType, ActorTable> ActorTable { get { return _actorTable; } }
        public StaticTableInfo<ActionKeyType, MonsterActionParam> ComboActionParamTable { get { return _comboActionTable; } }
        public StaticTableInfo<ActionKeyType, MonsterActionParam> SlingActionParamTable { get { return _slingActionTable; } }
        public StaticTableInfo<IntegerKeyType, SummonerActionParam> SummonerActionParamTable { get { return _summonerActionTable; } }
        public StaticTableInfo<SkillKeyType, SkillTable> SkillTable { get { return _skillTable; } }
        public StaticTableInfo<BuffKeyType, BuffTable> BuffTable { get { return _buffTable; } }
        public StaticTableInfo<IntegerKeyType, MinionTable> MinionTable { get { return _minionTable; } }
    }
}
