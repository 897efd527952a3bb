/*
 * Connects shop network requests with the shop view and the shop data in LobbyModel. Init finds
 * the view and lobby handler, registers for events and requests the shop list. Event handlers then
 * store results in LobbyModel and refresh the view. OnShopCashInfo reads ShopInfo.List, so the
 * shop info result must arrive before cash prices.
 */
using System.Collections.Generic;
using Common.Types;
using Events;
using Net.WWW.Model;
using UI2.Common;
using UnityEngine;
using Utility;

namespace UI2.Lobby.Shop
{
    public class ShopManager : MonoBehaviour
    {
        private ShopView _view;
        private LobbyHandler _lobbyHandler;
        
        public void Init()
        {
            // Every buy call uses _lobbyHandler, so Init has to run before any purchase.
            _view = GetComponent<ShopView>();
            _lobbyHandler = FindObjectOfType<LobbyHandler>();
            EventSystem.Instance.Register(this);
            Debug.Log("ShopManager Init");
            _lobbyHandler.ShopList();
        }
    
        public void OnDestroy()
        {
            EventSystem.Instance.Unregister(this);
        }

        public void OnShopBuy(int listItemId, PaymentType payType)
        {
            // Cash purchases take the separate cash path; every other payment type goes through
            // ShopBuy with its type.
            if (payType == PaymentType.Cash)
                OnShopCashBuy(listItemId);
            else
                _lobbyHandler.ShopBuy(listItemId, payType);
        }

        public void OnShopCashBuy(int ItemId)
        {
            _lobbyHandler.ShopCashBuy(ItemId);
        }

        [Event(EventAttributeType.OnShopBuy)]
        public void OnShopBuy(OnShopBuyParam param)
        {
            ShopHistoryItem newData = param.Result.History;
            // The lookup runs before the list is guaranteed to exist. With a null list the ?.
            // yields null, so the new entry is appended below.
            ShopHistoryItem history = LobbyModel.Instance.ShopInfo.Histories?.Find(x => x.numProductId == param.Result.ProductId);

            if (LobbyModel.Instance.ShopInfo.Histories == null)
                LobbyModel.Instance.ShopInfo.Histories = new List<ShopHistoryItem>();
            
            // 구매내역 업데이트
            if (history != null)
                history.numBuyCount = newData.numBuyCount;
            else
                LobbyModel.Instance.ShopInfo.Histories.Add(newData);
            
            _view.OnResetHistory(newData);

            // 구매시 애니메이션 표시
            _view.OnPlayBuyMotion(param.Result.ProductId);
        }

        [Event(EventAttributeType.OnShopCashBuyFailed)]
        public void OnShopCashBuyFailed(OnShopCashBuyFailedParam param)
        {
            string message = string.Empty;
            // AfterPurchase maps to the buy-failure key, and any other result maps to the
            // apply-failure key.
            if (param.Result == OnShopCashBuyFailedParam.ResultType.AfterPurchase)
                message = @"UI.LobbyErrors.Shop.Fail.Buy";
            else
                message = @"UI.LobbyErrors.Shop.Fail.Apply";

            MessageBox messageBox = MessageBox.Instance;
            messageBox.AddButton(Localizing.Instance.MessageBox_OK.GetValue(), null,
                UIButton.ColorType.Blue); // AddButton으로 MessageBox 버튼을 추가해줍니다.
            messageBox.Open(string.Empty, Localizing.Instance.GetValue(message));
        }

        [Event(EventAttributeType.OnShopInfo)]
        public void OnShopInfo(OnShopInfoParam param)
        {
            Debug.Log("ShopManager OnShopInfo");
            LobbyModel.Instance.ShopInfo = param.Result;
            // A null result still overwrites the model, but the view is only initialized for a
            // non-null result.
            if (LobbyModel.Instance.ShopInfo != null)
                _view.Init();
        }

        [Event(EventAttributeType.OnShopCashInfo)]
        public void OnShopCashInfo(OnShopCashInfoParam param)
        {
            // 서버에서 받아온 캐시샵 정보를 통해 CashInfo를 채어준 후 서버에서 받아오는 판매 리스트에 있는 상품만을 표시한다.
            LobbyModel.Instance.ShopCashInfo = new Dictionary<int, string>();

            // The dictionary is rebuilt on each call. For example, if the list holds ids 1 and 2
            // and prices arrive for 1, 2 and 3, id 3 is logged and dropped.
            foreach (KeyValuePair<int, string> item in param.IdPriceList)
            {
                if (LobbyModel.Instance.ShopInfo.List.Exists(x => x.Id == item.Key))
                {
                    LobbyModel.Instance.ShopCashInfo.Add(item.Key, item.Value);
                }
                else
                {
                    Debug.Log($"{item.Key} has discarded because of not exists in list.");
                }
            }
            
            _view.InitCashShop();
        }
        
        [Event(EventAttributeType.OnMoveMenu)]
        public void OnMoveMenu(OnMoveMenuParam param)
        {
            // The sub-page index is cast straight to ShopTabType, so senders must use the enum's
            // numeric values.
            _view.OnSelectTab((ShopTabType)param.SubPageIndex);
        }

        [Event(EventAttributeType.OnChangeMenu)]
        public void OnChangeMenu(OnChangeMenuParam param)
        {
            // Only non-direct menu changes reset the view, so a direct change keeps its current
            // state.
            if (!param.Direct)
                _view.OnReset();
        }
    }
}
