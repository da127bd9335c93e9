/*
 * A button whose press asks the in-app controller to restore earlier purchases.
 */
using Com;
using UnityEngine;

namespace Store
{
    public class InAppRestorePurchasesButton : AbstractButton
    {
        protected override void ButtonPressed()
        {
            InAppController.RestorePurchases();
        }
    }

}
