/*
 * A subscription button that also shows a per-day price, derived from the product's price over the
 * configured number of months.
 */
using Com;
using UnityEngine;

namespace Store
{
    public class InAppPurchaseSubscribeButton : InAppPurchaseProductButton
    {
        [SerializeField] private int _monthCount;
        [SerializeField] private tk2dTextMesh _pricePerDayLabel;

        protected override void PriceRefresh()
        {
            base.PriceRefresh();
            // Reads the formatted price as a number and counts 30 days per month, so a price of 90
            // over 3 months gives 90 / 3 / 30 = "1.00".
            float monthPrice = float.Parse(_productData.FormattedPrice);
            _pricePerDayLabel.text = string.Format(SmartLocalization.LanguageManager.Instance.GetTextValue("Store.Subscribe.Desc"), SmartLocalization.LanguageManager.Instance.GetTextValue("Store.Subscribe.Desc.Currency"),
                                                   (monthPrice / _monthCount / 30.0f).ToString("#0.00"));
        }
    }

}
