/*
 * Lists identifiers for battle and lobby events, together with a handler interface that receives
 * an event's payload. A member without an explicit value is one more than the member before it.
 * The battle events therefore run from None at 0 up to OnMonsterDeadExplain at 71. After that come
 * a test event pinned at 9999 and a second block that starts at 10000 and counts on from there.
 */
using UnityEngine;

namespace Events
{
    public enum EventAttributeType
    {
        /// <summary>
        /// None is 0, the value an unassigned EventAttributeType field holds. OnArenaMatchResult is
        /// 1, OnInitRoom is 2, and so on down the list.
        /// </summary>
        None,
        OnArenaMatchResult,
        OnInitRoom,
        OnInitActor,
        OnDead,
        OnChangeSummonerHp,
        OnChangeEnemySummonerHp,
        OnChangeActorHp,
        OnChangeSummonerMp,
        OnChangeTurn,
        OnChangeActorPosition,
        OnRevive,
        OnReviveRemainTurn,
        OnInputPress,
        OnInputRelease,
        OnSpecialAttack,
        OnStageEnd,
        OnStageResult,
        OnWaitingArena,
        OnChangeTurnRemainTime,
        OnToggleSkillResult,
        OnChangeMp,
        OnChangeSkillOrder,
        OnSkillActive,
        OnInstantSkillActive,
        OnActiveMonsterPress,
        OnActiveMonsterRelease,
        OnLostConnection,
        OnShot,
        OnSetVisibleHp,
        OnEmotionSpeech,
        OnDeadlySkillAction,
        OnSetShotable,
        OnSetCurrentActor,
        OnActorPressed,
        OnChangeTeamDamageRate,
        OnSummonerFaintChanged,
        OnSummonerShieldEmerge,
        OnTurnTimeOver,
        OnSkillCoolTimeChange,
        OnFailPickMonster,
        OnCastingTrapSkill,
        OnTrapSkillActivate,
        OnShowSpeechBubble,
        OnShowSkillMarking,
        OnSkillAttack,
        OnMonsterLongPressed,
        OnMonsterRemoved,
        OnArenaEntityInited,
        OnFinishTurn,
        OnComboActionActivate,
        OnSlingActionActivate,
        OnAutoActionActivate,
        OnSummonerActionActivate,
        OnTurnEndAvailable,
        OnGotMonsterDeadDamage,
        OnShowShotDragUI,
        OnHideShotDragUI,
        OnTutorialJoystick,
        OnRetryMissionStart,   //서버로 부터 재시도 요청 하기전 호출.
        OnRetryMissionDone,    //서버로 부터 재시도 요청 하한 후 호출.
        OnRageMode,  //소환마 100%
        OnChangeShotDragUIAngle,
        OnMonsterAliveGainMp, //몬스터 생존 미션
        OnMonsterAcceleration,
        OnNormalDamageUp,
        OnEnemySurrender,
        OnHaveDoneAllDamage,
        OnTutorial2MonsterDeadEnd,
        OnSummonerSkillExplain,
        OnPickShotExplain,
        OnMonsterDeadExplain,
        /// <summary>
        /// This value is pinned at 9999, so inserting battle events above it renumbers only those
        /// events after the insertion point and never this one. The values from 72 to 9998 are left
        /// unused.
        /// </summary>
        OnRestartStageTest = 9999,     //전투 종료후 테스트에서만 사용하는 이벤트
        /// <summary>
        /// Starts the second numbered range. OnChangePlayerInfo is 10001, OnChangeDeckList is
        /// 10002, and so on. Adding a member in the middle of this block renumbers every member
        /// after it, so any code that stores or compares these numbers would see them change.
        /// </summary>
        OnInitPlayerInfo = 10000,
        OnChangePlayerInfo,
        OnChangeDeckList,
        OnChangeMonsterCapsuleInfo,
        OnChangeDeckOk,
        OnChangeDeckFail,
        OnChangeOrbList,
        OnChangeUnlockOrb,
        /// <summary>
        /// This member lacks the On prefix but is numbered in sequence like its neighbours, as
        /// 10008.
        /// </summary>
        ResultOpenOrb,
        OnMonsterLevelUp,
        OnPublisherReset,
        OnEnterNickName,
        OnRefreshBattery,
        OnMakeCube,
        OnOpenCube,
        OnEloMatchSuccess,
        OnEloMatchPending,
        OnShopInfo,
        OnShopBuy,
        OnShopCashInfo,
        OnShopCashBuyFailed,
        OnChangeScene,
        OnReqestStartGame,
        OnCloseMonsterTooltip,
        OnChangeNickName,
        OnRewardCompletedMission,
        OnStatusAds,
        OnRewardAds,
        OnCloseAds,
        OnMoveMenu,
        OnLinkSocial,
        OnChangeNumericPlayerInfo,
        OnChangeArenaPoint,
        OnChangeMysticOrbLevel,
        OnGetNewCard,
        OnChangeMenu,
        OnFinishLevelUpMotion,
        OnUpdateCubeCount,
        OnUpdatePeriodicMission,
        OnRewardPeriodicMission,
        OnArenaRecovering,
        OnReconnectInit,
        OnPopupLinkSocial,
        OnListTierLeague,
        OnChangeBattery,
        OnChangeEmptyCube,
        OnCompletTierLeague,
        OnChangeAchievement,
        OnRefreshTierLeague,
        OnFeedbackSubmit,
        OnReceiveVipGift,
        OnPlayerProfile,
        OnCancelLinkSocialPopup,
        OnPlatformAchievementLoaded,
        OnCloseEloAchiveMentPopup
    }

    /// <summary>
    /// Handle receives only the payload, so the interface itself does not say which
    /// EventAttributeType fired.
    /// </summary>
    public interface IEventHandler
    {
        void Handle(EventParamType packet);
    }

}
