/*
 * Defines the static data shapes for actors. ActorInfo is the keyed record per actor: it links to
 * action records by id and holds sizes, back-attack and barrier settings, camera shake ids, freeze
 * settings, and revive and display options. It also nests the model, effect, sound and pushing
 * groups declared below it. ActorTable and MinionTable hold the separate numeric stat rows. Effect
 * and Sound are created with each ActorInfo, while Model, PusingInfo, FreezeInfo and
 * StrongFreezeInfo start null and depend on the data supplying them.
 */
using System;
using System.Collections.Generic;

using Common.Types;
using Common.Locale;
using Common.Logic;
using Common.StaticData.Action;
using System.Xml.Serialization;

using MessagePack;

using Newtonsoft.Json;

namespace Common.StaticData.Actor
{
	public class ActorInfo : IntegerKeyData
	{
		public ActorType Type;

		public string MoveInfoId;
		/// <summary>
		/// These ids refer to separate action records, which must be resolved through their own
		/// tables; MoveInfoId is a string key while the others are integers.
		/// </summary>
		public int ComboActionInfoId;
		public int SlingActionInfoId;
		public int AutoActionInfoId;

        //추가 : 소환사 행동 Id Type 추가
        public int SummonerActionInfoId;

		public float BackAttackDamageRate;

		public float DefenseSize;
		public float ComboSize;

		public PusingInfo PusingInfo;

		public bool HasBarrier;
		public float BarrierRadius;

		public int AliveGainMp;

		public MonsterGrade MonsterGrade;
		public int MinimumArena;

		public string RaceName;

		public ModelInfo Model;

		public string HitShakeId;
		public string HitCameraShakeId;
		public string StrongHitCameraShakeId;
		public string HitArriveCameraShakeId;
		public string NoHitArriveCameraShakeId;
		public string DeadCameraShakeId;
		public string BackAttackCameraShakeId;

		public float RotateMinValue;
		public float RotateMaxValue;

		public HitFreezeInfo FreezeInfo;
		public HitFreezeInfo StrongFreezeInfo;

		/// <summary>
		/// When omitted in data, these keep their initializers: IsBackAttackAllowable false and
		/// IsUsable true.
		/// </summary>
		public bool IsBackAttackAllowable = false;
		public bool IsUsable = true;

		/// <summary>
		/// Created per instance, so Effect and Sound are non-null even for an actor whose data
		/// lists none.
		/// </summary>
		public EffectInfo Effect = new EffectInfo();
		public SoundInfo Sound = new SoundInfo();

		public int ReviveTurn;

		public string ComboActionExplanationVideoPath;
		public string SlingActionExplanationVideoPath;

		public bool IsHide = false;

		/// <summary>
		/// SummonerSkillId, ShadowSize and HpGaugeSizeLevel start at zero, so data that omits them
		/// yields zero values.
		/// </summary>
		public int SummonerSkillId = 0;

		public float ShadowSize = 0f;

		public int HpGaugeSizeLevel = 0;

		public string ReviveCapsule_ModelPath;

        public int PickShotTurn;

		public LocaleType CharacterName;
	}

	/// <summary>
	/// Actor-level effect headers, one field per visual event; each is set independently, and unset
	/// fields keep the VAHeader default.
	/// </summary>
	[Serializable]
	public class EffectInfo
	{
		public VAHeader AppearEffectPath;
		public VAHeader ShotEffectPath;
		public VAHeader ShotReadyEffectPath;
		public VAHeader ShotTrailEffectPath;
		public VAHeader ShotEndEffectPath;
		public VAHeader HitEffectPath;
		public VAHeader BackHitEffectPath;
		public VAHeader DeadEffectPath;
		public VAHeader ChangeAttackModeEffectPath;
		public VAHeader ChangeDefenseModeEffectPath;
		public VAHeader ActiveTurnIdleEffectPath;
		public VAHeader PressActiveMonsterEffectPath;
		public VAHeader BarrierEffectPath;

		public VAHeader IdleEffectPath;
		public VAHeader ActiveTurnEffectPath;
		public VAHeader ArrowSpinEffectPath;
		public VAHeader CurvedArrowTargetEffectPath;
		public VAHeader EnemyCollideRangeEffectPath;
		public VAHeader EnemyNextTurnEffectPath;
		public VAHeader HitWallEffectPath;
		public VAHeader InstantSkillPickableMonsterEffectPath;
		public VAHeader OurMonsterHitEffectPath;
		public VAHeader OurSummonerHitEffectPath;
		public VAHeader OurTeamCollideRangeEffectPath;
		public VAHeader OurTeamNotShotableMonsterEffectPath;
		public VAHeader OurTeamShotableMonsterEffectPath;
		public VAHeader ProtectionDestroyEffectPath;
		public VAHeader PushedTrailEffectPath;
		public VAHeader SealComboActionEffectPath;
		public VAHeader ShotReleaseEffectPath;
		public VAHeader SlingShotCancelEffectPath;
		public VAHeader SlingShotGuideLineHeaderEffectPath;
		public VAHeader SummonerDeadEffectPath;
		public VAHeader SummonerFaintEffectPath;
		public VAHeader SummonerFaintHitEffectPath;
		public VAHeader SummonerPreotectionEmergeEffectPath;
		public VAHeader SummonerProtectionEffectPath;
		public VAHeader SummonerProtectionHitEffectPath;
		public VAHeader TutorialEnemyMarkPath;
		public VAHeader TutorialOurTeamMarkPath;
	}

	/// <summary>
	/// Sound settings kept as plain path strings, unlike the VAHeader effect fields.
	/// </summary>
	[Serializable]
	public class SoundInfo
	{
		[Serializable]
		public class BgmInfo
		{
			public string LobbyBgmPath;
			public string StoryBgmPath;
		}

		[Serializable]
		public class ShotGradeSound
		{
			public ShotGradeType Type;
			public string Path;
		}

		/// <summary>
		/// Bgm has no initializer, so it is null unless the data provides it.
		/// </summary>
		public BgmInfo Bgm;

		/// <summary>
		/// Each ShotGradeSound element adds one Type and Path entry; nothing here stops two entries
		/// from sharing a Type.
		/// </summary>
		[XmlElement("ShotGradeSound")]
		public List<ShotGradeSound> ShotGradeSounds = new List<ShotGradeSound>();

		public string AdsRewardSfxPath;
		public string BattleQuestRewardSfxPath;
		public string BattleQuestSfxPath;
		public string BattleQuestStarSfxPath;
		public string BuyElixirSfxPath;
		public string BuyGoldSfxPath;
		public string BuyJemSfxPath;
		public string ChangeCubeSfxPath;
		public string CommonButtonSfxPath;
		public string CommonPageSlideSfxPath;
		public string CommonPopupHideSfxPath;
		public string CommonPopupShowSfxPath;
		public string CraftResultOpenSfxPath;
		public string CraftResultRandomInfoSfxPath;
		public string CraftResultRandomSfxPath;
		public string DamageBonusApplySfxPath;
		public string DamageBonusSfxPath;
		public string DeckPageCardSelecSfxPath;
		public string EnemyTurnSfxPath;
		public string MakeCubeSfxPath;
		public string MyTurnSfxPath;
		public string OpenCardEpicSfxPath;
		public string OpenCardSfxPath;
		public string OpenCubeEpicSfxPath;
		public string OpenCubeSfxPath;
		public string PickShotSfxPath;
		public string RageModePopupSfxPath;
		public string SkillActiveButtonSfxPath;
		public string SkillInactiveButtonSfxPath;
		public string SkillTargetSelectSfxPath;
		public string StartButtonSfxPath;
		public string SystemMessageSfxPath;
		public string TimeOverSfxPath;
		public string TimeWarningSfxPath;
		public string ToolTipActiveSfxPath;
		public string UpgradeRewardSfxPath;
		public string UpgradeShowStatsEndSfxPath;
		public string UpgradeShowStatsSfxPath;
		public string UpgradeUseCardSfxPath;
	}

	/// <summary>
	/// Model paths per form, plus Vector3 offsets for the model and its header.
	/// </summary>
	[Serializable]
	public class ModelInfo
	{
		public string AttackModelPath;
		public string DefenceModelPath;

		public string ActiveTurnModelPath;

		public string CapsuleModelPath;

		public Vector3 Offset;
		public Vector3 HeaderOffset;
	}

	/// <summary>
	/// The actor's SizeType, with pushing rates toward large, medium and small targets and a
	/// pushing damage rate.
	/// </summary>
	[Serializable]
	public class PusingInfo
	{
		public SizeType SizeType;

		public float PushingRateToLarge;
		public float PushingRateToMedium;
		public float PushingRateToSmall;
		public float PushingDamageRate;
	}

	/// <summary>
	/// Numeric stats held apart from ActorInfo: Hp, hit damage against actors and summoners, and
	/// ReduceSummonerHpWhenDead.
	/// </summary>
	[Serializable]
	public class ActorTable : IntegerKeyTable
	{
        public int Hp;
        public int HitDamage;
        public int SummonerHitDamage;
        public int ReduceSummonerHpWhenDead;
	}

	/// <summary>
	/// Minion stats carry Hp alone.
	/// </summary>
	public class MinionTable : IntegerKeyTable
	{
		public int Hp;
	}
}
