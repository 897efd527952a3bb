/*
 * Fills one product card in a currency shop tab and reports taps on its buy button. OnSetData
 * finds the list item by buy id, copies that item's static product data into a ShopElementInfo,
 * and sets the count, price label and icon, and the product sprite. It can also show an event
 * badge. OnShowEventMark stores the event in _eventInfo, and OnSetHistory reads that field to hide
 * a FirstBuy badge once a purchase history exists, so the mark has to be shown before the history
 * is applied. OnSetData calls them in that order.
 */
namespace UI2.Lobby.Shop.View
{

    using System;
    using System.Collections.Generic;
    using global::Common.StaticData.Shop;
    using global::Common.StaticInfo;
    using global::Common.Types;
    using global::Common.Locale;
    using Events;
    using global::UI2.Lobby.Common;
    using Net.WWW.Model;
    using UnityEngine;
    using UnityEngine.UI;
    using UI2.Common;
    using Common;

    public class Element : MonoBehaviour
    {
        [SerializeField] private Image _icon;
        [SerializeField] private Text _productCount;
        [SerializeField] private Text _price1;
        [SerializeField] private Image _priceIcon;
        [SerializeField] private EventMark _eventMark;
        [SerializeField] private UIButton _buyButton;

        /// <summary>
        /// OnClick invokes this without a null check, so a listener must be attached before the
        /// button can be pressed.
        /// </summary>
        public System.Action<int> OnBuy;

        /// <summary>
        /// Built fresh by each OnSetData call; OnClick reads BuyId from it.
        /// </summary>
        private ShopElementInfo _info;
        private EventInfo _eventInfo;

        public ShopElementInfo Info
        {
            get { return _info; }
        }

        public Image Icon
        {
            get { return _icon; }
        }

        /// <summary>
        /// Registered once for the component's lifetime, so calling OnSetData again does not add
        /// more click handlers.
        /// </summary>
        void Awake()
        {
            _buyButton.OnButtonUp.AddListener(OnClick);
        }

        public void OnSetData(int buyId, ShopTabType type)
        {
            // Find returns null when no list entry has this buy id, and the next line dereferences
            // the result, so buyId must exist in ShopInfo.List.
            ShopListItem listItem = LobbyModel.Instance.ShopInfo.List.Find(x => x.Id == buyId);

            ProductInfo productInfo = StaticInfoManager.Instance.ShopProductInfos[listItem.ProductId];

            List<ShopHistoryItem> histories = LobbyModel.Instance.ShopInfo.Histories;
            // A null history list gives a null history, which OnSetHistory treats as no past
            // purchase.
            ShopHistoryItem history = histories?.Find(x => x.numProductId == listItem.ProductId);

            this._info = new ShopElementInfo();
            this._info.Id = listItem.ProductId;
            this._info.BuyId = buyId;
            this._info.ElixirAmount = productInfo.ElixirAmount;
            this._info.GoldAmount = productInfo.GoldAmount;
            this._info.JewelAmount = productInfo.JewelAmount;
            this._info.ElixirPrice = productInfo.ElixirPrice;
            this._info.JewelPrice = productInfo.JewelPrice;
            this._info.GoldPrice = productInfo.GoldPrice;
            this._info.UsablePayTypes = productInfo.UsablePayTypes;
            this._info.BuyLimitCount = productInfo.BuyLimitCount;
            this._info.BuyLimitType = productInfo.BuyLimitType;
            this._info.SpriteName = productInfo.Image;

            int count = 0;

            // The tab decides which amount is shown as the count and which price is shown.
            if (type == ShopTabType.Elixir)
            {
                count = this._info.ElixirAmount;
                _price1.text = this._info.JewelPrice.ToString();
            }
            else if (type == ShopTabType.Gold)
            {
                count = this._info.GoldAmount;

                // The Gold tab prefers the jewel price. The elixir price is used only when the
                // jewel price is 0, and then the label is recoloured and the icon is swapped. For
                // example, JewelPrice 0 and ElixirPrice 500 show "500" in the elixir colour. When
                // both prices are 0, the method throws.
                if (this._info.JewelPrice != 0)
                {
                    _price1.text = this._info.JewelPrice.ToString();
                }
                else if (this._info.ElixirPrice != 0)
                {
                    _price1.color = UIStaticInfo.Instance.ELIXIR_COLOR;
                    _priceIcon.sprite = LoadAllSprite.Instance.GetLobbyUIAtlas("LobbyAtlas_icon_elixir");
                    _priceIcon.SetNativeSize();
                    _price1.text = this._info.ElixirPrice.ToString();
                }
                else
                {
                    throw new Exception(string.Format("can't handle product {0}", listItem.ProductId));
                }
            }
            else if (type == ShopTabType.Jewel)
            {
                count = this._info.JewelAmount;
                // A Jewel-tab price is a ready-made string keyed by buy id, not by product id.
                _price1.text = LobbyModel.Instance.ShopCashInfo[buyId];
            }
            else
            {
                throw new Exception(string.Format("can't handle product {0}", listItem.ProductId));
            }
            
            _productCount.text = count.ToString();
            _icon.sprite = LoadAllSprite.Instance.GetLobbyUIAtlas(this._info.SpriteName);
            _icon.SetNativeSize();

            // Only the first event slot is checked; a value of 0 means the item has no event.
            if (listItem.Events[0] != 0)
            {
                OnShowEventMark(listItem.Events[0], count);
            }

            OnSetHistory(history);
        }

        public void OnShowEventMark(int eventId, int amount)
        {
            // The null check covers a null entry in the event table.
            _eventInfo = StaticInfoManager.Instance.ShopEventInfos[eventId];
            if (_eventInfo != null)
            {
                switch (_eventInfo.Type)
                {
                    case ShopEventType.Discount:
                    {
                        // For example, an IntValue of 20 gives the subtitle "20%", and the same
                        // value is placed into the localized name's format string.
                        _eventMark.SubTitleField.text = _eventInfo.IntValue + "%";
                        _eventMark.TitleField.text = string.Format(_eventInfo.Name.GetValue(), _eventInfo.IntValue);
                        _eventMark.gameObject.SetActive(true);
                        break;
                    }
                    case ShopEventType.FirstBuy:
                    {
                        // The subtitle shows the bonus amount as amount × (IntValue − 1). For
                        // example, 100 units with an IntValue of 2 show "+100".
                        _eventMark.SubTitleField.text = "+" + (amount * (_eventInfo.IntValue - 1));
                        _eventMark.TitleField.text = string.Format(_eventInfo.Name.GetValue(), _eventInfo.IntValue);
                        _eventMark.gameObject.SetActive(true);
                        break;
                    }
                }
            }
        }
        public void OnSetHistory(ShopHistoryItem history)
        {
            if (history == null)
            {
                return;
            }
            // Any existing history hides a FirstBuy badge; a Discount badge stays visible.
            if (_eventInfo != null)
            {
                ShopEventType type = _eventInfo.Type;
                switch (type)
                {
                    case ShopEventType.FirstBuy:
                        {
                            _eventMark.gameObject.SetActive(false);

                            break;
                        }
                }
            }
        }
        private void OnClick()
        {
            this.OnBuy(_info.BuyId);
        }
    }
}
