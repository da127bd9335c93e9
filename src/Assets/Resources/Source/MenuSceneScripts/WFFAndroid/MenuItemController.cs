/*
 * Drives one level entry on the level menu. OnCreate maps the Locked, Start and Continue states to
 * actions and fetches the level's data by id. On start, and whenever that data changes, a free
 * level with no blocking dependency is moved from Locked to Start and the state is pushed to the
 * view. The view's button events go through the state map to unlock the level (with currency, an
 * in-app purchase or a popup), start it (a comic or a difficulty popup) or continue it (a load
 * that is sometimes preceded by an ad). Subscriptions are added in OnEnable and removed in
 * OnDisable, which also drops any pending purchase handler.
 */
using Advertisment;
using Com.Comics;
using Com.Game.Serialization;
using Com.Game.Utils;
using Com.GameWFF;
using Com.Popups.WatchAD;
using Store;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.GUISystem.MenuChooseAndroid
{
    public class MenuItemController : UIController<MenuItemView>
    {
        /// <summary>
        /// Used to look up Data in OnCreate, and in LoadGameLevel to keep ads away from the first
        /// WFF level.
        /// </summary>
        [SerializeField]
        private GameLevelId _levelID;

        /// <summary>
        /// Each entry must be unlocked and complete before this level can be offered. PurchaseOffer
        /// animates the first entry that blocks, so list order decides which one shakes.
        /// </summary>
        [Tooltip("Dependency order is IMPORTANT!")]
        [SerializeField]
        private List<MenuItemController> _dependencies;

        // for CommonPopupShowAds
        private static int _adShowedCnt = 0;
        /// <summary>
        /// The counter above is static, so the cycle is shared by all menu items. With a target of
        /// 5, the ad popup appears on the 1st, 6th, 11th ad-eligible load. Count 0 shows the popup,
        /// counts 1 to 4 load directly, and reaching 5 resets the count to 0.
        /// </summary>
        private int _targetAdShowedCnt = 5; // show ads every 5 time

        /// <summary>
        /// Filled in OnCreate. A state with no entry does nothing when the main button is pressed.
        /// </summary>
        private Dictionary<GameLevelState, System.Action> _actionMapping = new Dictionary<GameLevelState, System.Action>();

        public GameLevelData Data { get; private set; }

        /// <summary>
        /// Set by the difficulty popup's callback and read in PopupClosed once that popup hides.
        /// </summary>
        private bool _isDifficultyChoosen;
        private GameLevelsDifficulty _difficulty;

        protected override void OnCreate()
        {
            base.OnCreate();
            _actionMapping.Add(GameLevelState.Locked, PurchaseOffer);
            _actionMapping.Add(GameLevelState.Start, StartGame);
            _actionMapping.Add(GameLevelState.Continue, ContinueGame);

            Data = GameLevelDictionary.GetGameLevelData(_levelID);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // WFF levels are marked complete as soon as the menu starts, so they never block
            // dependents through completion.
            if (IsWFF())
            {
                Data.IsComplete = true;
            }
            UpdateView();
            OnPremiumCurrencyChanged();
        }

        private void OnEnable()
        {
            View.OnBtnClickEvent += OnBtnClickHandler;
            View.OnBtnBuyEvent += OnBtnBuyClickHandler;
            View.OnBtnRestartClickEvent += RestartGame;

            PremiumCurrencyController.OnCurrencyCountChange += OnPremiumCurrencyChanged;
            Data.OnChanged += UpdateView;
        }

        private void OnDisable()
        {
            View.OnBtnClickEvent -= OnBtnClickHandler;
            View.OnBtnBuyEvent -= OnBtnBuyClickHandler;
            View.OnBtnRestartClickEvent -= RestartGame;

            PremiumCurrencyController.OnCurrencyCountChange -= OnPremiumCurrencyChanged;
            OnPurchaseCanceledOrFailedHandler();

            Data.OnChanged -= UpdateView;
        }

        private void UpdateView()
        {
            // Auto-unlock: a non-WFF level with price 0 whose dependencies are all unlocked and
            // complete leaves Locked for Start before the view is updated.
            if (!IsWFF() && !HasLockedOrIncompleteDependency() && Data.PriceToUnlock == 0 && Data.LevelState == GameLevelState.Locked)
            {
                Data.LevelState = GameLevelState.Start;
            }
            View.SetState(Data.LevelState);
        }

        public void Indicate()
        {
            View.ShowLockedAnimation();
        }

        /// <summary>
        /// Shared by the direct-currency path and the purchase-success path. It hides the offer,
        /// unlocks the level and deducts the price.
        /// </summary>
        private void OpenRoom()
        {
            View.ShowOfferButton(false);
            GameLevelDictionary.UnlockGameLevel(Data.LevelId);
            if (IsWFF())
            {
                Data.IsComplete = true;
            }
            // Deducts the price by adding its negative. On the purchase path this runs without
            // rechecking the balance.
            PremiumCurrencyController.Instance.AddCurrency(-Data.PriceToUnlock);
        }

        private void OnBtnClickHandler()
        {
            if (Data.LevelState == GameLevelState.Locked)
            {
                // Only the first three story levels play a random locked-tap sound. The mapped
                // action below still runs afterwards.
                if (Data.LevelId == GameLevelId.GameLevel1 || Data.LevelId == GameLevelId.GameLevel2 || Data.LevelId == GameLevelId.GameLevel3)
                {
                    // play sound
                    var sounds = new List<string>() { 
										"Sounds.MenuChooseLevel.LockedDedusSecretMissonsTap_01", 
										"Sounds.MenuChooseLevel.LockedDedusSecretMissonsTap_02",
										"Sounds.MenuChooseLevel.LockedDedusSecretMissonsTap_03",
										"Sounds.MenuChooseLevel.LockedDedusSecretMissonsTap_04",
					};
                    SoundItemManager.PlayLocalizedSound(sounds.GetRandomItem());
                }
            }

            System.Action action;
            // TryGetValue skips any state that has no mapped action.
            if (_actionMapping.TryGetValue(Data.LevelState, out action) && action != null)
            {
                action();
            }
        }

        private void OnBtnBuyClickHandler()
        {
            if (Data.LevelState != GameLevelState.Locked)
            {
                return;
            }

            // If the player can afford the level it unlocks at once; otherwise the pack is bought
            // and OnPurchaseSuccessHandler unlocks the level afterwards.
            if (PremiumCurrencyController.Instance.CurrencyCount >= Data.PriceToUnlock)
            {
                OpenRoom();
            }
            else
            {
                // Removes any earlier subscription first, so repeated taps attach the success
                // handler only once.
                OnPurchaseCanceledOrFailedHandler();
                InAppController.OnPurchaseSuccesses += OnPurchaseSuccessHandler;
                InAppController.PurchaseProduct(InAppProduct.ScrewPack2);
            }
        }

        /// <summary>
        /// The offer only matters for a locked level whose dependencies are all met. If affordable
        /// it is shown without auto-disabling; otherwise it is hidden and auto-disabling is turned
        /// on.
        /// </summary>
        private void OnPremiumCurrencyChanged()
        {
            if (Data.LevelState != GameLevelState.Locked)
            {
                return;
            }

            if (HasLockedOrIncompleteDependency())
            {
                return;
            }

            if (PremiumCurrencyController.Instance.CurrencyCount >= Data.PriceToUnlock)
            {
                View.ShowOfferButton(Data, false);
            }
            else
            {
                View.HideOfferButton(true);
            }
        }

        /// <summary>
        /// Only unsubscribes. It serves both as cleanup before a new purchase and in OnDisable.
        /// </summary>
        private void OnPurchaseCanceledOrFailedHandler()
        {
            InAppController.OnPurchaseSuccesses -= OnPurchaseSuccessHandler;
        }

        private void OnPurchaseSuccessHandler(InAppProduct product)
        {
            // Unsubscribes before unlocking, so one purchase event unlocks once. The product
            // argument is not checked.
            InAppController.OnPurchaseSuccesses -= OnPurchaseSuccessHandler;

            OpenRoom();
        }

        private void StartGame()
        {
            // WFF levels skip the difficulty choice. They play the start comic the first time and
            // load the level directly after that. Other levels open the difficulty popup without
            // the check flag.
            if (IsWFF())
            {
                if (!ComicsDictionary.GetComicsDataByType(Data.StartLevelComics.Comics).IsShowed)
                {
                    ComicsSceneManager.Comics = Data.StartLevelComics.Comics;
                    ComicsSceneManager.LevelToLoadOnComicsEnd = Data.Level;
                    LevelChanger.Instance.StartLoadLevel(LevelId.Comics, true);
                }
                else
                {
                    LoadGameLevel();
                }
            }
            else
            {
                StartGame(false);
            }
        }

        private void PurchaseOffer()
        {
            // Uses the same test as HasLockedOrIncompleteDependency, but stops at the first
            // offender so that it can be animated.
            foreach (var item in _dependencies)
            {
                if (item.Data.LevelState == GameLevelState.Locked || !item.Data.IsComplete)
                {
                    item.Indicate();
                    return;
                }
            }

            // Priced levels open a popup chosen by level: level 1 gets the buy-all popup, which
            // calls back into OnBtnBuyClickHandler, and WFF2 and WFF3 get unlock-by-ads popups.
            // Other priced levels do nothing here. Free levels unlock straight away.
            if (Data.PriceToUnlock != 0)
            {
                switch (Data.LevelId)
                {
                    case GameLevelId.GameLevel1:
                        UnlockQuestsPopupManager.BuyCallback = OnBtnBuyClickHandler;
                        PopupManager.Instance.ShowPopup(PopupId.CommonPopupBuyAllAndroid);
                        break;
                    case GameLevelId.GameWFF2:
                        UnlockByAdsPopupManager.RewardCallback = UnlockByAdsCallback;
                        PopupManager.Instance.ShowPopup(PopupId.CommonPopupUnlockWFF2ByAds);
                        break;
                    case GameLevelId.GameWFF3:
                        UnlockByAdsPopupManager.RewardCallback = UnlockByAdsCallback;
                        PopupManager.Instance.ShowPopup(PopupId.CommonPopupUnlockWFF3ByAds);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                GameLevelDictionary.UnlockGameLevel(Data.LevelId);
            }
        }

        /// <summary>
        /// Called after a rewarded ad. It sets a static flag and loads the level directly.
        /// </summary>
        private void UnlockByAdsCallback()
        {
            WorkForAlmevexBackButton.IsRewarded = true;
            LevelChanger.Instance.StartLoadLevel(Data.Level, true);
        }

        /// <summary>
        /// Restart uses the same difficulty popup, but with the check flag set to true.
        /// </summary>
        private void RestartGame()
        {
            StartGame(true);
        }

        private void ContinueGame()
        {
            LoadGameLevel();
        }

        private void LoadGameLevel()
        {
            // The first WFF level always loads without an ad.
            if (_levelID == GameLevelId.GameWFF1)
            {
                LevelChanger.Instance.StartLoadLevel(Data.Level, true);
            }
            else if (AdvertismentController.Instance.IsAdActive &&
                AdvertismentController.Instance.IsAvailable(Advertisment.AdType.Nonskipable) &&
                AdvertismentController.Instance.CanShowAd)
            {
                // Count 0 shows the ad popup and loads once it closes. Other counts pass an extra
                // true to the loader.
                if (_adShowedCnt == 0)
                {
                    PopupManager.Instance.ShowPopup(PopupId.CommonPopupShowAds);
                    WatchADpopup.SetOnCloseADCallback(() => LevelChanger.Instance.StartLoadLevel(Data.Level, true));
                }
                else
                {
                    LevelChanger.Instance.StartLoadLevel(Data.Level, true, true);
                }
                _adShowedCnt++;
                if (_adShowedCnt == _targetAdShowedCnt)
                {
                    _adShowedCnt = 0;
                }
            }
            else
            {
                LevelChanger.Instance.StartLoadLevel(Data.Level, true);
            }
        }

        /// <summary>
        /// Seeds the popup with the saved difficulty and registers both handlers before showing it.
        /// PopupClosed removes the handlers.
        /// </summary>
        private void StartGame(bool isCheckDifficulty)
        {
            ChooseDifficultyPopupManager.IsCheckDifficulty = isCheckDifficulty;
            ChooseDifficultyPopupManager.CurrentDifficulty = GameLevelsSavesConfig.GetLevelSavesConfig(Data.LevelId).CurrentDifficulty;
            ChooseDifficultyPopupManager.OnChooseDifficulty += ChooseDifficulty;
            PopupManager.OnPopupHide += PopupClosed;
            PopupManager.Instance.ShowPopup(PopupId.CommonChooseDifficulty);
        }

        private void ChooseDifficulty(GameLevelsDifficulty difficulty)
        {
            _isDifficultyChoosen = true;
            _difficulty = difficulty;
        }

        private void PopupClosed(PopupId popupId)
        {
            // Hides of other popups are ignored and keep the handlers attached. Closing without a
            // choice only unsubscribes.
            if (popupId == PopupId.CommonChooseDifficulty)
            {
                PopupManager.OnPopupHide -= PopupClosed;
                ChooseDifficultyPopupManager.OnChooseDifficulty -= ChooseDifficulty;
                if (_isDifficultyChoosen)
                {
                    GameLevelsSavesConfig.SetLevelDifficulty(Data.LevelId, _difficulty);
                    LoadComics();
                }
            }
        }

        /// <summary>
        /// Applies the chosen difficulty to the data, then goes through the comics scene, which is
        /// told to load Data.Level when the comic ends.
        /// </summary>
        protected void LoadComics()
        {
            Data.ChangeDifficulty();
            ComicsSceneManager.Comics = Data.StartLevelComics.Comics;
            ComicsSceneManager.LevelToLoadOnComicsEnd = Data.Level;
            LevelChanger.Instance.StartLoadLevel(LevelId.Comics, true);
        }

        private bool IsWFF()
        {
            return Data.LevelId == GameLevelId.GameWFF1 || Data.LevelId == GameLevelId.GameWFF2 || Data.LevelId == GameLevelId.GameWFF3;
        }

        /// <summary>
        /// An empty dependency list returns false, so a level with no dependencies is never
        /// blocked.
        /// </summary>
        private bool HasLockedOrIncompleteDependency()
        {
            foreach (var item in _dependencies)
            {
                if (item.Data.LevelState == GameLevelState.Locked || !item.Data.IsComplete)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
