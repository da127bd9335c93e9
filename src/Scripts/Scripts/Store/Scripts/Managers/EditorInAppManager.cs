/*
 * A backend for running without a store: every purchase completes at once using the product's own
 * id, and restoring does nothing.
 */
using SmartLocalization;
using UnityEngine;

namespace Store
{
    public class EditorInAppManager : AbstractInAppManager
    {

        protected override void StartPurchase(InAppProduct productType)
        {
            ComplitePurchase(InAppController.InAppDic.GetObject(productType).InAppId);
        }

        protected override void StartRestorePurchases()
        {
        }
    }


}
