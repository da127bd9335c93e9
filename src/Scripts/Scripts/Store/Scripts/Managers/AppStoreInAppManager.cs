/*
 * Unity IAP manager variant that restores purchases through the Apple extension and leaves the
 * progress-activity hooks empty.
 */
using Com;
using UnityEngine.Purchasing;

namespace Store
{
    public sealed class AppStoreInAppManager : UnityIAPManager
    {

        protected override void StartRestorePurchases()
        {
            _extensions.GetExtension<IAppleExtensions>().RestoreTransactions((result) => {
                if (result)
                {
                    InAppController.SuccesRestore.Show();
                }
                else
                {
                    InAppController.DebugMessage("Restore transactions failed");
                }
            });
            // Runs right after the restore request is issued, not in its callback, so the store
            // overlay closes before the restore result arrives.
            HideConnectionToStore();
        }

        public override void ShowProgressActivity()
        {
          
        }

        public override void HideProgressActivity()
        {
          
        }


    }


}
