/*
 * Shows one deck card: it copies an element's data from the deck model into its own record, then
 * drives the state overlay, level gauge, grade colours and mana label from that copy. OnSetData,
 * OnUpdate and OnSetDataOfMysticOrbInfoPopup all fill the copy through OnSetElementModel first,
 * because the later steps read only this.info. Button input from a ButtonController on the same
 * object is forwarded as public callbacks carrying the card's Id. Every forwarding handler does
 * nothing unless a callback is assigned.
 */
namespace UI2.Lobby.Deck.View
{
    using global::Common.StaticInfo;
    using global::Common.Types;
    using Effect;
    using System;
    using UI2.Common;
    using UI2.Lobby.Models;
    using UnityEngine;
    using UnityEngine.UI;
    using Utility;

    public class Element : Icon
    {
        [SerializeField]
        private GameObject _mana;

        [SerializeField]
        private GameObject _Icons;

        [SerializeField]
        private ElementState _state;

        [SerializeField]
        private ElementGauge _gauge;

        [SerializeField]
        private Image _gradeOutLine;

        [SerializeField]
        private Image _gradeGlow;

        public Action<int> OnButtonClick;
        public Action<int> OnButtonUp;
        public Action<int> OnButtonDown;
        public Action<int> OnLongTouch;
        public Action<int> OnForceTouch;

        public int Index = 0;

        private int _summonerSkillId = 0;

        /// <summary>
        /// 데이터모델로 사용될 엘리먼츠 모델
        /// </summary>
        private ElementModel info;

        /// <summary>
        /// For a summoner, the card is upgradable while its level is below the player's level, for
        /// example level 3 with player level 5. Other types defer to the gauge, which reads the
        /// data last passed to it.
        /// </summary>
        public bool IsUpgradable
        {
            get 
            {
                if (this.info.Type == ElementType.Summoner)
                    return this.info.Level < LobbyModel.Instance.NumericPlayerInfo.Level;

                return this._gauge.IsUpgradable;
            }
        }

        public bool IsUsable
        {
            get
            {
                return this.info.IsUsable;
            }
        }

        public int SummonerSkillId
        {
            get 
            {
                return _summonerSkillId;
            }
        }

        public ElementModel Info
        {
            get
            {
                return this.info;
            }
        }

        public GameObject Icons
        {
            get
            {
                return this._Icons;
            }
        }

        /// <summary>
        /// Each of the five button events is wired to its handler only if a ButtonController sits
        /// on this object; otherwise input never reaches the public callbacks.
        /// </summary>
        protected override void Start()
        {
            ButtonController button = this.GetComponent<ButtonController>();

            if (button != null)
            {
                button.OnButtonClick.AddListener(this.ButtonClick);
            }

            if (button != null)
            {
                button.OnButtonUp.AddListener(this.ButtonUp);
            }

            if (button != null)
            {
                button.OnButtonDown.AddListener(this.ButtonDown);
            }

            if (button != null)
            {
                button.OnLongTouch.AddListener(this.LongTouch);
            }

            if (button != null)
            {
                button.OnForceTouch.AddListener(this.ForceTouch);
            }
        }

        /// <summary>
        /// The click sound plays and the new mark hides only when a listener is assigned, so an
        /// unsubscribed card stays silent and keeps its new mark.
        /// </summary>
        private void ButtonClick()
        {
            if (this.OnButtonClick != null)
            {
                SingletonMonoBehaviour<EffectManager>.Instance.PlayUISound(StaticInfoManager.Instance.SoundInfo.DeckPageCardSelecSfxPath);

                this._state.OnHideNewMark();

                // The Id from the Icon base is sent, not the Index field.
                this.OnButtonClick(this.Id);
            }
        }

        private void ButtonUp()
        {
            if (this.OnButtonUp != null)
            {
                this._state.OnHideNewMark();

                this.OnButtonUp(this.Id);
            }
        }

        private void ButtonDown()
        {
            if (this.OnButtonDown != null)
            {
                this._state.OnHideNewMark();

                this.OnButtonDown(this.Id);
            }
        }

        private void LongTouch()
        {
            if (this.OnLongTouch != null)
            {
                this.OnLongTouch(this.Id);
            }
        }

        private void ForceTouch()
        {
            if (this.OnForceTouch != null)
            {
                this.OnForceTouch(this.Id);
            }
        }

        /// <summary>
        /// A selected card hides its upgrade icon, and deselecting shows it again; both do nothing
        /// when no state overlay is assigned.
        /// </summary>
        public void OnSetSelect()
        {
            if (this._state == null)
                return;

            this._state.OnShowUpgradeIcon(false);
        }

        public void OnSetDeSelect()
        {
            if (this._state == null)
                return;

            this._state.OnShowUpgradeIcon(true);
        }

        /// <summary>
        /// The card is unlocked when its MinimumArena is at or below the player's MysticOrbLevel.
        /// Grade colours are applied only when unlocked, a locked card is shown disabled, and the
        /// gauge is hidden in both cases.
        /// </summary>
        public void OnSetDataOfMysticOrbInfoPopup(int id)
        {
            ElementModel elementModel = DeckModel.Instance.ElementList.Find(x => x.Id == id);

            this.OnSetElementModel(elementModel);

            bool isUnLock = this.info.MinimumArena <= LobbyModel.Instance.MysticOrbLevel;
            if (isUnLock)
            {
                GradeModel model = GradeInfo.Instance.GetInfo(this.info.Grade);
                if (this._gradeOutLine != null)
                {
                    this._gradeOutLine.color = model.Color;
                }

                if (this._gradeGlow != null)
                {
                    this._gradeGlow.color = model.Color;
                }
                this._state.OnSetGrade();
            }

            this.OnSet(this.info.Id, !isUnLock);
            this._gauge.OnHide();
        }

        /// <summary>
        /// isNew shows the new mark, and isOtherPlayer skips the state overlay and keeps the
        /// model's own level.
        /// </summary>
        public void OnUpdate(ElementModel model, bool isNew = false, bool isOtherPlayer = false)
        {
            this.OnSetElementModel(model, isOtherPlayer);
            this.OnSetSlotInfo(isNew, isOtherPlayer);
        }
        /// <summary>
        /// Fills the card from the deck list entry with this id, always as the local player's card.
        /// </summary>
        public void OnSetData(int id)
        {
            ElementModel elementModel = DeckModel.Instance.ElementList.Find(x => x.Id == id);

            this.OnSetElementModel(elementModel);
            this.OnSetSlotInfo(isOtherPlayer:false);
        }
        /// <summary>
        /// Builds a fresh ElementModel from the given one, so level and cost changes below alter
        /// the card's copy rather than the caller's object.
        /// </summary>
        private void OnSetElementModel(ElementModel model, bool isOtherPlayer = false)
        {
            this.info = new ElementModel()
            {
                Id = model.Id,
                Level = model.Level,
                Count = model.Count,
                Grade = model.Grade,
                MinimumArena = model.MinimumArena,
                IsUsable = model.IsUsable,
                Type = model.Type,
                NameStr = model.NameStr
            };

            // A summoner's cost comes from its skill, found through the summoner's
            // SummonerSkillId. The local player's summoner also takes the skill's level as its
            // displayed level.
            if (model.Type == ElementType.Summoner)
            {
                var SummonerModel = DeckModel.Instance.SummonerList.Find(x => x.Id == this.info.Id);
                var skillModel = DeckModel.Instance.SkillList.Find(x => x.Id == SummonerModel.SummonerSkillId);

                this.info.UseingCost = skillModel.UseingCost;

                if (!isOtherPlayer)
                {
                    this.info.Level = skillModel.Level;
                }


            }
            else
            {
                this.info.UseingCost = model.UseingCost;
            }
        }

        /// <summary>
        /// For another player's card, only the gauge is filled and the card is never disabled. For
        /// the local player, the state overlay decides first, and the card is disabled if the
        /// overlay reports IsNotFind or the element is not usable.
        /// </summary>
        private void OnSetSlotInfo(bool isNew = false, bool isOtherPlayer = false)
        {
            bool isDisable = false;

            if (isOtherPlayer)
            {
                this._gauge.OnSetData(info, isOtherPlayer);
            }
            else
            {
                if (this._state != null)
                {
                    this._state.OnSetState(this.info.MinimumArena, this.info.Count, this.info.Level, this.info.IsUsable, this.info.Type);
                }

                // With no state overlay, only IsUsable can disable the card.
                isDisable = this._state == null ? false : this._state.IsNotFind;
                isDisable |= !this.info.IsUsable;

                // The gauge must be filled before the upgrade mark is shown, because IsUpgradable
                // reads the gauge for non-summoners.
                if (!isDisable)
                {
                    this._gauge.OnSetData(this.info);
                    if (this._state != null)
                    {
                        this._state.OnShowUpgradeMark(this.IsUpgradable);
                    }

                    if (isNew)
                    {
                        if (this._state != null)
                        {
                            this._state.OnShowNewMark();
                        }
                    }

                    // Summoners always get a red outline and glow, while other types take the
                    // colour of their grade.
                    if (this.info.Type == ElementType.Summoner)
                    {
                        if (this._gradeOutLine != null)
                        {
                            this._gradeOutLine.color = Color.red;
                        }

                        if (this._gradeGlow != null)
                        {
                            this._gradeGlow.color = Color.red;
                        }
                    }
                    else
                    {
                        GradeModel model = GradeInfo.Instance.GetInfo(info.Grade);
                        if (this._gradeOutLine != null)
                        {
                            this._gradeOutLine.color = model.Color;
                        }

                        if (this._gradeGlow != null)
                        {
                            this._gradeGlow.color = model.Color;
                        }
                    }

                    this.OnSetManaInfo();
                }
                else
                {
                    // Only an unusable card gets the fixed dull outline colour. A card disabled by
                    // IsNotFind alone keeps its previous outline colour.
                    if (!this.info.IsUsable && this._gradeOutLine != null)
                    {
                        this._gradeOutLine.color = new Color(0.2980392f, 0.3137255f, 0.3137255f);
                    }

                    this._gauge.OnHide();
                }
            }

            // The disabled flag computed above decides how the base icon is drawn.
            this.OnSet(this.info.Id, isDisable);
        }

        public void OnShowNewMark()
        {
            this._state.OnShowNewMark();
        }

        public void OnHideNewMark()
        {
            this._state.OnHideNewMark();
        }

        /// <summary>
        /// Cards of type None show no mana label. For other types, the cost text is written into
        /// the child named ManaText under the mana object.
        /// </summary>
        private void OnSetManaInfo()
        {
            if (this.info.Type == ElementType.None)
            {
                return;
            }

            this._mana.SetActive(true);
            this._mana.transform.Find("ManaText").GetComponent<Text>().text = this.info.UseingCost.ToString();
        }

        public void OnSetDataDummy(int id, MonsterGrade grade)
        {

        }
    }
}
