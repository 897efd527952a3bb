/*
 * Builds and runs the lobby shop's scrolling page. Init reads the shop listing and purchase
 * history from LobbyModel and creates a title and a grid container for gold, then elixir.
 * InitCashShop runs after Init and adds the jewel container and the two event banners.
 * OnResetScrollRt stacks every banner, title and grid top-down and sizes the scroll content to
 * fit. Tab jumps tween the content to a container. Grid clicks go through a balance check and a
 * confirm box to ShopManager, and OnResetHistory updates the affected banner or element after a
 * purchase. ShopElementInfo is the plain data read through each element's Info.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UI2.Lobby.Shop.View;
using UnityEngine;
using UnityEngine.UI;
using Net.WWW.Model;
using Common.Locale;
using Common.Types;
using DG.Tweening;

namespace UI2.Lobby.Shop
{
    public class ShopView : MonoBehaviour
    {
        [SerializeField]
        private Canvas _canvas;
        [SerializeField]
        private GameObject _scrollContent;

        /// <summary>
        /// Template grid. It is cloned once per tab by OnAddElementContainer, and its spacing and
        /// cell size drive the row height in OnResetScrollRt.
        /// </summary>
        [SerializeField]
        private GridLayoutGroup _elementContainer;
        /// <summary>
        /// Element templates, one per tab. They are cloned into the grids, and the originals stay
        /// hidden.
        /// </summary>
        [SerializeField]
        private Element _elixirElement;
        [SerializeField]
        private Element _goldElement;
        [SerializeField]
        private Element _jewelElement;
        /// <summary>
        /// These two banners are single scene objects. OnResetScrollRt reads their activeSelf to
        /// reserve space above the grids.
        /// </summary>
        [SerializeField]
        private EventElement _eventElement;
        [SerializeField]
        private EtcEventElement _etcEventElement;

        [SerializeField]
        private ScrollRect _scroll;

        [SerializeField]
        private GameObject _notice;

        [SerializeField]
        private Text _speechBubbleTextField;

        [SerializeField]
        private GameObject _title;

        [SerializeField]
        private Button _cashNoticeButton;



        private List<ShopListItem> _lists;
        private List<ShopHistoryItem> _histories;
        /// <summary>
        /// Index i here matches index i in _titles, because OnAddElementContainer appends to both
        /// together. OnResetScrollRt relies on this to place each title above its grid.
        /// </summary>
        private List<GridLayoutGroup> _containders;
        private List<GameObject> _titles;
        /// <summary>
        /// Holds every grid element from all tabs. OnResetHistory and OnPlayBuyMotion search it by
        /// Info.Id.
        /// </summary>
        private List<Element> _elements;
        private float _elementHight;

        private ShopManager _shopManager;

        private float _scrollHeight;

        private GameObject _elixirContainer;
        private GameObject _goldContainer;
        private GameObject _jewelContainer;

        private bool _isDrag;


        public void Init()
        {
            // A zero MysticOrbLevel puts a lock overlay over the shop as a child of this object.
            // The rest of the setup still runs.
            if (LobbyModel.Instance.MysticOrbLevel == 0)
            {
                var lockImage = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/shop:ShopLock"), transform, false);
            }

            _scroll.onValueChanged.AddListener(OnScrollOnValueChanged);

            _scrollHeight = _scroll.GetComponent<RectTransform>().sizeDelta.y;

            _shopManager = GetComponent<ShopManager>();

            _elementHight = _elementContainer.spacing.y + _elementContainer.cellSize.y;

            // The templates are hidden so that only the clones show in the scroll.
            _elementContainer.gameObject.SetActive(false);
            _elixirElement.gameObject.SetActive(false);
            _goldElement.gameObject.SetActive(false);
            _jewelElement.gameObject.SetActive(false);

            _containders = new List<GridLayoutGroup>();
            _titles = new List<GameObject>();
            _elements = new List<Element>();

            // Both stay null when ShopInfo is missing. The tab filters below then use empty lists,
            // so the containers are still created but start inactive.
            _histories = LobbyModel.Instance.ShopInfo?.Histories;
            _lists = LobbyModel.Instance.ShopInfo?.List;

            List<ShopListItem> elixirLists = _lists == null ? new List<ShopListItem>() : _lists.FindAll(x => x.TabType == ShopTabType.Elixir);
            List<ShopListItem> goldLists = _lists == null ? new List<ShopListItem>() : _lists.FindAll(x => x.TabType == ShopTabType.Gold);

            // Creation order is layout order. Gold sits above elixir, and the jewel container,
            // added later, sits below both.
            _goldContainer = OnAddElementContainer(ShopTabType.Gold, goldLists);
            _elixirContainer = OnAddElementContainer(ShopTabType.Elixir, elixirLists);

            // The notice is hidden until InitCashShop finds cash shop data.
            _notice.gameObject.SetActive(false);

            string url = "https://www.shop-terms.example/Policy/TermsOfService/" + LocaleManager.Instance.GetCurrentLocale();
            // The button opens an external terms page built from the current locale when it is
            // clicked.
            _cashNoticeButton.onClick.AddListener(() => {
                Application.OpenURL(url);
            });
        }

        public void OnReset()
        {
            // Resets the content to the origin, which is the top of the scroll.
            _scrollContent.transform.localPosition = Vector3.zero;
        }

        public void InitCashShop()
        {
            // The speech bubble is shown even when there is no cash shop data and the method
            // returns early.
            OnShowSpeechBubble(true);

            var cashShop = LobbyModel.Instance.ShopCashInfo;

            if (cashShop == null)
            {
                return;
            }

            // This uses the _lists set by Init, so Init must have run first.
            List<ShopListItem> jewelLists = _lists == null ? new List<ShopListItem>() : _lists.FindAll(x => x.TabType == ShopTabType.Jewel);

            _jewelContainer = OnAddElementContainer(ShopTabType.Jewel, jewelLists);

            _notice.gameObject.SetActive(true);

            var nowTime = DateTime.UtcNow;
            List<ShopListItem> eventList = _lists == null ? new List<ShopListItem>() : _lists.FindAll(x => x.TabType == ShopTabType.Event);
            for (int i = 0; i < eventList.Count; i++)
            {
                var item = eventList[i];
                var productId = eventList[i].ProductId;
                var id = eventList[i].Id;

                // The history is matched by product id, not listing id. A null history is passed
                // on when none exists.
                var hisory = _histories == null ? null : _histories.Find(x => x.numProductId == productId);

                var productInfo = global::Common.StaticInfo.StaticInfoManager.Instance.ShopProductInfos[productId];
                var eventInfo = global::Common.StaticInfo.StaticInfoManager.Instance.ShopEventInfos[id];

                // Offers that CanBuy rejects at the current UTC time are skipped, so a banner
                // stays in its earlier state if no offer of its kind passes.
                if (!Helper.CanBuy(nowTime, global::Common.StaticInfo.StaticInfoManager.Instance.ShopProductInfos[item.ProductId], hisory))
                {
                    continue;
                }

                // There is one banner of each kind, not one per offer. A later matching offer
                // overwrites the banner's data; OnBuy is removed before being added, so one tap
                // buys once.
                if (productInfo.EtcId > 0)
                {
                    _etcEventElement.OnSetData(item, productInfo, eventInfo, hisory);
                    _etcEventElement.OnBuy -= _shopManager.OnShopBuy;
                    _etcEventElement.OnBuy += _shopManager.OnShopBuy;
                    _etcEventElement.GotoType += OnSelectTab;
                }
                else
                {
                    _eventElement.OnSetData(item, productInfo, eventInfo, hisory);
                    _eventElement.OnBuy -= _shopManager.OnShopBuy;
                    _eventElement.OnBuy += _shopManager.OnShopBuy;
                    _eventElement.GotoType += OnSelectTab;

                    // Only the plain event banner reports time-outs.
                    _eventElement.OnTimeOver.AddListener(OnEventProductTimeOver);
                }
            }

            // Relayout after the banners are filled, because banner visibility changes the space
            // reserved above the grids.
            OnResetScrollRt();
        }

        private void OnEventProductTimeOver()
        {
            // Drops every Event listing, not just the expired one. The relayout reads the banners'
            // activeSelf, not _lists, so the banner's space is only freed if the banner is itself
            // inactive.
            _lists.RemoveAll(x => x.TabType == ShopTabType.Event);

            OnResetScrollRt();
        }

        /// <summary>
        /// Called by the banners' GotoType and by the not-enough dialog buttons. Event and any
        /// other tab type fall through and do nothing.
        /// </summary>
        public void OnSelectTab(ShopTabType shopType)
        {
            switch (shopType)
            {
                case ShopTabType.Elixir:
                    GotoElixir(true);
                    break;
                case ShopTabType.Gold:
                    GotoGold(true);
                    break;
                case ShopTabType.Jewel:
                    GotoJewel(true);
                    break;
            }
        }

        private void OnShowSpeechBubble(bool isShow)
        {
            if (isShow)
            {
                // Integer Random.Range excludes its upper bound, so idx is 1 to 5 and picks one of
                // five localized lines.
                int idx = UnityEngine.Random.Range(1, 6);
                _speechBubbleTextField.text = Localizing.Instance.GetValue("UI.Shop.Buble.RandomTalk" + idx);
            }

            // Shows or hides the bubble through the text field's parent object.
            _speechBubbleTextField.gameObject.transform.parent.gameObject.SetActive(isShow);
        }

        private void GotoElixir(bool isSelect)
        {
            if (!isSelect)
            {
                return;
            }

            // Containers are placed at negative y equal to the running layout height, so Abs gives
            // that height. For example, a container at -415 moves the content to y 365, which
            // leaves it 50 units below the top. The x position is kept.
            Vector3 newPos = new Vector3(_scrollContent.transform.localPosition.x, Mathf.Abs(_elixirContainer.transform.localPosition.y) - 50f);

            var seq = DOTween.Sequence();
            seq.Append(_scrollContent.transform.DOLocalMove(newPos, 0.3f).SetEase(Ease.OutCubic));
        }

        private void GotoGold(bool isSelect)
        {
            if (!isSelect)
            {
                return;
            }


            Vector3 newPos = new Vector3(_scrollContent.transform.localPosition.x, Mathf.Abs(_goldContainer.transform.localPosition.y) - 50f);

            var seq = DOTween.Sequence();
            seq.Append(_scrollContent.transform.DOLocalMove(newPos, 0.3f).SetEase(Ease.OutCubic));
        }

        private void GotoJewel(bool isSelect)
        {
            // The jewel container exists only after InitCashShop has found cash shop data, hence
            // the null guard. The elixir and gold targets are always created by Init.
            if (!isSelect || _jewelContainer == null)
            {
                return;
            }

            Vector3 newPos = new Vector3(_scrollContent.transform.localPosition.x, Mathf.Abs(_jewelContainer.transform.localPosition.y) - 50f);

            var seq = DOTween.Sequence();
            seq.Append(_scrollContent.transform.DOLocalMove(newPos, 0.3f).SetEase(Ease.OutCubic));
        }

        private void OnScrollOnValueChanged(Vector2 pos)
        {
            float posY = _scrollContent.transform.localPosition.y;
            int idx = 0;
            for (int i = 0; i < _containders.Count; i++)
            {
                if (i == 0)
                {
                    if (Mathf.Abs(_containders[i].transform.localPosition.y) >= posY)
                    {
                        idx = i;
                        break;
                    }
                }
                else if (i == _containders.Count - 1)
                {
                    if (Mathf.Abs(_containders[i].transform.localPosition.y) <= posY)
                    {
                        idx = i;
                        break;
                    }
                }
                else
                {
                    if (Mathf.Abs(_containders[i].transform.localPosition.y) >= posY)
                    {
                        if (posY < Mathf.Abs(_containders[i + 1].transform.localPosition.y))
                        {
                            idx = i;
                            break;
                        }
                    }

                    idx = i + 1;
                }
            }
        }

        /// <summary>
        /// Creates one tab section: a title clone and a grid clone under the scroll content, filled
        /// with one element per listing. Both start at y 0, and the closing OnResetScrollRt gives
        /// them their real positions. Both are hidden when the list is empty. Each call appends to
        /// _titles and _containders together and returns the grid's GameObject, which is used as a
        /// scroll target.
        /// </summary>
        private GameObject OnAddElementContainer(ShopTabType type, List<ShopListItem> list)
        {
            var titleObject = GameObject.Instantiate(_title, _scrollContent.transform, false);
            titleObject.transform.localPosition = new Vector3(titleObject.transform.localPosition.x, 0, titleObject.transform.localPosition.z);

            string key = string.Empty;
            switch (type)
            {
                case ShopTabType.Elixir:
                    key = "LobbyAtlas_icon_elixir";
                    break;
                case ShopTabType.Gold:
                    key = "LobbyAtlas_icon_gold";
                    break;
                case ShopTabType.Jewel:
                // Event shares the gem icon here, but the element switch below has no Event case.
                case ShopTabType.Event:
                    key = "LobbyAtlas_icon_gem";
                    break;
            }

            var icon = titleObject.transform.Find("Icon").GetComponent<Image>();
            icon.sprite = LoadAllSprite.Instance.GetLobbyUIAtlas(key);
            icon.SetNativeSize();
            titleObject.transform.Find("Text").GetComponent<Text>().text = Localizing.Instance.GetValue("UI.Shop.Tab." + type.ToString() + ".Name");

            // An empty tab keeps its title and grid in the lists, but both are inactive.
            titleObject.SetActive(list.Count > 0);
            _titles.Add(titleObject);

            var containerObject = GameObject.Instantiate(_elementContainer.gameObject, _scrollContent.transform, false);
            containerObject.transform.localPosition = new Vector3(containerObject.transform.localPosition.x, 0, containerObject.transform.localPosition.z);

            containerObject.gameObject.SetActive(list.Count > 0);

            Element clone = null;
            switch (type)
            {
                case ShopTabType.Elixir:
                    clone = _elixirElement;
                    break;
                case ShopTabType.Gold:
                    clone = _goldElement;
                    break;
                case ShopTabType.Jewel:
                    clone = _jewelElement;
                    break;
                // Only Elixir, Gold and Jewel have a template. Any other type throws after the
                // title has already been created and added to _titles.
                default:
                    throw new Exception(string.Format("unexpected type. {0}", type));
            }

            for (int i = 0; i < list.Count; i++)
            {
                var go = GameObject.Instantiate(clone.gameObject, containerObject.transform, false);

                int id = list[i].Id;
                var element = go.GetComponent<Element>();

                // The element receives the listing Id, and later clicks report this Id back to
                // OnClickElement.
                element.OnSetData(id, type);
                element.OnBuy += OnClickElement;

                go.SetActive(true);

                _elements.Add(element);
            }

            GridLayoutGroup container = containerObject.GetComponent<GridLayoutGroup>();

            _containders.Add(container);

            OnResetScrollRt();

            return containerObject;
        }

        private int GetActiveEventElements()
        {
            int count = 0;
            List<ShopListItem> eventList = _lists.FindAll(x => x.TabType == ShopTabType.Event);
            if (eventList.Count > 0)
            {
                var nowTime = DateTime.UtcNow;
                for (int i = 0; i < eventList.Count; i++)
                {
                    var listItem = eventList[i];

                    var hisory = _histories == null ? null : _histories.Find(x => x.numProductId == listItem.ProductId);

                    if (hisory != null && !Helper.CanBuy(nowTime, global::Common.StaticInfo.StaticInfoManager.Instance.ShopProductInfos[listItem.ProductId], hisory))
                    {
                        continue;
                    }

                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Recomputes the vertical layout from the top down. Space is reserved first for the active
        /// banners. Then, for each container in creation order, it places the title, then the grid,
        /// and adds the grid's row height with three cells per row. The content height is the total
        /// plus a fixed margin, and the notice is placed relative to the bottom.
        /// </summary>
        private void OnResetScrollRt()
        {
            float height = 0;
            if (_eventElement.gameObject.activeSelf)
            {
                height += 375;
            }

            if (_etcEventElement.gameObject.activeSelf)
            {
                if (_eventElement.gameObject.activeSelf)
                {
                    // With both banners shown, the etc banner goes below the event banner's
                    // reserved height. Otherwise it takes a spot just above the event banner's own
                    // position.
                    _etcEventElement.transform.localPosition = new Vector3(_etcEventElement.transform.localPosition.x, -height - 45, _etcEventElement.transform.localPosition.z);
                }
                else
                {
                    _etcEventElement.transform.localPosition = new Vector3(_etcEventElement.transform.localPosition.x, _eventElement.transform.localPosition.y + 5, _etcEventElement.transform.localPosition.z);
                }
                height += 325;
            }

            // For example, with only the event banner active and two grids of 7 and 0 items, and
            // cell plus spacing of 200: the first title sits at -405 and its grid at -415. The
            // grid adds 3 rows × 200, giving 1015, then 1030 after the gap. The second title sits
            // at -1060 and its grid at -1070, and the total reaches 1085. The content height is
            // then 1335, and the notice sits at -1185.
            for (int i = 0; i < _containders.Count; i++)
            {
                // Title
                height += 30;
                _titles[i].transform.localPosition = new Vector3(_titles[i].transform.localPosition.x, -height, _titles[i].transform.localPosition.z);

                // The fixed title and gap heights are added for every container, active or not.
                height += 10;

                //Elements
                var container = _containders[i];
                // Container position
                container.gameObject.transform.localPosition = new Vector3(container.gameObject.transform.localPosition.x, -height, container.gameObject.transform.localPosition.z);
                // Container height
                int count = container.GetComponentsInChildren<LayoutElement>().Length;
                // Counts LayoutElement components under the grid and rounds up to whole rows. For
                // example, 7 items make 3 rows, and 6 items make 2.
                height += Mathf.CeilToInt(count / 3f) * (container.cellSize.y + container.spacing.y);

                height += 15;
            }

            var rt = _scrollContent.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, height + 250);


            _notice.gameObject.transform.localPosition = new Vector3(_notice.gameObject.transform.localPosition.x, -(rt.sizeDelta.y - 150), 0);
        }

        /// <summary>
        /// Called with the history record of a finished purchase. It shows a success message, then
        /// updates whichever display matches the history's product id. A banner match returns at
        /// once, so grid elements are only checked when neither active banner matches.
        /// </summary>
        public void OnResetHistory(ShopHistoryItem history)
        {
            var go = GameObject.Instantiate(BundleManager.Load<GameObject>("ui2/common:SystemMessage"));
            go.GetComponent<SystemMessage>().OnShow(Localizing.Instance.GetValue("UI.Shop.Message.Buy.Sucess"));

            go.transform.localPosition = Vector3.zero;

            if (_eventElement.gameObject.activeSelf && _eventElement.Info.Id == history.numProductId)
            {
                // A false result means the banner no longer offers the product. Its listings are
                // then dropped from _lists and the layout is redone.
                var isActive = _eventElement.OnSetHistory(history);
                if (!isActive)
                {
                    _lists.RemoveAll(x => x.ProductId == history.numProductId);

                    OnResetScrollRt();
                }
                return;
            }

            if (_etcEventElement.gameObject.activeSelf && _etcEventElement.Info.Id == history.numProductId)
            {
                var isActive = _etcEventElement.OnSetHistory(history);
                if (!isActive)
                {
                    _lists.RemoveAll(x => x.ProductId == history.numProductId);

                    OnResetScrollRt();
                }
                return;
            }

            // Only the first grid element with the id is updated.
            var element = _elements.Find(x => x.Info.Id == history.numProductId);
            if (element != null)
            {
                element.OnSetHistory(history);
            }
        }

        public void OnPlayBuyMotion(int productId)
        {
            if (!_elements.Exists(x => x.Info.Id == productId))
            {
                return;
            }

            // Each non-zero amount plays its own sound and reward motion from the element icon's
            // world position. A product that grants both gold and jewels therefore plays both.
            var element = _elements.Find(x => x.Info.Id == productId);

            Vector3 startPos = element.Icon.gameObject.transform.position;
            if (element.Info.GoldAmount != 0)
            {
                Effect.EffectManager.Instance.PlayUISound(global::Common.StaticInfo.StaticInfoManager.Instance.SoundInfo.BuyGoldSfxPath);
                GetRewardMotion.Instance.Show(startPos, GetRewardMotion.Type.Gold, 0.5f, 10, false);
            }
            if (element.Info.JewelAmount != 0)
            {
                Effect.EffectManager.Instance.PlayUISound(global::Common.StaticInfo.StaticInfoManager.Instance.SoundInfo.BuyJemSfxPath);
                GetRewardMotion.Instance.Show(startPos, GetRewardMotion.Type.Jewel, 0.5f, 10, false);
            }
            if (element.Info.ElixirAmount != 0)
            {
                Effect.EffectManager.Instance.PlayUISound(global::Common.StaticInfo.StaticInfoManager.Instance.SoundInfo.BuyElixirSfxPath);
                GetRewardMotion.Instance.Show(startPos, GetRewardMotion.Type.Elixir, 0.5f, 10, false);
            }
        }

        /// <summary>
        /// Receives the listing Id from a grid element and looks up its static product. Only the
        /// first entry of UsablePayTypes is used. Cash goes straight to ShopManager.OnShopCashBuy.
        /// Elixir and jewel prices are first checked against the player's balance. Any other pay
        /// type throws.
        /// </summary>
        private void OnClickElement(int id)
        {
            var listItem = _lists.Find(x => x.Id == id);

            var product = global::Common.StaticInfo.StaticInfoManager.Instance.ShopProductInfos[listItem.ProductId];

            var useType = product.UsablePayTypes[0];

            bool enough = false;
            switch (useType)
            {
                case global::Common.Types.PaymentType.Elixir:
                    // OnCheckNotEnough returns true when the balance is short, so "enough" holds
                    // the not-enough result here.
                    enough = OnCheckNotEnough(useType, product.ElixirPrice);
                    break;
                case global::Common.Types.PaymentType.Jewel:
                    enough = OnCheckNotEnough(useType, product.JewelPrice);
                    break;
                case global::Common.Types.PaymentType.Cash:
                    _shopManager.OnShopCashBuy(id);
                    return;
                default:
                    throw new Exception(string.Format("Unexpected paymentType : {0}", useType));
            }

            //Not Enough
            if (enough)
            {
                return;
            }


            var messageBox = BuyMessageBox.OnShow();
            messageBox.OnSetMessage(Localizing.Instance.GetValue("UI.BuyProductWindow.Title"), string.Empty);

            // The confirm box lists each non-zero reward amount and any cubes.
            if (product.ElixirAmount != 0)
            {
                messageBox.OnAddItem(BuyMessageBox.IconType.Elixir, product.Image, product.ElixirAmount);
            }

            if (product.GoldAmount != 0)
            {
                messageBox.OnAddItem(BuyMessageBox.IconType.Gold, product.Image, product.GoldAmount);
            }

            if (product.CubeCount != 0)
            {
                messageBox.OnAddCubeItem(product.CubeGrade, product.CubeCount);
            }

            Button payTypeButton = null;
            if (useType == global::Common.Types.PaymentType.Elixir)
            {
                payTypeButton = messageBox.AddButton(product.ElixirPrice.ToString(), global::Common.Types.PaymentType.Elixir);
            }
            if (useType == global::Common.Types.PaymentType.Gold)
            {
                payTypeButton = messageBox.AddButton(product.GoldPrice.ToString(), global::Common.Types.PaymentType.Gold);
            }
            if (useType == global::Common.Types.PaymentType.Jewel)
            {
                payTypeButton = messageBox.AddButton(product.JewelPrice.ToString(), global::Common.Types.PaymentType.Jewel);
            }

            if (payTypeButton != null)
            {
                // The buy request goes out only when this button is pressed. It passes the listing
                // Id and the chosen pay type.
                payTypeButton.onClick.AddListener(() => {
                    messageBox.Close();

                    _shopManager.OnShopBuy(id, useType);
                });
            }
        }

        /// <summary>
        /// Returns true and opens the shared MessageBox when the player has less than the price in
        /// elixir or jewels. The dialog's blue button jumps to that currency's tab. A balance equal
        /// to the price counts as enough, so with 100 jewels a price of 120 returns true and a
        /// price of 100 returns false. Other pay types always return false.
        /// </summary>
        private bool OnCheckNotEnough(global::Common.Types.PaymentType paymentType, int price)
        {
            if (paymentType == global::Common.Types.PaymentType.Elixir && LobbyModel.Instance.NumericPlayerInfo.Elixir < price)
            {
                var messageBox = UI2.Common.MessageBox.Instance;
                var multiButton = messageBox.AddButton(Localizing.Instance.GetValue("UI.ElixirMatchErrors.NotEnoughJemWindow.Button.Shop"), null, UIButton.ColorType.Blue);
                multiButton.onClick.AddListener(() => {
                    OnSelectTab(ShopTabType.Elixir);
                });
                messageBox.Open(Localizing.Instance.GetValue("UI.ElixirMatchErrors.NotEnoughJemWindow.Title"), Localizing.Instance.GetValue("UI.ElixirMatchErrors.NotEnoughJemWindow.Description"));

                return true;
            }
            else if (paymentType == global::Common.Types.PaymentType.Jewel && LobbyModel.Instance.NumericPlayerInfo.Jewel < price)
            {
                var messageBox = UI2.Common.MessageBox.Instance;
                var multiButton = messageBox.AddButton(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Button.Shop"), null, UIButton.ColorType.Blue);
                multiButton.onClick.AddListener(() => {
                    OnSelectTab(ShopTabType.Jewel);
                });
                messageBox.Open(Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Title"), Localizing.Instance.GetValue("UI.LobbyErrors.NotEnoughJemWindow.Description"));

                return true;
            }

            return false;
        }
    }
}

namespace UI2.Lobby.Shop.View
{
    /// <summary>
    /// Plain data carried by shop elements and banners. ShopView compares Id with purchase history
    /// product ids, and the three amount fields decide which reward motions OnPlayBuyMotion plays.
    /// </summary>
    public class ShopElementInfo
    {
        public int BuyId;
        public int Id;

        public int ElixirAmount;
        public int GoldAmount;
        public int JewelAmount;

        public int ElixirPrice;
        public int JewelPrice;
        public int GoldPrice;

        public int Price;
        public string cashPriceStr;
        public string SpriteName;
        /// <summary>
        /// OnClickElement reads the first entry of a product's UsablePayTypes to pick its payment
        /// path.
        /// </summary>
        public List<global::Common.Types.PaymentType> UsablePayTypes;

        public int BuyLimitCount;
        public global::Common.Types.BuyLimitType BuyLimitType;
    }
}
