/*
 * Bridges the shop's cash products to Unity Purchasing and the lobby server. InitializeProductList
 * registers the eligible list entries as consumables. OnInitialized keeps the controller and
 * broadcasts the localized prices. A store purchase is forwarded with its receipt to the server.
 * ConfirmProduct later closes it with the store.
 */
using System.Collections.Generic;
using Common.StaticInfo;
using Common.Types;
using DynamicInfo;
using Events;
using Net.WWW;
using Net.WWW.Model;
using UnityEngine;
using UnityEngine.Purchasing;
using Utility;

namespace Billing
{
    /// <summary>
    /// Sells the shop's cash products through the store. A paid purchase stays pending until the
    /// lobby server grants it and LobbyHandler confirms it.
    /// </summary>
    public class BillingManager : SingletonMonoBehaviour<BillingManager>, IStoreListener
    {
        private IStoreController _controller;

        public void InitializeProductList(List<ShopListItem> list)
        {
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var item in list)
            {
                if (StaticInfoManager.Instance.ShopProductInfos[item.ProductId].UsablePayTypes.Contains(PaymentType.Cash))
                {
                    // The store product id is the list entry's Id, not its ProductId.
                    // OnInitialized, ProcessPurchase and ConfirmProduct all parse it back as that
                    // list id.
                    builder.AddProduct(item.Id.ToString(), ProductType.Consumable);
                }
            }

            UnityPurchasing.Initialize(this, builder);
        }

        public void BuyProduct(int id)
        {
            if (_controller == null)
            {
                // Before initialization succeeds, a buy is reported through the same failure path
                // the store uses, with a null product.
                OnPurchaseFailed(null, PurchaseFailureReason.PurchasingUnavailable);
                return;
            }

            _controller.InitiatePurchase(id.ToString());
        }

        public void ConfirmProduct(int listId)
        {
            var product = _controller?.products.WithID(listId.ToString());
            if (product != null) _controller.ConfirmPendingPurchase(product);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _controller = controller;

            var prices = new Dictionary<int, string>();
            foreach (var product in controller.products.all)
            {
                // int.Parse relies on every registered id being the numeric list id set in
                // InitializeProductList.
                prices[int.Parse(product.definition.id)] = product.metadata.localizedPriceString;
            }
            EventSystem.Instance.SendMessage(EventAttributeType.OnShopCashInfo, new OnShopCashInfoParam { IdPriceList = prices });
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("Billing initialize failed : " + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            var product = e.purchasedProduct;
            WebClient.Instance.Request("/player/{0}/shop/cashBuy",
                MessageData.Data("listId", int.Parse(product.definition.id), "receipt", product.receipt), MyInfo.Instance.Pid);
            // Pending leaves the transaction unfinished in the store until ConfirmProduct confirms
            // it for that list id.
            return PurchaseProcessingResult.Pending;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.Log("Purchase failed : " + reason);
            // Every failure is reported as BeforePurchase, carrying the reason's enum name as
            // text.
            EventSystem.Instance.SendMessage(EventAttributeType.OnShopCashBuyFailed,
                new OnShopCashBuyFailedParam(OnShopCashBuyFailedParam.ResultType.BeforePurchase, reason.ToString()));
        }
    }
}
