/*
 * Drives the lobby's first-run tutorial as a linear step machine. Its position is an integer index
 * saved in player prefs under "LobbyTutorial". OnInitPlayerInfo loads or repairs that index and
 * then calls OnSetStep, which runs the current step: it places a pointing hand and a message
 * bubble over a bottom-menu button, a cloned craft button, a deck element or the start button, and
 * it enables the start button only on the battle step. OnAddLobbyTutolialIndex advances the index,
 * either at once for steps with nothing to show or from event handlers (cube opened, monster
 * levelled up, terms agreed). Each advance is followed by another OnSetStep call, and reaching
 * EndTutoial destroys this object and the tutorial overlay.
 */
using Common.StaticInfo;
using Common.Types;
using Common.StaticData;
using DynamicInfo;
using Events;
using Net.WWW.Model;
using System.Collections;
using System.Collections.Generic;
using UI2.Common;
using UI2.Lobby.Common;
using UI2.Lobby.Deck.View;
using UI2.Tutorial;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utility;
using EventSystem = Events.EventSystem;

public class LobbyTutorialMessage : MonoBehaviour
{
    [SerializeField]
    GameObject _background;
    [SerializeField]
    GameObject _messageHand;
    [SerializeField]
    Text _messageHandTextField;

    [SerializeField]
    GameObject _hand;
    [SerializeField]
    TutorialNavi _navi;

    [SerializeField]
    BottomMenu _bottomMenu;

    [SerializeField]
    Button _craftButton;
    [SerializeField]
    GameObject _craftLock;

    [SerializeField]
    Button _startButton;

    [SerializeField]
    GameObject _tutorialMode;

    [SerializeField]
    List<Element> _deckMonsterElement;
    [SerializeField]
    Select _deckSelect;

    int upgradeMonsterId;

    GameObject _deckElementSelect;
    GameObject _deckSelectLevelUp;

    [SerializeField]
    CraftMotion _craftMotion;

    [SerializeField]
    Button _eloAchievementButton;
    [SerializeField]
    GameObject _eloAchievementNotice;

    /// <summary>
    /// Last scene reported by the bottom menu. OnSetStep uses it to choose between pointing at a
    /// menu button and pointing at the target inside that scene.
    /// </summary>
    BottomMenu.SceneName _currentSceneName;

    
    /// <summary>
    /// Clone of _craftButton, created on the first craft-step pass. Only the clone is wired to
    /// RequstCraft, and the original stays hidden.
    /// </summary>
    Button _craftButtonTutorialButton;

        
    LobbyHandler _lobbyHandler;

    /// <summary>
    /// Set by OnPopupLinkSocial and read by OnFinishWait after its delay to cancel the automatic
    /// scene change. Nothing here resets it.
    /// </summary>
    bool _suspendGoToArenaScene = false;

    GameObject _agreeTermsPopup;
    /// <summary>
    /// Holds -1 until OnInitPlayerInfo runs. That value matches no step, so an OnSetStep call in
    /// this state only updates the navi and greys out the start button.
    /// </summary>
    int _lobbyTutorialIndex = -1;
    /// <summary>
    /// Players whose country is in this list get the AgreeMessageBox in the AgreeTerms step. They
    /// also skip the delayed and cancel-popup routes to the tutorial arena.
    /// </summary>
    string[] agreeTermCountries = {"KR", "AT", "BE", "BG", "HR", "CY", "CZ", "DK", "EE", "FI", "FR", "DE", "GR", "HU", "IE", "IT", "LV"
        , "LT", "LU", "MT", "NL", "PL", "PT", "RO", "SK", "SI", "ES", "SE", "GB" };
    /// <summary>
    /// The member order is the tutorial order, because values are compared as ints against the
    /// saved index. Reordering or inserting members shifts saved progress; for example, a saved 4
    /// means MoveToMenuBattle1.
    /// </summary>
    public enum Step
    {
        AgreeTerms,
        TutorialArena1,
        MoveToMenuCraft1,
        MoveToMenuDeck1,
        MoveToMenuBattle1,
        ChangeNickName,
        Complete,
        EloAchivementGuid,
        EndTutoial,
        UnKnown,
    };

    void Awake()
    {
        CanvasScaler scaler = GetComponent<CanvasScaler>();
        if (scaler != null)
            scaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;

        // Every menu change reruns the current step, because hand placement depends on which scene
        // is visible.
        _bottomMenu.OnChangeMenu.AddListener(OnChangeMenu);
        _lobbyHandler = FindObjectOfType<LobbyHandler>();

        SingletonMonoBehaviour<EventSystem>.Instance.Register(this);
    }
    public void OnDestroy()
    {
        _bottomMenu.OnChangeMenu.RemoveListener(OnChangeMenu);
        // The hand is reparented under menu buttons, the start button or the tooltip, so it can
        // sit outside this object's hierarchy and is destroyed explicitly.
        Destroy(_hand.gameObject);

        SingletonMonoBehaviour<EventSystem>.Instance.Unregister(this);
    }

    void OnChangeMenu(BottomMenu.SceneName sceneName)
    {
        _currentSceneName = sceneName;
        OnSetStep();
    }
    void OnSetStep()
    {
        _tutorialMode.SetActive(true);

        // This local copy keeps the step fixed for the whole call. The recursive OnSetStep calls
        // below advance the field, but the later checks in this call still compare the old step,
        // so only one step block runs per call. For example, from AgreeTerms (0) the recursion
        // runs step 1, while this call's remaining checks still see 0.
        int currentIndex = _lobbyTutorialIndex;

        // Also catches UnKnown (9).
        if (currentIndex >= (int)Step.EndTutoial)
        {
            OnEndTutorial();
            return;
        }

        // 2023_09_01 : 돌격기갑전 최초 클리어시, 잠금해제 안내 네비 표시용
        //              StageMain 씬으로 돌아가면서 클리어 Arena 정보가 바뀌어서, 직접 체크함
        if (_currentSceneName == BottomMenu.SceneName.Battle  &&  MyInfo.Instance.LastClearedTutorialArena == 2)
        {
            _navi.OnShow(MyInfo.Instance.LastClearedTutorialArena);
        }
        else
        {
            _navi.OnHide();
        }

        switch (currentIndex)
        {
            case (int)Step.MoveToMenuCraft1:
                {
                    _craftLock.gameObject.SetActive(false);
                    
                    // Later passes reuse the existing clone instead of cloning again.
                    if (_craftButtonTutorialButton == null)
                    {
                        _craftButtonTutorialButton = Instantiate(_craftButton, _craftButton.gameObject.transform.parent).GetComponent<Button>();
                        _craftButtonTutorialButton.onClick.AddListener(RequstCraft);

                        _craftButtonTutorialButton.gameObject.SetActive(true);

                        CubeUIInfo cubeInfo = StaticInfoManager.Instance.CubeUIInfos[ConsumeGrade.Bronze];
                        CraftButton c = _craftButtonTutorialButton.GetComponent<CraftButton>();
                        // Shows fixed costs of 0 and 1 rather than values from cubeInfo.
                        c.ElixirTextField.text = string.Empty + 0;
                        c.BatteryTextField.text = "" + 1;

                        c.Title.text = cubeInfo.Name.GetValue();
                        Image image = _craftButtonTutorialButton.gameObject.transform.Find("Background").GetComponent<Image>();
                        image.color = new Color32(255, 255, 255, 255);

                        // Moves the lock to the end of the sibling list so it draws over the clone
                        // when OnShowOpenCube reactivates it.
                        _craftLock.transform.SetAsLastSibling();
                    }

                    // The bubble waits on the Craft menu button while the player is elsewhere.
                    // Inside Craft it hides, and the hand points at the clone instead.
                    _messageHand.transform.SetParent(_bottomMenu.Buttons[(int)BottomMenu.SceneName.Craft].transform);
                    _messageHand.gameObject.SetActive(!(_currentSceneName == BottomMenu.SceneName.Craft));
                    _messageHand.transform.localPosition = Vector3.zero;
                    _messageHandTextField.text = Localizing.Instance.GetValue("UI.Lobby.CraftTutorial");

                    _craftButton.gameObject.SetActive(false);
                    _hand.SetActive((_currentSceneName == BottomMenu.SceneName.Craft));
                    _hand.transform.SetParent(_craftButtonTutorialButton.transform);
                    _hand.transform.localPosition = new Vector3(120.0f, 0f, 0f);
                }
                break;
            case (int)Step.MoveToMenuDeck1:
                {
                    _messageHand.transform.SetParent(_bottomMenu.Buttons[(int)BottomMenu.SceneName.Deck].transform);
                    _messageHand.gameObject.SetActive(!(_currentSceneName == BottomMenu.SceneName.Deck));
                    _messageHand.transform.localPosition = Vector3.zero;
                    _messageHandTextField.text = Localizing.Instance.GetValue("UI.Lobby.UpgradeTutorial");

                    _hand.SetActive((_currentSceneName == BottomMenu.SceneName.Deck));

                    if (_currentSceneName == BottomMenu.SceneName.Deck)
                    {
                        // Takes the first upgradable element. If there is none, the early return
                        // also skips the start-button update and the later step checks.
                        Element element = _deckMonsterElement.Find(x => (x.IsUpgradable == true));
                        if (element == null)
                        {
                            Debug.LogError("Upgradable monster element not found!");
                            return;
                        }

                        // Parenting to the element sets the offset relative to it. Reparenting to
                        // the element's parent keeps the world position, because SetParent keeps
                        // it by default, so the hand stays at that spot without being a child of
                        // the element.
                        _hand.transform.SetParent(element.gameObject.transform);
                        _hand.transform.localPosition = new Vector3(35.0f, -95f, 0f);
                        _hand.transform.SetParent(element.gameObject.transform.parent.gameObject.transform);

                        ButtonController bController = element.GetComponent<ButtonController>();
                        // Removing before adding stops repeated OnSetStep calls from stacking
                        // duplicate OnSelectShow listeners.
                        bController.OnButtonClick.RemoveListener(OnSelectShow);
                        bController.OnButtonClick.AddListener(OnSelectShow);
                    }
                }
                break;
            case (int)Step.MoveToMenuBattle1:
                {
                    _hand.transform.SetParent(gameObject.transform);
                    _hand.SetActive(true);
                    if (_currentSceneName == BottomMenu.SceneName.Battle)
                    {
                        _hand.transform.SetParent(_startButton.gameObject.transform);
                        _hand.transform.localPosition = new Vector3(0f,0f,0f);
                    }
                    else
                    {
                        _hand.transform.SetParent(_bottomMenu.Buttons[(int)BottomMenu.SceneName.Battle].transform);
                        _hand.transform.localPosition = new Vector3(0f,0f,0f);
                    }
                }break;
        }

        if (currentIndex == (int)Step.MoveToMenuBattle1)
        {
            // Clearing arena 3 means the battle step is done. Each nested call then advances
            // again: ChangeNickName, Complete and EloAchivementGuid all auto-advance, which ends
            // in EndTutoial and OnEndTutorial.
            if (currentIndex == (int)Step.MoveToMenuBattle1 && MyInfo.Instance.LastClearedTutorialArena == 3)
            {
                OnAddLobbyTutolialIndex();
                OnSetStep();
                return;
            }
            _startButton.enabled = true;
            _startButton.GetComponent<Image>().sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_text_battle");
        }
        else if (currentIndex != (int)Step.EndTutoial)
        {
            // Every other step disables the start button and shows the grey sprite.
            _startButton.enabled = false;
            _startButton.GetComponent<Image>().sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_btn_start_gray");
        }

        if (currentIndex == (int)Step.ChangeNickName)
        {
            OnAddLobbyTutolialIndex();
            OnSetStep();
        }

        if (currentIndex == (int)Step.AgreeTerms)
        {
            // Without player info or a listed country the step is skipped. Otherwise the popup
            // appears and the index advances only when OnAgree fires.
            if (MyInfo.Instance.Playerinfo == null || System.Array.IndexOf(agreeTermCountries, MyInfo.Instance.Playerinfo.Country) == -1)
            {
                OnAddLobbyTutolialIndex();
                OnSetStep();
            }
            else
            {
                _agreeTermsPopup = Instantiate(BundleManager.Load<GameObject>("ui2/common:AgreeMessageBox"));
                _agreeTermsPopup.GetComponent<AgreeMessageBox>().OnAgree.AddListener(() => 
                {
                    OnAddLobbyTutolialIndex();
                    OnSetStep();
                });
            }
        }

        if (currentIndex == (int)Step.Complete)
        {
            // The guide bubble is parented to the start button, 220 units above it, and is
            // destroyed on the first click. Because it is not under this object, it outlives the
            // tutorial ending reached by the advance below.
            GameObject fightGuidMessage = Instantiate(BundleManager.Load<GameObject>("ui2/battle:FightGuidMessage"));
            fightGuidMessage.transform.SetParent(_startButton.gameObject.transform);
            fightGuidMessage.transform.localPosition = new Vector3(-30.0f, 220f, 0f);
            fightGuidMessage.transform.localScale = Vector3.one;
            _startButton.onClick.AddListener(() => 
                {
                    if (fightGuidMessage != null)
                        Destroy(fightGuidMessage);
                });

            OnAddLobbyTutolialIndex();
            OnSetStep();
        }
        if (currentIndex == (int)Step.EloAchivementGuid)
        {
            OnAddLobbyTutolialIndex();
            OnSetStep();
        }

        if (currentIndex == (int)Step.TutorialArena1)
        {
            // Clearing arena 2 means the tutorial arena is already done, so the step goes straight
            // on to MoveToMenuCraft1.
            if (MyInfo.Instance.LastClearedTutorialArena == 2)
            {
                OnAddLobbyTutolialIndex();
                OnSetStep();
            }
            else
            {
                GameObject blank = Instantiate(BundleManager.Load<GameObject>("ui2/common:Blank"));
                
                // The coroutine leaves the lobby for the tutorial arena.
                StartCoroutine(OnFinishWait());
            }
        }
    }

    void OnEndTutorial()
    {
        _startButton.enabled = true;
        _startButton.GetComponent<Image>().sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_text_battle");
        // Destroying this object triggers OnDestroy, which removes the hand and the listeners.
        Destroy(_tutorialMode);
        Destroy(gameObject);
    }
    void OnSelectShow()
    {
        // Uses the same trick as the deck step: place the hand at the upgrade button, then keep
        // that world position under this object.
        _hand.transform.SetParent(_deckSelect.UpgradeButton.gameObject.transform);
        _hand.transform.localPosition = Vector3.zero;
        _hand.transform.SetParent(gameObject.transform);

        // These listeners are added on each call, and OnSelectClose removes them.
        _deckSelect.UpgradeButton.onClick.AddListener(OnSelectUpgradeButton);
        _deckSelect.Close.AddListener(OnSelectClose);
    }
    void OnSelectUpgradeButton()
    {
        _hand.transform.SetParent(MonsterTooltip.Instance.gameObject.transform);
        // Puts the hand 435 units below the tooltip's origin.
        _hand.transform.localPosition = new Vector3(0f, -435f, 0f);
        _hand.transform.localScale = new Vector3(1f, 1f, 1f);
        _hand.SetActive(true);
    }
    void OnSelectClose()
    {
        _deckSelect.UpgradeButton.onClick.RemoveListener(OnSelectUpgradeButton);
        _deckSelect.Close.RemoveListener(OnSelectClose);
        // Reruns the deck step so the hand points back at the upgradable element.
        OnSetStep();
    }

    void RequstCraft()
    {
        LobbyHandler lHandler = FindObjectOfType<LobbyHandler>();

        // Clicks count only during the craft step. After that, clicking the re-shown clone does
        // nothing.
        if (_lobbyTutorialIndex == (int)Step.MoveToMenuCraft1)
        {
            lHandler.CompleteMission(51);
            _craftButtonTutorialButton.gameObject.SetActive(false);
        }
    }
    private int GetLobbyTutolialIndex()
    {
        // Seeds 0 (AgreeTerms) on first launch.
        if (PlayerPrefsManager.Instance.Contains("LobbyTutorial") == false)
        {
            PlayerPrefsManager.Instance.Set<int>("LobbyTutorial", 0);
        }
        return PlayerPrefsManager.Instance.Get<int>("LobbyTutorial");
    }
    private void OnAddLobbyTutolialIndex()
    {
        // Saving right away lets a restart resume at the new step through OnInitPlayerInfo.
        _lobbyTutorialIndex += 1;
        PlayerPrefsManager.Instance.Set<int>("LobbyTutorial", _lobbyTutorialIndex);
    }

    [Event(EventAttributeType.OnPopupLinkSocial)]
    public void OnPopupLinkSocial(EventParamType param)
    {
        _suspendGoToArenaScene = true;
    }

    IEnumerator OnFinishWait()
    {
        // Unlisted players wait 3 seconds, and the move is cancelled if a social-link popup opened
        // meanwhile; OnCancelLinkSocialPopup resumes it later. Listed players go at once.
        if (MyInfo.Instance.Playerinfo == null || System.Array.IndexOf(agreeTermCountries, MyInfo.Instance.Playerinfo.Country) == -1)
        {
            yield return new WaitForSeconds(3.0f);
            if (_suspendGoToArenaScene)
            {
                Debug.Log("Stop! Poped up messageBox.");
                yield break;
            }
        }

        GotoNextTutorialScene();
    }

    [Event(EventAttributeType.OnInitPlayerInfo)]
    public void OnInitPlayerInfo(OnInitPlayerInfoParam param)
    {
        MyInfo.Instance.MatchType = ArenaMatchType.None;

        _lobbyTutorialIndex = GetLobbyTutolialIndex();

        // Clearing more than 3 tutorial arenas forces the end, whatever index was saved.
        if (MyInfo.Instance.LastClearedTutorialArena > 3)
        {
            PlayerPrefsManager.Instance.Set<int>("LobbyTutorial", (int)Step.EndTutoial);
            _lobbyTutorialIndex = (int)Step.EndTutoial;
        }

        switch ((Step)_lobbyTutorialIndex)
        {
            case Step.AgreeTerms:
                // The "LobbyTutorialVersion" key marks prefs written by this flow, and a fresh
                // start sets it.
                PlayerPrefsManager.Instance.Set<int>("LobbyTutorialVersion", 1);
                OnSetStep();
                return;
            default:
                // A saved index without the version key is repaired here. ArenaPoint 0 opens an
                // error box that quits on OK or close. A missing mission 3 jumps to Complete, and
                // anything else ends the tutorial.
                if (PlayerPrefsManager.Instance.Contains("LobbyTutorialVersion") == false)
                {
                    if (param.LoginInfo.ArenaPoint == 0)
                    {
                        MessageBox _msgBox = MessageBox.Instance;
                        Image bgImage = _msgBox.transform.Find("Background").GetComponent<Image>();
                        bgImage.color = new Color32(0, 0, 0, 255);

                        _msgBox.AddButton(Localizing.Instance.GetValue("UI.MessageBox.OK"), () => { Application.Quit(); }, UIButton.ColorType.Blue);
                        _msgBox.CloseButton.onClick.AddListener(() => { Application.Quit(); });
                        _msgBox.Open(string.Empty, Localizing.Instance.GetValue("UI.RunErrors.ResetTutorial"));
                        return;
                    }
                    else if (param.LoginInfo.CompletedMissions.ContainsKey(3) == false)
                    {
                        PlayerPrefsManager.Instance.Set<int>("LobbyTutorial", (int)Step.Complete);
                        _lobbyTutorialIndex = (int)Step.Complete;
                    }
                    else
                    {
                        PlayerPrefsManager.Instance.Set<int>("LobbyTutorialVersion", 1);
                        PlayerPrefsManager.Instance.Set<int>("LobbyTutorial", (int)Step.EndTutoial);
                        _lobbyTutorialIndex = (int)Step.EndTutoial;
                    }

                }
                break;
        }

        // The AgreeTerms case returned after its own call, so OnSetStep runs once per init.
        OnSetStep();
    }

    [Event(EventAttributeType.OnCloseMonsterTooltip)]
    public void OnCloseMonsterTooltip(EventParamType param)
    {
        _hand.transform.SetParent(gameObject.transform);
        _hand.transform.localScale = new Vector3(1f, 1f, 1f);

        OnSetStep();
    }

    [Event(EventAttributeType.OnMonsterLevelUp)]
    public void OnMonsterLevelUp(OnMonsterLevelUpParam param)
    {
        // A level-up counts only during the deck step, and it advances to MoveToMenuBattle1.
        if (_lobbyTutorialIndex == (int)Step.MoveToMenuDeck1)
        {
            _hand.transform.SetParent(gameObject.transform);
            _hand.transform.localScale = new Vector3(1f, 1f, 1f);
            OnAddLobbyTutolialIndex();
            OnSetStep();
        }
    }

    [Event(EventAttributeType.OnOpenCube)]
    public void OnOpenCube(OnOpenCubeParam param)
    {
        // Failed opens and opens during other steps are ignored.
        if (param.Errors == Types.LobbyErrors.Success && _lobbyTutorialIndex == (int)Step.MoveToMenuCraft1)
        {
            _craftButtonTutorialButton.gameObject.SetActive(false);
            _hand.gameObject.SetActive(false);

            _craftMotion.ConsumeElixirLevel = 1;
            // Clearing earlier listeners makes the popup open only once per animation.
            _craftMotion.MakeCubeMotion.OnComplet.RemoveAllListeners();

            _craftMotion.MakeCubeMotion.OnComplet.AddListener(()=> 
                {
                    OnShowOpenCube(param.Grade, param.RewardList, param.DisplayId);
                });
            _craftMotion.MakeCube(param.Grade);

            // The index advances before the animation finishes, so the OnSetStep inside
            // OnShowOpenCube already runs the deck step.
            OnAddLobbyTutolialIndex();
        }
    }

    [Event(EventAttributeType.OnCancelLinkSocialPopup)]
    public void OnCancelLinkSocialPopup(EventParamType param)
    {
        // Only unlisted players go to the arena when the social popup is cancelled.
        if (MyInfo.Instance.Playerinfo == null || System.Array.IndexOf(agreeTermCountries, MyInfo.Instance.Playerinfo.Country) == -1)
        {
            GotoNextTutorialScene();
        }
    }
    void GotoNextTutorialScene()
    {
        // Sets up a single-arena match on the tutorial stage, then loads that game context.
        MyInfo.Instance.SelectedMissionId = 1;
        MyInfo.Instance.MatchType = ArenaMatchType.SingleArena;
        GameManager.Instance.SetArenaContextMainScene(StageSelector.GetStageIdInTutorial());
        GameManager.Instance.LoadGameContext(GameContextType.SingleArenaGame);
    }
    void OnShowOpenCube(ConsumeGrade grade, List<MonsterCapsuleModel> RewardList, int displayId)
    {
        // The index is already MoveToMenuDeck1 here, so this call points the player toward the
        // Deck menu.
        OnSetStep();
        
        _craftMotion.MakeCubeMotion.OnHide();
        _craftLock.SetActive(true);

        _craftButtonTutorialButton.gameObject.SetActive(true);
        // The description is empty when displayId has no display info.
        string description = StaticInfoManager.Instance.CubeDisplayInfos.Exist(displayId) ? StaticInfoManager.Instance.CubeDisplayInfos[displayId].Description.GetValue() : string.Empty;
        CubeOpenPopup cubeOpenPopup = CubeOpenPopup.Instance;
        cubeOpenPopup.OnSetData(grade, RewardList, description);
        // A new close listener is added on every call.
        cubeOpenPopup.Close.AddListener(()=> 
            {
                _lobbyHandler._OnCubeOpenPopupClosed();
            });
    }
}
