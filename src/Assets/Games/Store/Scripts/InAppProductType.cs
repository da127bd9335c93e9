/*
 * Store product kinds: consumable, non-consumable or subscription.
 */
namespace Store
{
    public enum InAppProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }
}
