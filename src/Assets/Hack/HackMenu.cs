/*
 * Hidden test menu: repeated taps on an opener reveal it, and its buttons run the purchase
 * callbacks of two store products, ask the ad SDK to show several ad types and mark the first
 * three game levels complete.
 */
namespace Hack
{
    using Com;
    using Store;
    using UnityEngine;

    public class HackMenu : MonoBehaviour
    {
        private const int _openCount = 10;
        [SerializeField] private GameObject _hackMenu;
        private int _cnt;

        public void Btn_Open()
        {
            _cnt++;
            // Opens on the eleventh tap, since the counter must exceed 10; the counter is never
            // reset, so after a close one more tap reopens it.
            if (_cnt > _openCount)
            {
                _hackMenu.SetActive(true);
            }
        }

        public void Btn_Close()
        {
            _hackMenu.SetActive(false);
        }

        public void Btn_BuyGame()
        {
            AbstractProductData InAppDate = InAppController.InAppDic.GetObject(InAppProduct.unlockAll);
            // Runs the product's own purchase callback directly; a product without a callback does
            // nothing.
            if (InAppDate.OnPurchaseAction != null)
            {
                InAppDate.OnPurchaseAction();
            }
        }

        public void Btn_Add10kScrews()
        {
            AbstractProductData InAppDate = InAppController.InAppDic.GetObject(InAppProduct.ScrewPack2);
            if (InAppDate.OnPurchaseAction != null)
            {
                InAppDate.OnPurchaseAction();
            }
        }

        public void Btn_ShowInterstitial()
        {
            AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.INTERSTITIAL);
        }

        public void Btn_ShowBottomBanner()
        {
            AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.BANNER_BOTTOM);
        }

        public void Btn_ShowTopBanner()
        {
            AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.BANNER_TOP);
        }

        public void Btn_ShowSkipable()
        {
            AppodealAds.Unity.Api.Appodeal.show(2);
        }

        public void Btn_ShowReward()
        {
            AppodealAds.Unity.Api.Appodeal.show(AppodealAds.Unity.Api.Appodeal.REWARDED_VIDEO);
        }

        public void Btn_CompleteLevel1()
        {
            CompleteLevel(GameLevelId.GameLevel1);
        }

        public void Btn_CompleteLevel2()
        {
            CompleteLevel(GameLevelId.GameLevel2);
        }

        public void Btn_CompleteLevel3()
        {
            CompleteLevel(GameLevelId.GameLevel3);
        }

        private void CompleteLevel(GameLevelId level)
        {
            GameLevelData data = GameLevelDictionary.GetGameLevelData(level);
            // Sets the level's state back to Start and its complete flag on the object the
            // dictionary returns.
            data.LevelState = GameLevelState.Start;
            data.IsComplete = true;
        }
    }
}
