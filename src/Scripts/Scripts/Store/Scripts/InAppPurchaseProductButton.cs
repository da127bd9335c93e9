/*
 * A button that shows a product's price, refreshes it when the product list arrives or when that
 * product is bought, and starts a purchase when pressed. Start looks up the product data once. The
 * event subscriptions follow OnEnable and OnDisable, so a disabled button stops listening.
 */
using Com;
using UnityEngine;

namespace Store
{
    public class InAppPurchaseProductButton : AbstractButton
    {
        [SerializeField] private InAppProduct _productType;
        [SerializeField] private tk2dTextMesh _priceTextMesh;

        protected AbstractProductData _productData;

        protected override void OnEnable()
        {
            base.OnEnable();
            InAppController.OnProductListReceived += PriceRefresh;
            InAppController.OnPurchaseSuccesses += PurchaseComplete;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            InAppController.OnProductListReceived -= PriceRefresh;
            InAppController.OnPurchaseSuccesses -= PurchaseComplete;
        }

        protected void Start()
        {
            // PriceRefresh reads _productData, so it depends on this lookup having already run.
            _productData = InAppController.InAppDic.GetObject(_productType);
            PriceRefresh();
        }

        private void PurchaseComplete(InAppProduct productType)
        {
            // The success event is raised for any product; only a purchase of this button's own
            // product needs a refresh here.
            if (productType == _productType)
            {
                PriceRefresh();
            }
        }

        protected virtual void PriceRefresh()
        {
            // Buttons without a price text skip the whole refresh, including the collider change
            // below.
            if (_priceTextMesh == null)
            {
                return;
            }

            switch (_productData.ProductType)
            {
                case InAppProductType.Consumable:
                    SetPriceText(_productData.FormattedPrice);
                    break;
                case InAppProductType.NonConsumable:
                    // This cast matches the shown subclasses, since only NonConcumableProductData
                    // sets this product type.
                    if ((_productData as NonConcumableProductData).IsPurchased.Value)
                    {
                        // Once the product is bought, the button stops taking clicks and shows the
                        // localized bought text instead of a price.
                        GetComponent<Collider>().enabled = false;
                        _priceTextMesh.text = SmartLocalization.LanguageManager.Instance.GetTextValue("Common.Bought");
                    }
                    else
                    {
                        SetPriceText(_productData.FormattedPrice);
                    }
                    break;
                // Subscriptions and any other type show their price the same way consumables do.
                default:
                    SetPriceText(_productData.FormattedPrice);

                    break;
            }

        }

        private void SetPriceText(string formattedPrice)
        {
            _priceTextMesh.text = formattedPrice;
        }


        protected override void ButtonAction()
        {
            Store.InAppController.PurchaseProduct(_productType);
        }
    }

}
