/*
 * Runs the lobby battle screen: Init wires the lobby buttons to their popups or links, shows the
 * mission, ranking and AI match buttons only at a non-zero mystic orb level, and builds the deck
 * preview from the current deck's summoner. Three paths keep the fixed charge (VIP) button up to
 * date. RefreshFixedChargeButtonState sets it up and records the next daily reset, Update calls
 * RefreshNextVipTime once a minute to count down to that reset, and OnShopBuy reveals the button
 * after a VIP purchase. Init registers the view with EventSystem so that OnShopBuy receives
 * events, and OnDestroy unregisters it.
 */
using System;
using System.Text;
using Common.StaticData.Shop;
using Common.StaticInfo;
using Common.Types;
using DynamicInfo;
using Events;
using Net.WWW;
using Net.WWW.Model;
using UI2.Lobby.Battle.View;
using UI2.Mission;
using UnityEngine;
using UnityEngine.UI;
using Utility;

namespace UI2.Lobby.Battle
{
    public class BattleView : MonoBehaviour
    {
        [SerializeField]
        private Button _startSingleButton;
        [SerializeField]
        private Dropdown _serverDropdown;
        [SerializeField]
        private Button _startReplayButton;
        [SerializeField]
        private Dropdown _replayDropdown;
        [SerializeField]
        private Button _missionPopupButton;
        [SerializeField] 
        private GameObject _missionPopupBubble;
        [SerializeField]
        private Button _optionButton;
        [SerializeField]
        private GameObject _deckImageContainer;
        [SerializeField]
        private Button _noticeButton;
        [SerializeField]
        private MysticOrbInfo _mysticOrbInfo;
        [SerializeField]
        private PlayerInfo _playerInfo;
        [SerializeField] 
        private Button _aiMatchPopupButton;
        [SerializeField]
        private Button _rankingButton;
        [SerializeField]
        private Button _fixedChargeButton;
        [SerializeField]
        private GameObject _fixedChargeOffMode;
        [SerializeField]
        private Text _nextVipTime;
        [SerializeField]
        private Button _tvButton;
        [SerializeField]
        private Button _eloMissionPopupButton;
        [SerializeField]
        private EloMissionNextInfo _eloMissionNextInfo;
        [SerializeField]
        private ModeSelect _modeSelect;

        private BattleManager _battleManager;
        /// <summary>
        /// The deck preview now under _deckImageContainer. OnSetDeck destroys it before building
        /// the next one, so only one preview is kept.
        /// </summary>
        private GameObject _deckImage;
        private int _selectMode;
        /// <summary>
        /// The next daily reset, set by RefreshFixedChargeButtonState. RefreshNextVipTime compares
        /// it with the current UTC time to count down or end the off mode.
        /// </summary>
        private DateTime _nextVipReceiveTime;
        /// <summary>
        /// The last minute tick seen by Update. It starts at creation time, so the first countdown
        /// refresh comes at the next change of minute.
        /// </summary>
        private DateTime _nowVipTime = DateTime.UtcNow;

        /// <summary>
        /// Call this once per view. Each call adds another listener to every button and calls
        /// Register on EventSystem again. OnSetDeck and RefreshFixedChargeButtonState run near the
        /// end, so the deck preview and the VIP button match the current state when Init returns.
        /// </summary>
        public void Init()
        {
            EventSystem.Instance.Register(this);
            _battleManager = GetComponent<BattleManager>();
            _modeSelect.Init();
            _noticeButton.onClick.AddListener(() =>
            {
                Application.OpenURL(Localizing.Instance.GetValue("DoNotTranslate.OnlyToLink.Notice"));
            });

            // The TV button is optional in the layout. When it is not assigned, no listener is
            // added and the rest of Init goes on.
            if (_tvButton != null)
            {
                _tvButton.onClick.AddListener(() =>
                {
                    Application.OpenURL(Localizing.Instance.GetValue("DoNotTranslate.OnlyToLink.TVChannel"));
                    Fabric.Answers.Answers.LogCustom("OnClickTVLink" );
                } );
            }


            // The mission popup opens at once when MyInfo flags it as needed, before the remaining
            // buttons are set up.
            if (SingletonMonoBehaviour<MyInfo>.Instance.NeedShowMyosuPopup)
            {
                MissionPopup.Instance.OnShow();
            }

            // The mission, ranking and AI match buttons stay hidden while the mystic orb level is
            // zero. OnChangeArenaPoint repeats the same check whenever points change.
            _missionPopupButton.gameObject.SetActive(LobbyModel.Instance.MysticOrbLevel != 0);
            // The bubble on the mission button appears after a loss. Opening the mission popup
            // through the button hides it.
            _missionPopupBubble.SetActive(LobbyModel.Instance.isLose);

            _playerInfo.OnMyInfo(true);

            _mysticOrbInfo.Init();

            _missionPopupButton.onClick.AddListener(() =>
            {
                MissionPopup.Instance.OnShow();
                _missionPopupBubble.SetActive(false);
            });

            _rankingButton.gameObject.SetActive(LobbyModel.Instance.MysticOrbLevel != 0);
            _rankingButton.onClick.AddListener(() =>
            {
                RankingPopup.Instance.OnShow();
            });

            _aiMatchPopupButton.gameObject.SetActive(LobbyModel.Instance.MysticOrbLevel != 0);
            _aiMatchPopupButton.onClick.AddListener(() =>
            {
                AIMatchPopup.Instance.OnShow();
            });

            _eloMissionNextInfo.OnInit();
            
            _eloMissionPopupButton.onClick.AddListener(() =>
            {
                EloAchievementMissionInfoPopup.Instance.OnShow();
            });

            OnSetDeck();

            // The single start button is always hidden here, and nothing in this view shows it
            // again.
            _startSingleButton.gameObject.SetActive(false);

            _optionButton.onClick.AddListener(() =>
            {
                OptionPopup.Instance.OnShow();
            });
            
            _fixedChargeButton.onClick.AddListener(() =>
            {
                FixedChargePopup.Instance.OnShow();
            });

            RefreshFixedChargeButtonState();
        }

        public void OnDestroy()
        {
            EventSystem.Instance.Unregister(this);
        }

        /// <summary>
        /// Maps the chosen dropdown entry to a HostAlias by comparing its text with each enum name.
        /// On the first match, the enum's integer value is stored under the SpecificGameUrl key and
        /// written out with PlayerPrefs.Save. If no name matches, nothing is written and the stored
        /// choice stays as it was.
        /// </summary>
        private void OnChangeServer(int call)
        {
            var currentChange = _serverDropdown.options[call].text;
            foreach (var item in Enum.GetValues(typeof(Types.HostAlias)))
            {
                if (currentChange == item.ToString())
                {
                    PlayerPrefs.SetInt("SpecificGameUrl", (int)item);

                    PlayerPrefs.Save();
                    break;
                }
            }
        }

        public void OnChangeNickName(string nickName)
        {
            _playerInfo.OnResetNickName(nickName);
        }

        /// <summary>
        /// Rechecks the three level-gated buttons, then passes the previous and current points on
        /// to _mysticOrbInfo.OnChangeLevel.
        /// </summary>
        public void OnChangeArenaPoint(int previousPoint, int currentPoint)
        {
            _missionPopupButton.gameObject.SetActive(LobbyModel.Instance.MysticOrbLevel != 0);
            _aiMatchPopupButton.gameObject.SetActive(LobbyModel.Instance.MysticOrbLevel != 0);
            _rankingButton.gameObject.SetActive(LobbyModel.Instance.MysticOrbLevel != 0);
            _mysticOrbInfo.OnChangeLevel(previousPoint, currentPoint);
        }

        /// <summary>
        /// Loads the prefab named DeckImageView_ plus the summoner id of the current deck from the
        /// ui2/battle bundle; for example, summoner id 3 loads "ui2/battle:DeckImageView_3". The
        /// old preview is destroyed first, so when no such prefab exists the container is left
        /// empty.
        /// </summary>
        public void OnSetDeck()
        {
            if (_deckImage != null)
            {
                Destroy(_deckImage);
            }
            var deckPrefab = BundleManager.Load<GameObject>("ui2/battle:DeckImageView_" + SingletonMonoBehaviour<MyInfo>.Instance.DeckInfoModel.GetCurrentDeckInfo().SummonerId);
            if (deckPrefab != null)
            {
                _deckImage = Instantiate(BundleManager.Load<GameObject>("ui2/battle:DeckImageView_" + SingletonMonoBehaviour<MyInfo>.Instance.DeckInfoModel.GetCurrentDeckInfo().SummonerId), _deckImageContainer.transform, false);
                // The preview is parented with worldPositionStays false, then moved to the
                // container's origin before DeckImageView.Init runs.
                _deckImage.transform.localPosition = Vector3.zero;
                _deckImage.GetComponent<DeckImageView>().Init();
            }
        }

        /// <summary>
        /// Looks up the notice for the device's system language. When there is none, the method
        /// returns without opening anything. Otherwise each description line is appended to one
        /// message, which opens in the shared MessageBox with the notice title and a single blue
        /// Close button.
        /// </summary>
        private void ShowNotify()
        {
            SystemLanguage _own = Application.systemLanguage;
            var _notice = SingletonMonoBehaviour<MyInfo>.Instance.GetNotice(_own);
            if (_notice == null)
            {
                return;
            }

            StringBuilder _message = new StringBuilder();
            for (int _index=0; _index < _notice.desc.Count; ++_index)
            {
                _message.Append(_notice.desc[_index]);
                _message.Append("\\n");
            }

            var _messagebox = UI2.Common.MessageBox.Instance;
            _messagebox.AddButton("Close", null, UIButton.ColorType.Blue);
            _messagebox.Open(_notice.title, _message.ToString());
        }

        /// <summary>
        /// The button is visible while the VIP expiry date is today or later; only dates are
        /// compared, so a VIP expiring today still counts. When the daily reward has not reset yet
        /// and the VIP reward has already been paid, the off mode overlay is shown and the
        /// countdown is filled in. This method only ever shows the overlay; RefreshNextVipTime
        /// hides it once the reset time passes.
        /// </summary>
        public void RefreshFixedChargeButtonState()
        {
            if (LobbyModel.Instance.DynamicInfo.vipExpire.Date >= DateTime.UtcNow.Date)
            {
                _fixedChargeButton.gameObject.SetActive(true);
                // The next reset is computed from the current UTC time and the player's timezone,
                // and is stored whenever VIP is active, even if the overlay is not shown.
                _nextVipReceiveTime = DailyRewardInfoModel.NextResetDaily(DateTime.UtcNow, MyInfo.Instance.Playerinfo.Timezone);

                if (!LobbyModel.Instance.dailyRewardInfoModel.IsResetDaily(MyInfo.Instance.Playerinfo.Timezone) && LobbyModel.Instance.dailyRewardInfoModel.paidVip)
                {
                    _fixedChargeOffMode.gameObject.SetActive(true);
                    RefreshNextVipTime(DateTime.UtcNow);
                }
            }
            else
            {
                _fixedChargeButton.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Returns early without DynamicInfo, and hides the button once VIP has expired by date.
        /// While both the button and the overlay are active, a passed reset time hides the overlay.
        /// Otherwise the label shows the remaining time plus one minute as hours and minutes. For
        /// example, a reset at 15:00 with now at 13:20:30 leaves 1:39:30, which becomes 1:40:30 and
        /// shows "01:40". The added minute keeps the label from reading 00:00 while time remains,
        /// and the hh format drops whole days.
        /// </summary>
        public void RefreshNextVipTime(DateTime now)
        {
            if (LobbyModel.Instance.DynamicInfo == null)
                return;

            if (LobbyModel.Instance.DynamicInfo.vipExpire.Date < DateTime.UtcNow.Date)
            {
                if (_fixedChargeButton.gameObject.activeSelf)
                {
                    _fixedChargeButton.gameObject.SetActive(false);
                }

                return;
            }
            if (_fixedChargeButton.gameObject.activeSelf && _fixedChargeOffMode.activeSelf)
            {
                if (now > _nextVipReceiveTime)
                {
                    _fixedChargeOffMode.SetActive(false);
                }
                else
                {
                    _nextVipTime.text = (_nextVipReceiveTime - now).Add(TimeSpan.FromMinutes(1)).ToString(@"hh\:mm");
                }
            }
        }

        /// <summary>
        /// Only the Minute field is compared, so RefreshNextVipTime runs once each time the clock's
        /// minute changes, not every frame.
        /// </summary>
        public void Update()
        {
            var now = DateTime.UtcNow;
            if (_nowVipTime.Minute != now.Minute)
            {
                _nowVipTime = now;
                RefreshNextVipTime(now);
            }
        }

        /// <summary>
        /// Reached through EventSystem, which depends on the Register call in Init. Failed
        /// purchases are ignored. On success the product is looked up, and the fixed charge button
        /// is shown only when the product has a positive EtcId whose etc entry has type Vip. The
        /// overlay and the reset time are not touched here.
        /// </summary>
        [Event(EventAttributeType.OnShopBuy)]
        public void OnShopBuy(OnShopBuyParam param)
        {
            if(param.Result.ErrorCode != Types.LobbyErrors.Success)
                return;

            ProductInfo _productInfo = StaticInfoManager.Instance.ShopProductInfos[param.Result.ProductId];
            if( _productInfo.EtcId > 0 && StaticInfoManager.Instance.EtcProductInfos[_productInfo.EtcId].Type == ShopEtcType.Vip)
            {
                _fixedChargeButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Forwards to _modeSelect, which Init has already initialized.
        /// </summary>
        public void OnShowPuzzleModeGuid()
        {
            _modeSelect.OnShowPuzzleModeGuid();
        }
    }
}
