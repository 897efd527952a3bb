/*
 * Holds mission static data. MissionInfo is an abstract keyed base holding activation conditions.
 * Its three concrete kinds are registered for XML through XmlInclude and for MessagePack through
 * Union tags 0, 1 and 2, so a new kind must be added to both lists with an unused tag. Arena
 * missions add skills, steps of summons and conditions, and stepless conditions; AI-match missions
 * add a reward id range and enemy settings.
 */
using System;
using System.Collections.Generic;

using Common.Logic;
using Common.Locale;
using Common.Types;
using Common.Utility;

using System.Xml.Serialization;

using MessagePack;

using Newtonsoft.Json;

namespace Common.StaticData.Mission
{
	[Serializable]
	[XmlInclude(typeof(LobbyMissionInfo))]
	[XmlInclude(typeof(ArenaMissionInfo))]
	[XmlInclude(typeof(AIMatchMissionInfo))]
    [XmlType("MissionInfo")]
	[Union(0, typeof(LobbyMissionInfo))]
	[Union(1, typeof(ArenaMissionInfo))]
	[Union(2, typeof(AIMatchMissionInfo))]
    public abstract class MissionInfo : IntegerKeyData
	{
		[Serializable]
		public class ActivateCondition
		{
			[XmlAttribute]
			public MissionActivateConditionType Type;

			[XmlAttribute]
			public string Param;
		}

		[XmlElement("ActivateCondition")]
		public List<ActivateCondition> ActivateConditions = new List<ActivateCondition>();
	}

	[Serializable]
    public class LobbyMissionInfo : MissionInfo
	{
    }

	[Serializable]
    public class ArenaMissionInfo : MissionInfo
	{
        public LocaleType Header;
        public LocaleType Title;

		public ArenaMissionType MissionType;
		/// <summary>
		/// FirstTurnTeam defaults to Black, and each flag below defaults to false, when the data
		/// omits them.
		/// </summary>
		public TeamType FirstTurnTeam = TeamType.Black;

		public string AIId;

		public int TurnChangeMp;

		public bool IsHide = false;

		public bool RageModeEnable = false;

		public bool BlackUseOwnDeck = false;
		public bool WhiteUseOwnDeck = false;

		/// <summary>
		/// Each Skill element becomes a SkillPair whose Level is 1 unless the element sets it.
		/// </summary>
		[XmlElement("Skill")]
		public List<SkillPair> Skills = new List<SkillPair>();

		[XmlElement("StepInfo")]
		public List<StepInfo> StepInfos = new List<StepInfo>();

		[XmlElement("SteplessCondition")]
		public List<ConditionInfo> SteplessConditions = new List<ConditionInfo>();
	}

	[Serializable]
	public class AIMatchMissionInfo : ArenaMissionInfo, RangeRewardable
	{
		public int StartRewardId;
		public int EndRewardId;

		/// <summary>
		/// Builds a new Tuple on each call from the two stored ids as they are; for example, 10 and
		/// 20 give (10, 20), and no ordering or range check is made.
		/// </summary>
		public Tuple<int, int> GetRewardIdRange()
		{
			return new Tuple<int, int>(StartRewardId, EndRewardId);
		}

		public float EnemyStatusModifier;

		public LocaleType AINickname;
	}

	[Serializable]
	public class SkillPair
	{
		[XmlAttribute]
        public int Id;

		[XmlAttribute]
		public int Level = 1;
	}

	[Serializable]
	public class SummonInfo
	{
		public TeamType Team;
		public int Id;

        public int Hp;

		public int PickShotTurn;
		public int FaintTurn;
		public int Level = 1;

		public Vector2 Position;
		public Vector2 Direction;
	}

	[Serializable]
	public class StepInfo
	{
		/// <summary>
		/// StartMp defaults to -1, so a step that omits it can be told apart from one that sets 0;
		/// SkillCoolTimeReset defaults to true.
		/// </summary>
		public int StartMp = -1;

		public bool SkillCoolTimeReset = true;

		public LocaleType Description;

		[XmlElement("SummonInfo")]
		public List<SummonInfo> SummonInfos = new List<SummonInfo>();

		[XmlElement("Condition")]
		public List<ConditionInfo> Conditions = new List<ConditionInfo>();
	}

	[Serializable]
	public class ConditionInfo
	{
		/// <summary>
		/// Id is an XML attribute string; each Param element adds one Type and Value pair, both
		/// read as attributes.
		/// </summary>
		[XmlAttribute]
		public string Id;

		[XmlElement("Param")]
		public List<ConditionParam> Params = new List<ConditionParam>();
	}

	[Serializable]
	public class ConditionParam
	{
		[XmlAttribute]
		public ConditionParamType Type;

		[XmlAttribute]
		public string Value;
	}

	[Serializable]
	public class MissionRewardInfo : IntegerKeyData
	{
		public int Gold;
		public int Elixir;
		public int Jewel;

		public int DiscCapsuleId;
		public int DiscCapsuleCount;

		public ConsumeGrade CubeGrade;
		public int CubeCount;
		public int EmptyCube;
		public int Battery;

		public MissionRewardType Type;

		public CubeType CubeType;
		public int CubeId;
		public int CubeLevel;
		public LocaleType Message;
	}

	[Serializable]
	public class PeriodicMissionInfo : IntegerKeyData
	{
		public PeriodMissionType Type;
		public int RepeatCount;
		public int Interval;
		public int AccumulateCount;
	}

	/// <summary>
	/// Holds WinReward and CompleteReward lists, both null until data supplies them; each row pairs
	/// a Level with gold and elixir.
	/// </summary>
	[Serializable]
	public class WinEloMatchRewardInfo
	{
		[Serializable]
		public class RewardData
		{
			public int Level;
			public int Gold;
			public int Elixir;
		}

		public List<RewardData> WinReward;
		public List<RewardData> CompleteReward;
	}
}
