/*
 * Shows a player's profile in a popup that is created on demand from an asset bundle. OnShow
 * registers with the event system and asks the lobby handler for the profile. The reply arrives
 * through OnPlayerProfile, which fills the name, ratings, league marks, summoner stats and deck
 * slots, then stacks the visible sections. The received slot data is kept so the copy message box
 * can send it to one of the player's decks. Closing removes the back-button handler and destroys
 * the popup, and its destruction unregisters it from events.
 */
using Events;
using DynamicInfo;
using UI2.Common;
using UnityEngine;
using UnityEngine.UI;
using Utility;
using Net.WWW.Model;
using System.Collections.Generic;
using Common.StaticInfo;
using Common.StaticData;
using Common.StaticData.Ranking;
using Common.StaticData.Actor;
using Common.Types;


public class ProfilePopup : PopupController
{
    [SerializeField]
    private UIButton _xButton;
    [SerializeField]
    private Button _blankButton;
    [SerializeField]
    private Text _nickName;
    [SerializeField]
    private Text _oid;
    [SerializeField]
    private Text _elo;
    [SerializeField]
    private Text _tier;
    [SerializeField]
    private Text _bestElo;
    [SerializeField]
    private Image _flag;
    [SerializeField]
    private GameObject _leagueMark;
    [SerializeField]
    private GameObject _seasonLeagueMark;
    [SerializeField]
    private RawImage _rawImage;
    [SerializeField]
    private List<GameObject> elements;
    [SerializeField]
    private Text _playerLevel;
    [SerializeField]
    private TooltipElement _hp;
    [SerializeField]
    private TooltipElement _countrAttack;
    [SerializeField]
    private UIButton _copyButton;
    [SerializeField]
    private CopyMessageBox _copyMessageBox;
    [SerializeField]
    private List<GameObject> _contents;
    [SerializeField]
    private GameObject _container;
    [SerializeField]
    private GameObject _message;
    [SerializeField]
    private UIButton _leagueRewardButton;
    [SerializeField]
    private UIButton _renameButton;
    /// <summary>
    /// Cached instance. Once the popup is destroyed, Unity's null comparison treats it as null, and
    /// the next Instance access builds a new one.
    /// </summary>
    private static ProfilePopup _instance;

    private LobbyHandler _lobbyHandler;
    /// <summary>
    /// Slot number to id for the shown deck, kept so the deck can be copied.
    /// </summary>
    private Dictionary<int, int> _slotData;
    /// <summary>
    /// Level per monster or skill id in the shown deck.
    /// </summary>
    private Dictionary<int, int> _levelData;
    /// <summary>
    /// Running height used by OnSetReposition to stack sections; it is 0 on a new instance.
    /// </summary>
    private float _containerH;
    private void OnDestroy()
    {
        Utility.SingletonMonoBehaviour<EventSystem>.Instance.Unregister(this);
    }

    public static ProfilePopup Instance
    {
        get
        {
            if (_instance == null)
            {
                // OnInit wires the buttons once per new instance, so showing the same instance
                // again adds no duplicate close handlers.
                var go = Instantiate(BundleManager.Load<GameObject>("ui2/common:ProfilePopup"));
                _instance = go.GetComponent<ProfilePopup>();
                _instance.OnInit();
            }
            return _instance;
        }
    }

    private void OnInit()
    {
        _xButton.onClick.AddListener(Close);

        if (_blankButton != null)
        {
            _blankButton.onClick.AddListener(Close);
        }
        _copyButton.onClick.AddListener(() => { _copyMessageBox.gameObject.SetActive(true); });
        _copyMessageBox.OnButtonClick.AddListener(OnCopyDeck);
        _message.gameObject.SetActive(false);

        _renameButton.onClick.AddListener(() => UI2.Common.RenameMessgeBox.Instance.OnShow());
    }

    public void OnShow(string oid)
    {
        Utility.SingletonMonoBehaviour<EventSystem>.Instance.Register(this);
        GameManager.Instance.BackButtonController.OnAddBack(Close);
        _lobbyHandler = FindObjectOfType<LobbyHandler>();
        // The profile arrives later through OnPlayerProfile. long.Parse throws if the id string is
        // not numeric.
        _lobbyHandler.PlayerProfile(long.Parse(oid));
        _oid.text = NumberObfuscator.Obfuscate(ulong.Parse(oid));

        // Rename is offered only on the local player's own profile, and only while the nickname
        // still starts with "Summoner".
        _renameButton.gameObject.SetActive(oid == MyInfo.Instance.Pid.ToString() && MyInfo.Instance.Playerinfo.Nickname.StartsWith("Summoner"));
    }

    [Event(EventAttributeType.OnPlayerProfile)]
    public void OnPlayerProfile(OnPlayerProfileParam param)
    {

        // A failed lookup closes the popup without filling any field.
        if (param.ProfileModel.ErrorCode != Types.LobbyErrors.Success)
        {
            Close();
            return;
        }

        _message.gameObject.SetActive(true);
        var elo = param.ProfileModel.ArenaPoint;
        _nickName.text = param.ProfileModel.Nickname;
        _elo.text = elo.ToString();
        _tier.text = StaticInfoManager.Instance.GetMysticOrbLevel(elo).ToString();
        _flag.sprite = LoadAllSprite.Instance.GetFlagAtlas("FlagAtlas_" + param.ProfileModel.Country);

        var tierLeagueInfo = StaticInfoManager.Instance.GetTierLeagueInfo();

        // The current rating is mapped to a league grade, and the grade's name picks which bundle
        // prefab becomes the league mark. An Unknown grade shows no mark.
        ConsumeGrade grade = StaticInfoManager.Instance.GetTierLeagueGrade(elo);
        if (grade != ConsumeGrade.Unknown)
        {
            var go = Instantiate(BundleManager.Load<GameObject>("ui2/common:League_" + grade.ToString()), _leagueMark.transform);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
        }

        // The best rating gets its own mark and a button that opens that league's info. When it
        // maps to no grade, the whole best-rating row is hidden through the text's parent.
        ConsumeGrade bestleagueGrade = StaticInfoManager.Instance.GetTierLeagueGrade(param.ProfileModel.BestElo);
        if (bestleagueGrade != ConsumeGrade.Unknown)
        {
            _bestElo.text = param.ProfileModel.BestElo.ToString();

            var bestElogo = Instantiate(BundleManager.Load<GameObject>("ui2/common:League_" + bestleagueGrade.ToString()), _seasonLeagueMark.transform);
            bestElogo.transform.localScale = Vector3.one;
            bestElogo.transform.localPosition = Vector3.zero;
            _leagueRewardButton.onClick.AddListener(() => LeagueInfoPopup.Instance.OnShow(bestleagueGrade));

        }
        else
        {
            _bestElo.transform.parent.gameObject.SetActive(false);
        }


        OnSetPlayerInfo(param.ProfileModel.AccountLevel);
        OnSetDeckList(param.ProfileModel.CurrentDeck);
        // Runs after the sections above are filled and shown or hidden, because it positions only
        // the active sections.
        OnSetReposition();
    }

    /// <summary>
    /// Stacks active sections from top to bottom: each is placed at minus the height so far, then
    /// its height is added, and the container takes the total. For heights 200 and 150, the
    /// sections sit at 0 and -200 and the container becomes 350 tall. Inactive sections take no
    /// space.
    /// </summary>
    private void OnSetReposition()
    {

        for (int i = 0; i < _contents.Count; i++)
        {
            var go = _contents[i];

            if (go.activeSelf)
            {
                var p = go.transform.localPosition;
                p.y = _containerH * -1;
                go.transform.localPosition = p;

                var rectTransform = go.GetComponent<RectTransform>();
                var size = rectTransform.sizeDelta;

                _containerH += size.y;
            }
        }

        var containerRT = _container.GetComponent<RectTransform>();
        var containersize = containerRT.sizeDelta;

        containersize.y = _containerH;
        containerRT.sizeDelta = containersize;
    }

    private void OnSetDeckList(ProfileDeckInfo data)
    {
        _slotData = data.SlotData;
        _levelData = data.LevelData;


        foreach (var kv in _slotData)
        {
            // Slot keys start at 1 while the element list starts at 0. Ids below 10000 are looked
            // up as monsters and the rest as skills.
            var index = kv.Key - 1;
            var actorid = kv.Value;
            if (kv.Value < 10000)
            {
                OnSetMonstrInfo(elements[index], actorid);
            }
            else
            {
                OnSetSkillInfo(elements[index], actorid);
            }
        }
    }

    private void OnSetMonstrInfo(GameObject element, int id)
    {
        ActorInfo actorInfo = StaticInfoManager.Instance.ActorInfos[id];
        UIButton uiButton = element.GetComponent<UIButton>();

        // A monster with a summoner skill shows its summoner texture in the shared raw image. Its
        // slot is then drawn as that skill, whose level is read by the skill id.
        if (actorInfo.SummonerSkillId != 0)
        {
            _rawImage.texture = LoadAllSprite.Instance.GetSummonerTexture("Summoner_" + id);
            _rawImage.gameObject.SetActive(true);
            OnSetSkillInfo(element, actorInfo.SummonerSkillId);
            return;
        }
        // The indexer throws KeyNotFoundException if the level data lacks this id.
        var level = _levelData[id];
        GradeModel data = GradeInfo.Instance.GetInfo(actorInfo.MonsterGrade);
        var iconImage = element.transform.Find("Icon").GetComponent<Image>();
        var mask = element.transform.Find("IconMask").GetComponent<Mask>();
        iconImage.sprite = LoadAllSprite.Instance.GetMonsterOrSkillAtlas(id);
        // Moving the icon under the mask object makes the mask clip it.
        if (mask != null)
        {
            iconImage.gameObject.transform.SetParent(mask.gameObject.transform);
        }
        element.transform.Find("GradeGlow").GetComponent<Image>().color = data.Color;
        element.transform.Find("GradeOutLine").GetComponent<Image>().color = data.Color;
        element.transform.Find("LevelText").GetComponent<Text>().text = "LV." + level;
        // The Max badge shows when the level equals the max level for the monster's grade.
        element.transform.Find("Max").gameObject.SetActive(level == StaticInfoManager.Instance.LevelUpInfoGetMaxLevel(actorInfo.MonsterGrade));

        // The lambda captures this slot's id and level for its tooltip.
        uiButton.onClick.AddListener(() => MonsterTooltip.Instance.OnShowLevelInfo(id, level));
    }

    private void OnSetSkillInfo(GameObject element, int id)
    {
        var skillinfo = StaticInfoManager.Instance.SkillInfos[id];
        GradeModel data = GradeInfo.Instance.GetInfo(skillinfo.SkillGrade);
        // Skill levels come from the same level dictionary, keyed by skill id.
        var level = _levelData[id];
        var outlineGo = element.transform.Find("GradeOutLine").gameObject;
        
        if (outlineGo != null)
        {
            outlineGo.GetComponent<Image>().color = data.Color;
        }

        element.transform.Find("Icon").GetComponent<Image>().sprite = LoadAllSprite.Instance.GetMonsterOrSkillAtlas(id);
        element.transform.Find("LevelText").GetComponent<Text>().text = "LV." + level;
        element.transform.Find("Max").gameObject.SetActive(level == StaticInfoManager.Instance.LevelUpInfoGetMaxLevel(skillinfo.SkillGrade));
        var uiButton = element.GetComponent<UIButton>();
        uiButton.onClick.AddListener(() => SkillTooltip.Instance.OnShowLevelInfo(id, level));
    }


    /// <summary>
    /// The two tooltips show the hit points and the action damage read from the actor table and the
    /// summoner action table at key (1, level).
    /// </summary>
    private void OnSetPlayerInfo(int level)
    {
        _playerLevel.text = level.ToString();
        var data = StaticInfoManager.Instance.ActorTable.Get(new IntegerKeyType(1, level));
        var paramData = StaticInfoManager.Instance.SummonerActionParamTable.Get(new IntegerKeyType(1, level));
        _hp.OnSetData(Localizing.Instance.GetValue("UI.Tooltip.SommonerSkill.SommonerHP"), data.Hp.ToString(), string.Empty);
        _countrAttack.OnSetData(Localizing.Instance.GetValue("UI.Tooltip.SommonerSkill.SommonerAction"), paramData.Damage.ToString(), string.Empty);
    }


    private void Close()
    {
        // The null-conditional lets closing go ahead when no back-button controller exists.
        GameManager.Instance.BackButtonController?.OnRemoveBack(Close);
        Destroy(gameObject);
    }

    /// <summary>
    /// Sends the kept slot data of the viewed deck to the deck number picked in the copy message
    /// box.
    /// </summary>
    private void OnCopyDeck(int deckNo)
    {
        _lobbyHandler.UpdatelDeckAll(deckNo, _slotData);
    }
    
    [Event(EventAttributeType.OnChangeDeckFail)]
    public void OnChangeDeckFail(OnChangeDeckOkParam param)
    {
        Debug.Log("OnChangeDeckFail");
    }

    [Event(EventAttributeType.OnChangeDeckOk)]
    public void OnChangeDeckOk(OnChangeDeckOkParam param)
    {
        Debug.Log("OnChangeDeckOk");
    }
}
