using System;

using Common.Types;
using Common.Logic;
using Common.StaticData.Action;
using System.Xml.Serialization;

using MessagePack;

using Newtonsoft.Json;

namespace Common.StaticData.Actor
{
	/// <summary>
	/// Per-monster definition. The several ActionInfoId fields hold ids of separate action records,
	/// one for each action kind.
	/// </summary>
	public class ActorInfo : IntegerKeyData
	{
		public ActorType Type;

		public string MoveInfoId;
		public int ComboActionInfoId;
		public int SlingActionInfoId;
		public int AutoActionInfoId;

        //추가 : 소환사 행동 Id Type 추가
        public int SummonerActionInfoId;

		public float BackAttackDamageRate;

		public float DefenseSize;
		public float ComboSize;

		/// <summary>
		/// The type name is spelled PusingInfo and has to stay that way, because the data refers to
		/// it by that name.
		/// </summary>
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
		/// Back attacks are off unless the data turns them on.
		/// </summary>
		public bool IsBackAttackAllowable = false;
		/// <summary>
		/// A monster is usable unless the data turns this off.
		/// </summary>
		public bool IsUsable = true;

		/// <summary>
		/// Effect and Sound are created at construction, so they are not null even when the data
		/// leaves them out.
		/// </summary>
		public EffectInfo Effect = new EffectInfo();
		public SoundInfo Sound = new SoundInfo();

		public int ReviveTurn;

		public string ComboActionExplanationVideoPath;
		public string SlingActionExplanationVideoPath;

		public bool IsHide = false;

		/// <summary>
		/// 0 when no summoner skill is given in the data.
		/// </summary>
		public int SummonerSkillId = 0;

		public float ShadowSize = 0f;

		public int HpGaugeSizeLevel = 0;

		public string ReviveCapsule_ModelPath;

        public int PickShotTurn;
	}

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
	}

	[Serializable]
	public class SoundInfo
	{
	}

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
	/// Per-id stat row. Data rows need to fill in these integer columns.
	/// </summary>
	[Serializable]
	public class ActorTable : IntegerKeyTable
	{
        public int Hp;
        public int HitDamage;
        public int SummonerHitDamage;
        public int ReduceSummonerHpWhenDead;
	}

	public class MinionTable : IntegerKeyTable
	{
		public int Hp;
	}
}
