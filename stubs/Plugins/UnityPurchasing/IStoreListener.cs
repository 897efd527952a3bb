// Stand-in for Unity IAP (UnityEngine.Purchasing): what the game gives and gets from the store.
namespace UnityEngine.Purchasing
{
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        void OnInitializeFailed(InitializationFailureReason error);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);

        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(string productId);

        void ConfirmPendingPurchase(Product product);
    }

    /// <summary>
    /// Empty in this stub, unlike Unity IAP, whose provider offers GetExtension for store
    /// extensions.
    /// </summary>
    public interface IExtensionProvider
    {
    }

    public interface IPurchasingModule
    {
    }
}
