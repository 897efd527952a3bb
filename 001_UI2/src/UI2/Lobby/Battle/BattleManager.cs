/*
 * Connects the lobby battle screen to game flow and to lobby events. Init must run first: it sets
 * up BattleView and registers the manager with EventSystem, which routes [Event]-tagged methods to
 * it. OnDestroy unregisters it. SingleStartGame sets the match type and stage and then loads the
 * single-match context. The event handlers update LobbyModel where needed and refresh the view.
 */
namespace UI2.Lobby.Battle
{
    using global::Common.StaticInfo;
    using global::Common.Types;
    using DynamicInfo;
    using Effect;
    using Events;
    using UnityEngine;
    using Utility;
    using Net.WWW.Model;

    public class BattleManager : MonoBehaviour
    {
        private BattleView _view;
        private LobbyHandler _lobbyHandler;

        private const int MaxRetryCount = 20;

        public void Init()
        {
            _view = GetComponent<BattleView>();
            _view.Init();
            
            _lobbyHandler = FindObjectOfType<LobbyHandler>();

            // Registering makes the [Event]-attributed methods below receive their events.
            // OnDestroy undoes it.
            EventSystem.Instance.Register(this);
        }

        public void OnDestroy()
        {
            EventSystem.Instance.Unregister(this);
        }

        public void SingleStartGame()
        {
            LobbyModel.Instance.IsBattlePlay = true;
            EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.StartButtonSfxPath);

            // The match type is set before the context loads, so the game scene reads it as a
            // single match.
            MyInfo.Instance.MatchType = ArenaMatchType.SingleMatch;

            // 기존 Arena에서 하던거 이 곳에서
            GameManager.Instance.SetArenaContextMainScene(
                StageSelector.GetStageIdInSingleMatch(MyInfo.Instance.DeckInfoModel.GetCurrentDeckInfo().SummonerId));

            GameManager.Instance.LoadGameContext(GameContextType.SingleMatchGame);
        }

        //닉네임 변경
        [Event(EventAttributeType.OnChangeNickName)]
        public void OnChangeNickName(OnChangeNickNameParam param)
        {
            if(param.Result.ErrorCode == Types.LobbyErrors.Success)
                _view.OnChangeNickName(param.Result.Nick);
        }

        [Event(EventAttributeType.OnRewardCompletedMission)]
        public void OnRewardCompletedMission(OnRewardCompletedMissionParam param)
        {
            // An Elo of zero is treated as no change. Otherwise the old value is kept so the view
            // can animate from the previous point to the new one.
            if (param.Result.Elo != 0)
            {
                int prevArenaPoint = LobbyModel.Instance.ArenaPoint;
                LobbyModel.Instance.ArenaPoint = param.Result.Elo;

                _view.OnChangeArenaPoint(prevArenaPoint, LobbyModel.Instance.ArenaPoint);
            }
        }

        [Event(EventAttributeType.OnRefreshTierLeague)]
        public void OnRefreshTierLeague(OnRefreshTierLeagueParam param)
        {
            // Applies the same zero check and previous-to-new update as the mission reward
            // handler, using the tier-league model's Elo.
            if (param.Model.Elo != 0)
            {
                int prevArenaPoint = LobbyModel.Instance.ArenaPoint;
                LobbyModel.Instance.ArenaPoint = param.Model.Elo;

                _view.OnChangeArenaPoint(prevArenaPoint, LobbyModel.Instance.ArenaPoint);
            }
        }

        [Event(EventAttributeType.OnChangeDeckOk)]
        public void OnChangeDeckOk(OnChangeDeckOkParam param)
        {
            _view.OnSetDeck();
        }

        [Event(EventAttributeType.OnReceiveVipGift)]
        public void OnReceiveVipGift(GenericEventParamType<VipGiftModel> param)
        {
            // The fixed-charge button state is refreshed only when the gift request succeeded.
            if (param.Model.ErrorCode == Types.LobbyErrors.Success)
                _view.RefreshFixedChargeButtonState();
        }
    }
}
