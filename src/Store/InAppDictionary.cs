/*
 * Holds the fixed in-app product catalog and answers lookups by product enum or by store id. The
 * list is filled once in the constructor. Each entry carries its store id, delegates that supply a
 * localized default price and currency, and a last delegate that applies the product's effect.
 * Lookups scan the list in order and return the first match, so a duplicate key would hide later
 * entries.
 */
using Com;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Store
{
    public sealed class InAppDictionary : AbstractFactory<AbstractProductData, InAppProduct>
    {
        private const string IsAdsActivePrefs = "IS_ADS_ACTIVE";
        private List<AbstractProductData> _data = new List<AbstractProductData> { };

        public InAppDictionary()
        {
            Filling();
        }

        public static bool IsAdActive
        {
            // Stored inverted: 0, or an absent key, means ads are active and 1 means they are off;
            // e.g. setting false writes 1, after which the getter returns false.
            get { return PlayerPrefs.GetInt(IsAdsActivePrefs, 0) == 0; }
            private set { PlayerPrefs.SetInt(IsAdsActivePrefs, value ? 0 : 1); }
        }


        protected override void Filling()
        {
            _data = new List<AbstractProductData>
            {
                new NonConcumableProductData(InAppProduct.unlockAll , "com.torravo.fixiquest.unlockall", true, "FfNfdLDlk",
                                             () => SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.UnlockAllGameLevels.DefaultPrice"),
                                             () => SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.DefaultCurency"),
                                             () => 
                                             {
                                                 // Unlocks all six listed levels, then turns ads off
                                                 // and hides the top banner.
                                                 GameLevelDictionary.UnlockGameLevel(GameLevelId.GameLevel1);
                                                 GameLevelDictionary.UnlockGameLevel(GameLevelId.GameLevel2);
                                                 GameLevelDictionary.UnlockGameLevel(GameLevelId.GameLevel3);
                                                 GameLevelDictionary.UnlockGameLevel(GameLevelId.GameWFF1);
                                                 GameLevelDictionary.UnlockGameLevel(GameLevelId.GameWFF2);
                                                 GameLevelDictionary.UnlockGameLevel(GameLevelId.GameWFF3);
                                                 IsAdActive = false;
                                                 SingletonMonoBehaviour<Advertisment.AdvertismentController>.Instance.Hide(Advertisment.AdType.Banner_top);
                                             }),
                new ConcumableProductData(InAppProduct.ScrewPack1 , "com.torravo.fixiquest.screwpack1", true, "dLKJfsdfd",
                                             () => SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.ScrewPack1.DefaultPrice"),
                                             () => SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.DefaultCurency"),
                                             () => 
                                             {
                                                 // Both screw packs add premium currency, 1000 here
                                                 // and 10000 in the second, and also switch ads off
                                                 // just like unlockAll.
                                                 SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(1000);
                                                 IsAdActive = false;
                                                 SingletonMonoBehaviour<Advertisment.AdvertismentController>.Instance.Hide(Advertisment.AdType.Banner_top);
                                             }),
                new ConcumableProductData(InAppProduct.ScrewPack2 , "com.torravo.fixiquest.screwpack2", true, "JdsfFKLje",
                                             () => SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.ScrewPack2.DefaultPrice"),
                                             () => SmartLocalization.LanguageManager.Instance.GetTextValue("InApps.DefaultCurency"),
                                             () => 
                                             {
                                                 SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(10000);
                                                 IsAdActive = false;
                                                 SingletonMonoBehaviour<Advertisment.AdvertismentController>.Instance.Hide(Advertisment.AdType.Banner_top);
                                             }),
            };

        }

        public override AbstractProductData GetObject(InAppProduct inApp)
        {
            // Returns null for an enum value with no entry, such as none.
            return _data.FirstOrDefault(a => a.InApp == inApp);
        }

        public AbstractProductData GetDataByInAppId(string inAppId)
        {
            // Matches on the exact store id string; returns null when the store reports an id that
            // is not in the list.
            return _data.FirstOrDefault(a => a.InAppId == inAppId);
        }

        public List<AbstractProductData> GetInAppsList()
        {
            // Builds a new list on each call containing only entries whose IsActive is true, in
            // catalog order.
            return _data.Where(a => a.IsActive).ToList();
        }

        public string[] GetProductIdArray()
        {
            List<string> inAppIds = new List<string>();
            // Collects the store ids of active entries in catalog order; e.g. if all three are
            // active, unlockAll's id comes first.
            _data.Where(a => a.IsActive).ToList().ForEach(a => inAppIds.Add(a.InAppId));
            return inAppIds.ToArray();
        }
    }

}
