/*
 * Fills one time-limited event product card, counts down its last day, and handles purchases.
 * OnSetData resets the reward icons, stores the buy id, product and event, then fills the name,
 * price, description, rewards, title, event name and time limit, and applies the history last.
 * When less than a day remains, it sets _isCountTime, and Update then redraws through OnSetTimer
 * about once a second until expiry, when the card hides and OnTimeOver fires. OnClick follows the
 * same purchase flow as EtcEventElement, but its confirmation check compares the price with the
 * balance of the matching currency.
 */
namespace UI2.Lobby.Shop.View
{
    using System;

    using global::Common.StaticInfo;
    using global::Common.StaticData.Shop;
    using global::Common.Types;
    using global::Common.Locale;

    using Events;

    using global::UI2.Lobby.Common;

    using Net.WWW.Model;

    using UnityEngine;
    using UnityEngine.UI;

    using UI2.Common;
    using Common;

    public class EventElement : MonoBehaviour
    {
        //아이콘 On, Off
        [SerializeField] private GameObject _elixirIcon;
        /// <summary>
        /// The gold and cube slots are shown only when the product has a nonzero amount of each.
        /// </summary>
        [SerializeField] private GameObject _goldIcon;
        [SerializeField] private GameObject _cubeIcon;

        //All Text
        [SerializeField] private Text _productName;
        [SerializeField] private Text _eventNameField;
        [SerializeField] private Text _descField;
        [SerializeField] private Text _limitField;
        [SerializeField] private Text _limitCountField;
        [SerializeField] private Text _priceField;
        [SerializeField] private Image _priceIcon;

        [SerializeField] private Button _buyButton;

        [SerializeField] private Text _title;

        /// <summary>
        /// Not read or written by the shown code.
        /// </summary>
        private ShopHistoryItem _history;

        private ProductInfo _info;
        private EventInfo _eventInfo;

        private int _buyId;

        /// <summary>
        /// Deadline from the list item; OnSetTimer measures from _nowTime to this value.
        /// </summary>
        private DateTime _endTime;
        /// <summary>
        /// Time of the last redraw; Update compares its seconds with the clock to decide when to
        /// redraw.
        /// </summary>
        private DateTime _nowTime;
        /// <summary>
        /// Gates Update. It is set only while the final-day countdown runs and is cleared on expiry
        /// or when the buy limit is used up.
        /// </summary>
        private bool _isCountTime;
        /// <summary>
        /// Localized format string cached so each tick can format the time without looking it up
        /// again.
        /// </summary>
        private string _limitTimeMessage;

        public System.Action<int, PaymentType> OnBuy;
        public System.Action<ShopTabType> GotoType;
        /// <summary>
        /// Created in the field initializer, so listeners can be added before any data is set.
        /// </summary>
        public OnTimeOverEvent OnTimeOver = new OnTimeOverEvent();

        public ProductInfo Info
        {
            get { return this._info; }
        }

        /// <summary>
        /// Icons are reset first because instances get reused. The buy button's click listener is
        /// added once; those on the cube icon pile up with each call.
        /// </summary>
        public void OnSetData(ShopListItem item, ProductInfo info, EventInfo eventInfo, ShopHistoryItem history)
        {
            this.gameObject.SetActive(true);
            //Icon 초기화
            this._elixirIcon.SetActive(false);
            this._goldIcon.SetActive(false);
            this._cubeIcon.SetActive(false);

            this._buyId = item.Id;
            this._info = info;
            this._eventInfo = eventInfo;
            this._isCountTime = false;

            // A null name leaves the label empty instead of throwing.
            this._productName.text = this._info.Name?.GetValue();

            switch (this._info.UsablePayTypes[0])
            {
                case PaymentType.Gold:
                {
                    this._priceField.text = this._info.GoldPrice.ToString();
                    break;
                }
                case PaymentType.Elixir:
                {
                    this._priceField.text = this._info.ElixirPrice.ToString();
                    break;
                }
                case PaymentType.Jewel:
                {
                    this._priceField.text = this._info.JewelPrice.ToString();
                    this._priceField.color = UIStaticInfo.Instance.JEWEL_LIGHT_COLOR;
                    // The price icon is shown for Jewel and hidden for Cash; other types leave it
                    // as it was.
                    this._priceIcon.gameObject.SetActive(true);
                    break;
                }
                case PaymentType.Cash:
                {
                    string priceText = "$9999.99";
                    if (LobbyModel.Instance.ShopCashInfo?.ContainsKey(this._buyId) == true)
                    {
                        priceText = LobbyModel.Instance.ShopCashInfo[this._buyId];
                    }
                    this._priceField.text = priceText;
                    this._priceField.color = Color.white;
                    this._priceIcon.gameObject.SetActive(false);
                    break;
                }
            }

            this._descField.text = this._info.Description.GetValue().Replace(@"\n", Environment.NewLine);

            if (this._info.ElixirAmount != 0)
            {
                // Each icon object must have children named "Count" and, where used, "Icon",
                // because they are found by name.
                this._elixirIcon.transform.Find("Count").GetComponent<Text>().text = this._info.ElixirAmount.ToString();
                this._elixirIcon.SetActive(true);
            }
            if (this._info.GoldAmount != 0)
            {
                this._goldIcon.transform.Find("Count").GetComponent<Text>().text = this._info.GoldAmount.ToString();
                this._goldIcon.SetActive(true);
            }
            // A jewel amount reuses the elixir slot and swaps its sprite to a gem, so a product
            // with both amounts shows only the jewel value there.
            if (this._info.JewelAmount != 0)
            {
                this._elixirIcon.transform.Find("Icon").GetComponent<Image>().sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_shop_icon_gem2");
                this._elixirIcon.transform.Find("Count").GetComponent<Text>().text = this._info.JewelAmount.ToString();
                this._elixirIcon.SetActive(true);
            }

            if (this._info.CubeCount != 0)
            {
                this._cubeIcon.transform.Find("Count").GetComponent<Text>().text = this._info.CubeCount.ToString();
                this._cubeIcon.transform.Find("Icon").GetComponent<Image>().sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_Cube_" + this._info.CubeGrade);
                // The tooltip listener reads this._info when tapped, so it shows the product the
                // card currently holds.
                this._cubeIcon.GetComponent<Button>().onClick.AddListener(() => { CubeTooltip.Instance.OnShow(this._info.CubeGrade, this._info.CubeLevel); });
                this._cubeIcon.SetActive(true);
            }

            // A renewed list item gets the "display again" title.
            this._title.text = item.IsRenew ? Localizing.Instance.GetValue("UI.Shop.EventProduct.BuyLimitTime.DisplayAgain") : Localizing.Instance.GetValue("UI.Shop.EventProduct.BuyLimitTime.Display");

            if (this._eventInfo != null)
            {
                this._eventNameField.text = string.Format(this._eventInfo.Name.GetValue(), this._eventInfo.IntValue).Replace(@"\n", Environment.NewLine);
            }
            // Permanently limited products show no time line. period.Days truncates toward zero.
            // For example, 5h 03m 02s left gives Days 0, which shows "05:03:02" and starts the
            // countdown, while 2 days 4h left shows the day format with 2. An end time that passed
            // less than a day ago also gives Days 0, so OnSetTimer at once hides the card and
            // fires OnTimeOver.
            if (this._info.BuyLimitType != BuyLimitType.Permanently)
            {
                this._endTime = item.EndTime;
                TimeSpan period = this._endTime - DateTime.UtcNow;
                if (period.Days == 0)
                {
                    this._limitTimeMessage = Localizing.Instance.GetValue("UI.Shop.EventProduct.BuyLimitTime.Time");
                    this._limitField.text = string.Format(this._limitTimeMessage, period.ToString("hh':'mm':'ss"));
                    // Must be set before OnSetTimer, which computes the remaining time from it.
                    this._nowTime = DateTime.UtcNow;
                    this.OnSetTimer();
                }
                else
                {
                    this._limitField.text = string.Format(Localizing.Instance.GetValue("UI.Shop.EventProduct.BuyLimitTime.Day"), period.Days);
                }
            }

            // OnSetHistory runs after the timer setup because it can stop the countdown.
            if (history != null)
            {
                this.OnSetHistory(history);
            }
            else if (this._info.BuyLimitCount > 0)
            {
                this._limitCountField.text = string.Format(Localizing.Instance.GetValue("UI.Shop.EventProduct.BuyLimitCount"), this._info.BuyLimitCount);
            }

            this._buyButton.onClick.RemoveListener(this.OnClick);
            this._buyButton.onClick.AddListener(this.OnClick);
        }

        private void OnClick()
        {
            // Payment and shortage checks are based only on the first usable payment type.
            PaymentType paymentType = this._info.UsablePayTypes[0];

            if (paymentType == PaymentType.Elixir && LobbyModel.Instance.NumericPlayerInfo.Elixir < this._info.ElixirPrice)
            {
                MessageBox needElixirMessageBox = MessageBox.Instance;
                needElixirMessageBox.AddButton(Localizing.Instance.GetValue("UI.ElixirMatchErrors.NotEnoughJemWindow.Button.Shop"), () => { this.GotoType(ShopTabType.Elixir); }, UIButton.ColorType.Blue);
                needElixirMessageBox.Open(Localizing.Instance.GetValue("UI.ElixirMatchErrors.NotEnoughJemWindow.Title"), Localizing.Instance.GetValue("UI.ElixirMatchErrors.NotEnoughJemWindow.Description"));
                return;
            }
            if (paymentType == PaymentType.Jewel && LobbyModel.Instance.NumericPlayerInfo.Jewel < this._info.JewelPrice)
            {
                MessageBox lackJewelMessageBox = MessageBox.Instance;
                lackJewelMessageBox.AddButton(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Button.Shop"), () => { this.GotoType(ShopTabType.Jewel); }, UIButton.ColorType.Blue);
                lackJewelMessageBox.Open(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Title"), Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Description"));
                return;
            }
            // Cash skips the confirmation box and raises OnBuy directly, with no null check.
            if (paymentType == PaymentType.Cash) {
                this.OnBuy(this._buyId, paymentType);
            } else {
                BuyMessageBox messageBox = BuyMessageBox.OnShow();

                if (this._info.GoldAmount != 0)
                {
                    messageBox.OnAddItem(BuyMessageBox.IconType.Gold, "LobbyAtlas_shop_icon_gold1", this._info.GoldAmount);
                }
                if (this._info.ElixirAmount != 0)
                {
                    messageBox.OnAddItem(BuyMessageBox.IconType.Elixir, "LobbyAtlas_icon_shop_exilr1", this._info.ElixirAmount);
                }
                if (this._info.CubeCount != 0)
                {
                    messageBox.OnAddItem(BuyMessageBox.IconType.Cube, "LobbyAtlas_Cube_" + this._info.CubeGrade, this._info.CubeCount);
                }

                // Stays 0 for types other than Elixir, Gold or Jewel, so the later check passes
                // for them.
                int price = 0;
                switch (paymentType)
                {
                    case PaymentType.Elixir:
                        {
                            price = this._info.ElixirPrice;
                            break;
                        }
                    case PaymentType.Gold:
                        {
                            price = this._info.GoldPrice;
                            break;
                        }
                    case PaymentType.Jewel:
                        {
                            price = this._info.JewelPrice;
                            break;
                        }
                }

                messageBox.AddButton(this._priceField.text, paymentType).onClick .AddListener(
                    () =>
                    {
                        // Compares the price with the balance of the chosen currency: Gold with
                        // Gold, Elixir with Elixir, and anything else with Jewel. For example, a
                        // price of 300 Gold with 250 Gold in hand opens the shortage box, which
                        // links to the Jewel tab.
                        if (price > (paymentType == PaymentType.Gold ? LobbyModel.Instance.NumericPlayerInfo.Gold : paymentType == PaymentType.Elixir ? LobbyModel.Instance.NumericPlayerInfo.Elixir : LobbyModel.Instance.NumericPlayerInfo.Jewel))
                        {
                            MessageBox needJewelMessageBox = MessageBox.Instance;
                            needJewelMessageBox.AddButton(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Button.Shop"), () => { this.GotoShop(needJewelMessageBox); }, UIButton.ColorType.Blue);
                            needJewelMessageBox.Open(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Title"), Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Description"));
                            messageBox.Close();
                        }
                        else
                        {
                            messageBox.Close();
                            if (this.OnBuy != null)
                            {
                                this.OnBuy(this._buyId, paymentType);
                            }
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Closes the given box, then sends an OnMoveMenu event that opens the Shop scene on the
        /// Jewel tab.
        /// </summary>
        private void GotoShop(MessageBox messageBox)
        {
            messageBox.Close();
            EventSystem.Instance.SendMessage(EventAttributeType.OnMoveMenu, new OnMoveMenuParam(BottomMenu.SceneName.Shop, (int)ShopTabType.Jewel));
        }

        /// <summary>
        /// Raises OnBuy if it has a subscriber, then closes the confirmation box.
        /// </summary>
        private void OnPay(BuyMessageBox buyMessageBox, PaymentType type)
        {
            if (this.OnBuy != null)
            {
                this.OnBuy(this._buyId, type);
            }
            buyMessageBox.Close();
        }

        /// <summary>
        /// The remaining count is the limit minus the purchases, and purchases count as 0 after a
        /// counter reset. When the count exactly equals the limit, the countdown stops. FirstBuy
        /// and Discount cards are then hidden and the method returns false; other event types show
        /// as sold out and return true. history and _eventInfo are both dereferenced on those
        /// paths.
        /// </summary>
        public bool OnSetHistory(ShopHistoryItem history)
        {
            if (this._info.BuyLimitCount > 0)
            {
                int buyCount = Helper.IsBuyLimitCounterReset(DateTime.UtcNow, this._info, history) ? 0 : history.numBuyCount;

                this._limitCountField.text = string.Format(Localizing.Instance.GetValue("UI.Shop.EventProduct.BuyLimitCount"), this._info.BuyLimitCount - buyCount);

                if (this._info.BuyLimitCount == buyCount)
                {
                    this._isCountTime = false;
                    switch(this._eventInfo.Type){
                        case ShopEventType.FirstBuy:
                        case ShopEventType.Discount:
                        {
                            this.gameObject.SetActive(false);
                            return false;
                        }
                        default:
                        {
                            this.OnShowSoldOut();
                            break;
                        }
                    }
                }
            }
            else
            {
                this._limitCountField.text = string.Empty;
            }

            return true;
        }

        /// <summary>
        /// Clears the time-limit line for a sold-out card.
        /// </summary>
        private void OnShowSoldOut()
        {
            string strLimit = Localizing.Instance.GetValue("UI.Shop.EventProduct.BuyAll");
            this._limitField.text = string.Empty;
        }

        /// <summary>
        /// A parameterless UnityEvent type for OnTimeOver.
        /// </summary>
        public class OnTimeOverEvent : UnityEngine.Events.UnityEvent
        {
        }

        /// <summary>
        /// Redraws the remaining time from _endTime − _nowTime. Once the end time is no longer
        /// ahead, it stops the countdown, hides the card and fires OnTimeOver a single time,
        /// because _isCountTime is cleared first.
        /// </summary>
        private void OnSetTimer()
        {
            this._isCountTime = true;
            TimeSpan period = this._endTime - this._nowTime;
            if (this._endTime > this._nowTime)
            {
                this._limitField.text = string.Format(this._limitTimeMessage, period.ToString("hh':'mm':'ss"));
            }
            else
            {
                this._isCountTime = false;
                this.gameObject.SetActive(false);
                this.OnTimeOver?.Invoke();
            }
        }

        void Update()
        {
            if (!this._isCountTime)
            {
                return;
            }
            // Comparing only the seconds field redraws whenever the UTC second changes, about once
            // a second rather than every frame.
            if (this._nowTime.Second != DateTime.UtcNow.Second)
            {
                this._nowTime = DateTime.UtcNow;
                this.OnSetTimer();
            }
        }
    }
}
