/*
 * Holds in-app product data and stores the product's store prices in prefs-backed strings whose
 * keys are built from PrefsName. The base constructor creates four stored values, and
 * FormattedPrice picks among them, falling back to the supplied default delegates when nothing has
 * been stored yet. SetPrice has two overloads: one fills the single formatted price and the other
 * fills the separate price and currency pair. Each subclass sets ProductType, and the
 * non-consumable one also adds a stored purchased flag that the managers set and the buttons read.
 */
using Com;
using System;


namespace Store
{
    public abstract class AbstractProductData
    {
        /// <summary>
        /// Each format turns PrefsName into a storage key; for PrefsName "GOLD" the keys are
        /// "GOLD_PRICE", "GOLD_CURRENCY", "GOLD_FORMATTED_PRICE" and "GOLD_CURRENCY_CODE".
        /// </summary>
        private const string PricePrefsFormat = "{0}_PRICE";
        private const string CurrencyPrefsFormat = "{0}_CURRENCY";
        private const string FormattedPricePrefsFormat = "{0}_FORMATTED_PRICE";
        private const string CurrencyCodePrefsFormat = "{0}_CURRENCY_CODE";

        public InAppProduct InApp;
        public string InAppId;
        public InAppProductType ProductType;
        public string PrefsName;
        public bool IsActive;
        /// <summary>
        /// These delegates are called only when no usable price has been stored, so a price label
        /// has text before the store reports any prices.
        /// </summary>
        public Func<string> DefaultPrice;
        public Func<string> DefaultCurrency;

        private SerializedPrefsString AndroidFormattedPrice, Price, Currency;
        public SerializedPrefsString CurrencyCode;

        /// <summary>
        /// Run by the manager when a purchase of this product completes; it may be null, because
        /// ComplitePurchase checks it before calling.
        /// </summary>
        public Action OnPurchaseAction;
        public Action OnRefundAction;

        public AbstractProductData(InAppProduct inApp, string inAppId, bool isActive, string prefsName, Func<string> defaultPrice, Func<string> defaultCurrency, Action onPurchaseAction)
        {
            InApp = inApp;
            InAppId = inAppId;
            IsActive = isActive;
            PrefsName = prefsName;
            DefaultPrice = defaultPrice;
            DefaultCurrency = defaultCurrency;
            OnPurchaseAction = onPurchaseAction;
            // Every stored value starts empty, and FormattedPrice treats empty as not yet
            // received.
            AndroidFormattedPrice = new SerializedPrefsString(string.Format(FormattedPricePrefsFormat, PrefsName), string.Empty);
            Price = new SerializedPrefsString(string.Format(PricePrefsFormat, PrefsName), string.Empty);
            Currency = new SerializedPrefsString(string.Format(CurrencyPrefsFormat, PrefsName), string.Empty);
            CurrencyCode = new SerializedPrefsString(string.Format(CurrencyCodePrefsFormat, PrefsName), string.Empty);
        }

        public string FormattedPrice
        {
            get
            {
                // Priority is the single formatted price first, then price and currency together,
                // then the defaults. Example: formatted empty, Price "0.99" and Currency "USD"
                // gives "0.99 USD"; if either of those two is empty, both defaults are used
                // instead.
                if (string.IsNullOrEmpty(AndroidFormattedPrice.Value))
                {
                    if (string.IsNullOrEmpty(Price.Value) || string.IsNullOrEmpty(Currency.Value))
                    {
                        return string.Format("{0} {1}", DefaultPrice(), DefaultCurrency());
                    }
                    else
                    {
                        return string.Format("{0} {1}", Price.Value, Currency.Value);
                    }
                }
                else
                {
                    return AndroidFormattedPrice.Value;
                }
            }
        }

        public void SetPrice(string price, string currency)
        {
            Price.Value = price;
            Currency.Value = currency;
        }

        /// <summary>
        /// Writes only the formatted price, which from then on takes precedence over any stored
        /// price and currency pair.
        /// </summary>
        public void SetPrice(string formattedPrice)
        {
            AndroidFormattedPrice.Value = formattedPrice;
        }
    }


    public sealed class ConcumableProductData : AbstractProductData
    {
        public ConcumableProductData(InAppProduct inApp, string inAppId, bool isActive, string prefsName, Func<string> defaultPrice, Func<string> defaultCurrency, Action onPurchaseAction)
            : base(inApp, inAppId, isActive, prefsName, defaultPrice, defaultCurrency, onPurchaseAction)
        {
            ProductType = InAppProductType.Consumable;
        }
    }


    public sealed class NonConcumableProductData : AbstractProductData
    {
        /// <summary>
        /// With PrefsName "GOLD", the purchased flag is stored under "GOLD_ADD" and starts as
        /// false.
        /// </summary>
        private const string IsPurcasedPrefsFormat = "{0}_ADD";

        public SerializedPrefsBool IsPurchased;

        public NonConcumableProductData(InAppProduct inApp, string inAppId, bool isActive, string prefsName, Func<string> defaultPrice, Func<string> defaultCurrency, Action onPurchaseAction)
            : base(inApp, inAppId, isActive, prefsName, defaultPrice, defaultCurrency, onPurchaseAction)
        {
            ProductType = InAppProductType.NonConsumable;
            IsPurchased = new SerializedPrefsBool(string.Format(IsPurcasedPrefsFormat, PrefsName), false);
        }
    }

    public class SubscriptionProductData : AbstractProductData
    {
        public SubscriptionProductData(InAppProduct inApp, string inAppId, bool isActive, string prefsName, Func<string> defaultPrice, Func<string> defaultCurrency, Action onPurchaseAction)
            : base(inApp, inAppId, isActive, prefsName, defaultPrice, defaultCurrency, onPurchaseAction)
        {
            ProductType = InAppProductType.Subscription;
        }
    }
}
