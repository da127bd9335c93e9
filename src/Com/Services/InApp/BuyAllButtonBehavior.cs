/*
 * Hides the buy-all button once the tracked non-consumable product is marked purchased, or once
 * GameLevel3 is no longer locked. The check runs on each enable and after each successful
 * purchase, and nothing here ever shows the button again.
 */
using UnityEngine;
using Com;

namespace Com.Services.InApp
{
    public class BuyAllButtonBehavior : MonoBehaviour
    {
        [SerializeField] private Store.InAppProduct _trackingInApp;

        void OnEnable()
        {
            Store.InAppController.OnPurchaseSuccesses += OnPurchaseSuccessHandler;
            CheckState();
        }

        void OnDisable()
        {
            Store.InAppController.OnPurchaseSuccesses -= OnPurchaseSuccessHandler;
        }

        private void OnPurchaseSuccessHandler(Store.InAppProduct product)
        {
            CheckState();
        }

        private void CheckState()
        {
            Store.NonConcumableProductData data = Store.InAppController.InAppDic.GetObject(_trackingInApp) as Store.NonConcumableProductData;

            // The as-cast yields null when the tracked product has no entry or is not a
            // non-consumable, so such buttons fall through to the level check.
            if (data != null && data.IsPurchased.Value)
            {
                gameObject.SetActive(false);
                return;
            }

            GameLevelData levelData = GameLevelDictionary.GetGameLevelData(GameLevelId.GameLevel3);
            if (levelData.LevelState != GameLevelState.Locked)
            {
                gameObject.SetActive(false);
                return;
            }
        }

    }
}
