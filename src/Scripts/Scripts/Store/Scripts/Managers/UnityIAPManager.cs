/*
 * Base Unity IAP manager that registers the active catalog products with Unity Purchasing, takes
 * prices from the store once it initializes, starts purchases and validates receipts before
 * completing them. Construction builds the configuration and the receipt validator, then calls
 * UnityPurchasing.Initialize, which later calls back OnInitialized or OnInitializeFailed.
 * OnInitialized stores the controller and extensions that StartPurchase and subclasses rely on, so
 * purchases need initialization to have finished. ProcessPurchase is the store's callback for each
 * purchased product and hands valid ones to ComplitePurchase.
 */
using Com;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace Store
{
    public abstract class UnityIAPManager : AbstractInAppManager, IStoreListener
    {
        protected IStoreController _controller;
        protected IExtensionProvider _extensions;
        private CrossPlatformValidator _validator;


        /// <summary>
        /// Maps catalog product types to Unity IAP types; a catalog entry whose type has no key
        /// here is not registered with the store.
        /// </summary>
        private Dictionary<InAppProductType, ProductType> _productTypes = new Dictionary<InAppProductType, ProductType>
        {
            { InAppProductType.Consumable, ProductType.Consumable },
            { InAppProductType.NonConsumable, ProductType.NonConsumable },
            { InAppProductType.Subscription, ProductType.Subscription}
        };

        public UnityIAPManager()
        {
            ConfigurationBuilder builder = GetConfigurationBuilder();
            // The validator is built before Initialize, so it already exists by the time the store
            // delivers purchases to ProcessPurchase.
            InitValidator();
            UnityPurchasing.Initialize(this, builder);
        }

        protected virtual ConfigurationBuilder GetConfigurationBuilder()
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Only entries that GetInAppsList reports as active are offered to the store.
            foreach (AbstractProductData product in InAppController.InAppDic.GetInAppsList())
            {
                ProductType productType;
                if (_productTypes.TryGetValue(product.ProductType, out productType))
                {
                    builder.AddProduct(product.InAppId, productType);
                }
            }

            return builder;
        }
        

        private void InitValidator()
        {
            string bundle_id = Application.bundleIdentifier;
            // Receipts are checked against the embedded store key data and this app's bundle
            // identifier.
            _validator = new CrossPlatformValidator(GooglePlayTangle.Data(), AppleTangle.Data(), bundle_id);
        }

        public virtual void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            _controller = controller;
            _extensions = extensions;

            InAppController.DebugMessage("Available items:");
            foreach (var item in controller.products.all)
            {
                InAppController.DebugMessage(string.Format("{0} / {1}", item.definition.id, item.metadata.localizedPriceString));
                AbstractProductData productData = InAppController.InAppDic.GetDataByInAppId(item.definition.id);

                if (productData != null)
                {
                    // Strips the substring ",00" from the localized price, e.g. "99,00" becomes
                    // "99"; prices with other decimals are kept as they are.
                    productData.SetPrice(item.metadata.localizedPriceString.Replace(",00", string.Empty));
                    productData.CurrencyCode.Value = item.metadata.isoCurrencyCode;
                }
                else
                {
                    InAppController.DebugMessage("Not found product data for SKU: " +  item.definition.id);
                }



            }
            // Raised after every store product has been copied, so listeners see the updated
            // prices.
            InAppController.ProductListReceived();
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            InAppController.DebugMessage(string.Format("Initialize failed: {0}", error.ToString()));
        }

        protected override void StartPurchase(InAppProduct productType)
        {
            InAppController.DebugMessage(string.Format("Start purchase with id {0}", productType));
            AbstractProductData productData = InAppController.InAppDic.GetObject(productType);
            // Throws if _controller is still null because initialization has not completed, or if
            // productType has no catalog entry.
            _controller.InitiatePurchase(productData.InAppId);
       }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason purchaseFailureReason)
        {
            InAppController.DebugMessage(string.Format("Purchase failed with id {0}, reason: {1}", product.definition.id, purchaseFailureReason.ToString()));
            HideConnectionToStore();
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            try
            {
                // Validate throws IAPSecurityException for a receipt it rejects; that path still
                // returns Complete so the store stops redelivering the purchase, but
                // ComplitePurchase is not called and no content is granted.
                var result = _validator.Validate(e.purchasedProduct.receipt);
                OnValidateSuccess(result);
            }
            catch (IAPSecurityException)
            {
                OnValidateFailed();
                return PurchaseProcessingResult.Complete;
            }

            HideConnectionToStore();
            ComplitePurchase(e.purchasedProduct.definition.id);

            return PurchaseProcessingResult.Complete;
        }



        public virtual void OnValidateSuccess(IPurchaseReceipt[] result)
        {
            InAppController.DebugMessage("Receipt is valid");
        }

        public virtual void OnValidateFailed()
        {
            InAppController.DebugMessage("Unity IAP: Invalid receipt, not unlocking content");
        }

        protected override void StartRestorePurchases()
        {
            HideConnectionToStore();
        }
    }
}
