/*
 * Connects the deck screen to the lobby server handler. Deck edits, level-ups and deck switches
 * coming from DeckView are forwarded to LobbyHandler, together with the current deck number from
 * MyInfo. Server results come back through the methods tagged with Event attributes, which update
 * the shared card models and tell DeckView what to redraw. Init must run before any forwarding
 * call or event, because it fetches the view, the LobbyHandler and the BottomMenu and then
 * registers with EventSystem. Card data is changed in place on the DeckModel and LobbyModel
 * singletons, so other readers of those models see the same values.
 */
using System;
using System.Collections.Generic;
using Common;
using Common.StaticData.Actor;
using Common.StaticInfo;
using DynamicInfo;
using Events;
using UI2.Common;
using UI2.Lobby.Common;
using UnityEngine;
using UnityEngine.UI;
using UI2.Lobby.Deck.View;
using UI2.Lobby.Models;
using Common.Types;

namespace UI2.Lobby.Deck
{
    public class DeckManager : MonoBehaviour
    {
        /// <summary>
        /// Taken from the same GameObject in Init; every redraw in this class goes through it.
        /// </summary>
        private DeckView _view;

        /// <summary>
        /// Found with FindObjectOfType in Init; every server request from this class is sent
        /// through it, so it is null until Init has run.
        /// </summary>
        private LobbyHandler _lobbyHandler;

        private BottomMenu _bottomMenu;

        private void Awake()
        {
        }

        public void Init()
        {
            _view = GetComponent<DeckView>();
            _view.Init();
            _lobbyHandler = FindObjectOfType<LobbyHandler>();
            _bottomMenu = FindObjectOfType<BottomMenu>();

            // Registration comes last so that no event handler can run while _view or
            // _lobbyHandler is still unset.
            EventSystem.Instance.Register(this);
        }

        public void OnDestroy()
        {
            // Unregisters so EventSystem stops dispatching to this component once it is destroyed.
            EventSystem.Instance.Unregister(this);
        }

        [Event(EventAttributeType.OnChangeDeckOk)]
        public void OnChangeDeckOk(OnChangeDeckOkParam param)
        {
            // The redraw reads the current deck from MyInfo, so the new slot data is shown only
            // after the server has accepted the change.
            _view.UpdateDeck();
        }

        [Event(EventAttributeType.OnChangeDeckFail)]
        public void OnChangeDeckFail(EventParamType param)
        {
            _view.UpdateDeckFail();
        }

        /// <summary>
        /// Requests placing card id into slotIndex of the deck in use; the view is redrawn only
        /// when OnChangeDeckOk arrives.
        /// </summary>
        public void UpdateDeck(int slotIndex, int id)
        {
            _lobbyHandler.UpdateDeck(MyInfo.Instance.DeckInfoModel.CurrentUsingDeck, slotIndex, id);
        }

        /// <summary>
        /// Both indexes are battle-deck slot indexes, which BattleDeck numbers from 1.
        /// </summary>
        public void SwapDeck(int index1, int index2)
        {
            _lobbyHandler.SwapDeck(MyInfo.Instance.DeckInfoModel.CurrentUsingDeck, index1, index2);
        }

        /// <summary>
        /// Sends a whole slot-to-id map for the current deck in a single request.
        /// </summary>
        public void UpdateDeck(Dictionary<int, int> monsterIds)
        {
            _lobbyHandler.UpdatelDeckAll(MyInfo.Instance.DeckInfoModel.CurrentUsingDeck, monsterIds);
        }

        public void LevelUpMonster(int id)
        {
            // The result comes back through OnMonsterLevelUp below.
            _lobbyHandler.LevelUpMonster(id, false);
        }

        [Event(EventAttributeType.OnMonsterLevelUp)]
        public void OnMonsterLevelUp(OnMonsterLevelUpParam param)
        {
            int monsterId = param.Result.MonsterId;
            int level = param.Result.MonsterLevel;
            int count = param.Result.MonsterCount;

            // On success the matching popup opens, then the shared model takes the level and count
            // from the server, and the view refreshes the card. On failure a message box shows the
            // error code name with one OK button.
            if (param.Result.ErrorCode == Types.LobbyErrors.Success)
            {
                // Precondition: the result's id must be in ElementList, because Find returns null
                // when it is absent.
                ElementModel _currentElement = DeckModel.Instance.ElementList.Find(x => x.Id == monsterId);

                if (_currentElement.Type == ElementType.Monsetr)
                {
                    // MonsterLevelUp 참고
                    var popup = MonsterLevelUp.Instance;
                    popup.OnUseButtonClick += _view.OnUse;
                    popup.OnShow(monsterId, level, count);
                }
                else if (_currentElement.Type == ElementType.Skill)
                {
                    // Skills are looked up again in SkillList because IsSummonerSkill,
                    // OwnerActorId and Level are read from the SkillModel.
                    SkillModel _skill = DeckModel.Instance.SkillList.Find(x => x.Id == monsterId);

                    if (_skill.IsSummonerSkill)
                    {
                        // For a summoner skill, the id passed to the view becomes the owning
                        // summoner's actor id, so the summoner card is refreshed. The level and
                        // count are still written to the skill element.
                        monsterId = _skill.OwnerActorId;
                    }

                    // UI가 열린 이후에 서버에 결과가 도착한 경우, UI에서 데이터를 바꾸지 못하므로 UI에서 데이터를 변경하면 안됨.
                    if (level != _skill.Level) // 레벨이 변경된 경우 레벨업 UI를 띄움.
                    {
                        // _skill.Level still holds the old value here, because the model is
                        // written only after this branch. For example, old level 3 with result
                        // level 4 opens the popup, while a result that repeats level 3 does not.
                        var popup = SkillLevelUp.Instance;
                        popup.OnUseButtonClick += _view.OnUse;
                        popup.OnShow(_skill.Id, level, count);
                    }
                }

                // Written after the popups so that the level comparison above sees the value from
                // before the update.
                _currentElement.Level = level;
                _currentElement.Count = count;

                _view.OnMonsterLevelUp(monsterId);
            }
            else
            {
                var popup = MessageBox.Instance;
                popup.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), null,
                    UIButton.ColorType.Blue);
                // The title is empty and the body is the enum name of the error code.
                popup.Open(string.Empty, param.Result.ErrorCode.ToString());
            }
        }

        /// <summary>
        /// Starts an AI arena game on mission 99, the one the error text calls the training
        /// mission. If that lookup yields null, only an error is logged and nothing loads.
        /// </summary>
        public void OnEnterTrainingRoom()
        {
            if (StaticInfoManager.Instance.MissionInfos[99] == null)
            {
                Debug.LogError("Training Mission not found!");
                return;
            }
            else
            {
                // The mission and match type are set first so they are in place when the game
                // context is loaded below.
                MyInfo.Instance.SelectedMissionId = 99;//훈련방id99
                MyInfo.Instance.MatchType = ArenaMatchType.Ai;
                GameManager.Instance.SetArenaContextMainScene(StageSelector.GetStageIdInAIMatch());
                GameManager.Instance.LoadGameContext(GameContextType.SingleArenaGame);
                Effect.EffectManager.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.StartButtonSfxPath);
            }
        }

        [Event(EventAttributeType.OnOpenCube)]
        public void OnOpenCube(OnOpenCubeParam param)
        {
            // Cleared before the success check, so after a failed opening the new-card list is
            // empty.
            LobbyModel.Instance.TakeNewCard.Clear();

            if (param.Errors == Types.LobbyErrors.Success)
            {
                List<ElementModel> updateElements = new List<ElementModel>();
                for (int i = 0; i < param.RewardList.Count; i++)
                {
                    int id = param.RewardList[i].Id;
                    // Precondition: every reward id exists in ElementList. Example: a reward of 3
                    // for a card with count 0 and level 0 leaves count 3 and level 1, and adds the
                    // id to TakeNewCard.
                    ElementModel model = DeckModel.Instance.GetElementModel(id);
                    model.Count += param.RewardList[i].Count;
                    if (model.Level == 0)
                    {
                        model.Level = 1;
                        LobbyModel.Instance.TakeNewCard.Add(id);
                    }
                    updateElements.Add(model);
                }

                _view.UpdateCardInfo(updateElements);

                // OnGetNewCard is sent only when at least one card went from level 0 to level 1 in
                // this opening.
                if (LobbyModel.Instance.TakeNewCard.Count > 0)
                {
                    EventSystem.Instance.SendMessage(EventAttributeType.OnGetNewCard, null);
                }
            }
        }

        [Event(EventAttributeType.OnChangeMenu)]
        public void OnChangeMenu(OnChangeMenuParam param)
        {
            _view.OnChangeMenu(param.SceneName);
        }

        [Event(EventAttributeType.OnChangeArenaPoint)]
        public void OnChangeArenaPoint(OnChangeArenaPointParam param)
        {
            _view.OnChangeArenaPoint(param.ArenaPoint);
        }

        [Event(EventAttributeType.OnChangeMysticOrbLevel)]
        public void OnChangeMysticOrbLevel(OnChangeMysticOrbLevelParam param)
        {
            _view.OnChangeMysticOrbLevel(param.NewLevel);
        }

        [Event(EventAttributeType.OnChangeNumericPlayerInfo)]
        public void OnChangeNumericPlayerInfo(OnChangeNumericPlayerInfoParam param)
        {
            // Only the player level is passed on; the view redraws the summoner cards with it.
            _view.OnChangePlayerLevel(param.NumericPlayerInfo.Level);
        }

        public void OnChangeDeckIndex(int deckNo)
        {
            // Reached from DeckView only after its MysticOrbLevel check allows a deck switch.
            _lobbyHandler.UpdateCurrentDeck(deckNo);
        }
    }
}
