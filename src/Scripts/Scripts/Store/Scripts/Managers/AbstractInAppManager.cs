/*
 * A base for store backends: its public entry points show the store-connection message and pass
 * the actual store work to subclasses, which call ComplitePurchase with the store product id after
 * a successful purchase.
 */
using Com;


namespace Store
{
    public abstract class AbstractInAppManager
    {
        public void Init()
        {
            InAppController.DebugMessage("Init");
        }


        public void PurchaseProduct(InAppProduct productType)
        {
            // The purchase is handed to the dispatcher rather than called directly, and the
            // connection message is shown right after it is queued.
            UnityThreadHelper.Dispatcher.Dispatch(() =>
            {
                StartPurchase(productType);
            });
            ShowConnectionToStore();
        }

        protected abstract void StartPurchase(InAppProduct productType);

        protected void ComplitePurchase(string productId)
        {
            // The purchase callback and the stored purchased flag are both handled before the
            // controller is notified, so anything reacting to that notification sees the product
            // as bought.
            AbstractProductData product = InAppController.InAppDic.GetDataByInAppId(productId);
            if (product.OnPurchaseAction != null)
            {
                product.OnPurchaseAction();
            }

            if (product.ProductType == InAppProductType.NonConsumable)
            {
                (product as NonConcumableProductData).IsPurchased.Value = true;
            }

            InAppController.PurchaseSuccesses(product.InApp); 
        }

        public void RestorePurchases()
        {
            ShowConnectionToStore();
            StartRestorePurchases();
        }

        protected abstract void StartRestorePurchases();

        protected void ShowConnectionToStore()
        {

            InAppController.ShowConnectionToStore();
        }

        protected void HideConnectionToStore()
        {
            InAppController.HideConnectionToStore(); 
        }

        public virtual void ShowProgressActivity()
        {

        }

        public virtual void HideProgressActivity()
        {

        }
    }
}
