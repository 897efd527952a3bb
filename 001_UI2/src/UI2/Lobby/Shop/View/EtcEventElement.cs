/*
 * Shows one special shop product, currently only the VIP kind, in an event list. OnSetData stores
 * the buy id, product and event, then fills the name, price, description, titles and VIP reward
 * details, and applies purchase history through OnSetHistory, which may hide the card. OnClick
 * checks the elixir or jewel balance and sends Cash purchases straight to OnBuy. For other payment
 * types it opens a BuyMessageBox whose price button raises OnBuy after a second balance check.
 * When the player lacks funds, GotoType and GotoShop move them to another shop tab.
 */
namespace UI2.Lobby.Shop.View
{
    using System;

    using Common;
    using global::Common.StaticData.Shop;
    using global::Common.StaticInfo;
    using global::Common.Types;

    using Events;

    using global::UI2.Lobby.Common;

    using Net.WWW.Model;

    using UnityEngine;
    using UnityEngine.UI;

    using UI2.Common;

    using global::Common.Locale;

    public class EtcEventElement : MonoBehaviour
    {
        [SerializeField] private Text _productName = null;

        [SerializeField] private Text _eventNameField = null;

        [SerializeField] private Text _descField = null;

        [SerializeField] private Text _limitCountField = null;

        [SerializeField] private Text _priceField = null;

        [SerializeField] private Text _etcTitle = null;

        [SerializeField] private Image _productIcon = null;

        [SerializeField] private Text _productText = null;

        [SerializeField] private Image _etcMainIcon = null;

        [SerializeField] private Text _etcMainText = null;

        [SerializeField] private Text _etcItemTitle = null;

        [SerializeField] private Text _etcItem1Text = null;

        [SerializeField] private Image _etcItem1Icon = null;

        [SerializeField] private Text _etcItem2Text = null;

        [SerializeField] private Image _etcItem2Icon = null;

        [SerializeField] private Button _buyButton = null;

        /// <summary>
        /// Not read or written by the shown code; history arrives as a parameter instead.
        /// </summary>
        private ShopHistoryItem _history;

        private ProductInfo _product;
        private EventInfo _event;

        private int _buyId;

        /// <summary>
        /// Receives the buy id and the payment type used.
        /// </summary>
        public System.Action<int, PaymentType> OnBuy;

        /// <summary>
        /// Invoked without a null check from the shortage buttons, so it must be assigned before
        /// the player can run short.
        /// </summary>
        public System.Action<ShopTabType> GotoType;

        public ProductInfo Info
        {
            get { return this._product; }
        }

        /// <summary>
        /// A VIP name is a format string filled with the level from IntValues[0]. The method reads
        /// this._product, not its product parameter, so _product must already be set, as OnSetData
        /// does before calling it.
        /// </summary>
        private string GetProductName(ProductInfo product, EtcProductInfo etcProduct)
        {
            switch (etcProduct.Type)
            {
                case ShopEtcType.Vip:
                {
                    return string.Format(this._product.Name.GetValue(), etcProduct.IntValues[0]);
                }
            }
            return this._product.Name.GetValue();
        }

        /// <summary>
        /// The click listener is removed from _buyButton before it is added, so calling this again
        /// on the same instance still makes one tap fire OnClick once.
        /// </summary>
        public void OnSetData(ShopListItem item, ProductInfo product, EventInfo @event, ShopHistoryItem history)
        {
            this.gameObject.SetActive(true);
            this._buyId = item.Id;
            this._product = product;
            this._event = @event;
            // The check runs after the card is activated and the fields are stored, so a throw
            // leaves them set.
            if (product.EtcId <= 0)
            {
                throw new ArgumentException("EtcElement must used for only EtcProduct.");
            }
            EtcProductInfo etcProduct = StaticInfoManager.Instance.EtcProductInfos[product.EtcId];

            this._productName.text = GetProductName(product, etcProduct);

            // Only the first usable payment type decides the price label. Jewel prices are
            // recoloured and Cash prices are set to white; Gold and Elixir keep the current
            // colour.
            switch (this._product.UsablePayTypes[0])
            {
                case PaymentType.Gold:
                {
                    this._priceField.text = this._product.GoldPrice.ToString();
                    break;
                }
                case PaymentType.Elixir:
                {
                    this._priceField.text = this._product.ElixirPrice.ToString();
                    break;
                }
                case PaymentType.Jewel:
                {
                    this._priceField.text = this._product.JewelPrice.ToString();
                    this._priceField.color = UIStaticInfo.Instance.JEWEL_LIGHT_COLOR;
                    break;
                }
                case PaymentType.Cash:
                {
                    // Used when no cash price is known. Because of the ?. and the == true, a null
                    // price dictionary counts as missing rather than throwing.
                    string priceText = "$9999.99";
                    if (LobbyModel.Instance.ShopCashInfo?.ContainsKey(this._buyId) == true)
                    {
                        priceText = LobbyModel.Instance.ShopCashInfo[this._buyId];
                    }
                    this._priceField.text = priceText;
                    this._priceField.color = Color.white;
                    break;
                }
            }

            // Descriptions hold a literal backslash followed by n, which is turned into a real
            // line break.
            this._descField.text = this._product.Description.GetValue().Replace(@"\n", Environment.NewLine);
            this._etcTitle.text = Localizing.Instance.GetValue(item.Description);

            // With no event, the event name field keeps whatever text it already had.
            if (this._event != null)
            {
                this._eventNameField.text = string.Format(this._event.Name.GetValue(), this._event.IntValue).Replace(@"\n", Environment.NewLine);
            }

            SetProductData(product, etcProduct);

            // The return value of OnSetHistory is ignored here, but that call may deactivate the
            // card. With no history and no limit, the count field is left unchanged.
            if (history != null)
            {
                this.OnSetHistory(history);
            }
            else if (this._product.BuyLimitCount > 0)
            {
                this._limitCountField.text = string.Format(Localizing.Instance.GetValue("UI.Shop.EventProduct.BuyLimitCount"), this._product.BuyLimitCount);
            }

            this._buyButton.onClick.RemoveListener(this.OnClick);
            this._buyButton.onClick.AddListener(this.OnClick);
        }

        /// <summary>
        /// Any type other than Vip throws before the switch, so the switch only ever sees Vip. The
        /// product text shows the elixir amount, and the item title is the description formatted
        /// with the level. The two gift values come from StaticInfoManager's VIP info, which is
        /// fetched here without any level argument.
        /// </summary>
        private void SetProductData(ProductInfo product, EtcProductInfo etcProduct)
        {
            if (etcProduct.Type != ShopEtcType.Vip)
            {
                throw new NotImplementedException(string.Empty);
            }

            switch (etcProduct.Type)
            {
                case ShopEtcType.Vip:
                {
                    this._productText.text = product.ElixirAmount.ToString();
                    int level = etcProduct.IntValues[0];
                    this._etcMainText.text = level.ToString();
                    this._etcItemTitle.text = string.Format(etcProduct.Description.GetValue(), level);
                    this._etcItem1Text.text = StaticInfoManager.Instance.GetVipInfo().Vip.GiftGold.ToString();
                    this._etcItem2Text.text = StaticInfoManager.Instance.GetVipInfo().Vip.GiftElixir.ToString();
                    break;
                }
            }
        }

        private void OnClick()
        {
            // Balance checks use the first usable payment type. A shortage opens a MessageBox
            // whose button calls GotoType with the matching tab.
            PaymentType paymentType = this._product.UsablePayTypes[0];

            if (paymentType == PaymentType.Elixir && LobbyModel.Instance.NumericPlayerInfo.Elixir < this._product.ElixirPrice)
            {
                MessageBox needElixirMessageBox = MessageBox.Instance;
                needElixirMessageBox.AddButton(Localizing.Instance.GetValue("UI.ElixirMatchErrors.NotEnoughJemWindow.Button.Shop"), () => { this.GotoType(ShopTabType.Elixir); }, UIButton.ColorType.Blue);
                needElixirMessageBox.Open(Localizing.Instance.GetValue("UI.ElixirMatchErrors.NotEnoughJemWindow.Title"), Localizing.Instance.GetValue("UI.ElixirMatchErrors.NotEnoughJemWindow.Description"));
                return;
            }
            if (paymentType == PaymentType.Jewel && LobbyModel.Instance.NumericPlayerInfo.Jewel < this._product.JewelPrice)
            {
                MessageBox lackJewelMessageBox = MessageBox.Instance;
                lackJewelMessageBox.AddButton(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Button.Shop"), () => { this.GotoType(ShopTabType.Jewel); }, UIButton.ColorType.Blue);
                lackJewelMessageBox.Open(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Title"), Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Description"));
                return;
            }
            // Cash skips the confirmation box and goes straight to OnBuy, with no null check.
            if (paymentType == PaymentType.Cash) {
                this.OnBuy(this._buyId, paymentType);
            } else {
                // The confirmation lists only the rewards whose amounts are not zero.
                BuyMessageBox messageBox = BuyMessageBox.OnShow();

                if (this._product.GoldAmount != 0)
                {
                    messageBox.OnAddItem(BuyMessageBox.IconType.Gold, "LobbyAtlas_shop_icon_gold1", this._product.GoldAmount);
                }
                if (this._product.ElixirAmount != 0)
                {
                    messageBox.OnAddItem(BuyMessageBox.IconType.Elixir, "LobbyAtlas_icon_shop_exilr1", this._product.ElixirAmount);
                }
                if (this._product.CubeCount != 0)
                {
                    messageBox.OnAddItem(BuyMessageBox.IconType.Cube, "LobbyAtlas_Cube_" + this._product.CubeGrade, this._product.CubeCount);
                }

                // Stays 0 for payment types other than Elixir, Gold or Jewel.
                int price = 0;
                switch (paymentType)
                {
                    case PaymentType.Elixir:
                    {
                        price = this._product.ElixirPrice;
                        break;
                    }
                    case PaymentType.Gold:
                    {
                        price = this._product.GoldPrice;
                        break;
                    }
                    case PaymentType.Jewel:
                    {
                        price = this._product.JewelPrice;
                        break;
                    }
                }

                // The button reuses the label text set in OnSetData. When price is above the
                // player's Jewel count, a shortage box linking to the Jewel tab opens and the
                // confirmation closes. Otherwise the confirmation closes and OnBuy is raised if it
                // has a subscriber.
                messageBox.AddButton(this._priceField.text, paymentType).onClick .AddListener(
                    () =>
                    {
                        if (price > LobbyModel.Instance.NumericPlayerInfo.Jewel)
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
        /// Returns false and hides the card when Helper.CanBuy refuses the purchase. Otherwise it
        /// shows the remaining count. For example, a limit of 3 with numBuyCount 1 and no counter
        /// reset shows 2. history is dereferenced when there is a limit and no reset applies.
        /// </summary>
        public bool OnSetHistory(ShopHistoryItem history)
        {
            if (this._product.BuyLimitCount > 0)
            {
                if (!Helper.CanBuy(DateTime.UtcNow, this._product, history))
                {
                    this._limitCountField.text = Localizing.Instance.GetValue("UI.Shop.EventProduct.BuyAll");
                    this.gameObject.SetActive(false);
                    return false;
                }

                int buyCount = Helper.IsBuyLimitCounterReset(DateTime.UtcNow, this._product, history) ? 0 : history.numBuyCount;

                this._limitCountField.text = string.Format(Localizing.Instance.GetValue("UI.Shop.EventProduct.BuyLimitCount"), this._product.BuyLimitCount - buyCount);
            }
            else
            {
                // Products without a buy limit show no count line.
                this._limitCountField.text = string.Empty;
            }

            return true;
        }
    }
}
