// J31 screws, J32 unlock with screws, J33 purchases, J34 restore, J35 ads (with J5's interstitial), J36 hack menu.
using System;
using System.Reflection;
using Advertisment;
using AppodealAds.Unity.Api;
using Com;
using Com.GameWFF;
using Com.GUISystem.MenuChooseAndroid;
using Com.MenuChooseLevel;
using Com.Popups;
using Com.Popups.WatchAD;
using Hack;
using Store;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>
	/// Tests for screws, unlocking levels by screws, ads or purchases, restore, store prices, ad
	/// timing and the hack menu. Results are read from the screw count, level states, the store
	/// overlay's activeSelf and the strings in Appodeal.Calls.
	/// </summary>
	public class StoreAdsTests
	{
		/// <summary>
		/// Reaches private fields and methods, both static and instance, for the reflection on
		/// InAppController and MenuItemController.
		/// </summary>
		private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
		private const float Frame = 1f / 30f;

		private static int Screws { get { return PremiumCurrencyController.Instance.CurrencyCount; } }

		private static GameLevelData Level(GameLevelId id) { return GameLevelDictionary.GetGameLevelData(id); }

		// A new world, with the store controller as the first scene holds it (kept) and its "connecting to the store" overlay.
		private static GameObject New()
		{
			World.New();
			return World.StoreOverlay();
		}

		/// <summary>
		/// Creates a child called name under parent and adds T, with the given name and value field
		/// pairs.
		/// </summary>
		private static T Child<T>(Component parent, string name, params object[] fields) where T : Component
		{
			return World.Add<T>(World.Child(parent.gameObject, name), fields);
		}

		/// <summary>
		/// Same shape as the popup builders used elsewhere: a root named after id with T on it,
		/// _window pointing at a "Window" child, and then fill sets the remaining fields.
		/// </summary>
		private static void Popup<T>(PopupId id, Action<T> fill) where T : PopupScreenWindow
		{
			Engine.RegisterPrefab("GUI/Popups/" + id, delegate
			{
				T screen = new GameObject(id.ToString()).AddComponent<T>();
				Engine.SetField(screen, "_window", World.Child(screen.gameObject, "Window").transform);
				fill(screen);
				return screen.gameObject;
			});
		}

		/// <summary>
		/// A map entry for id: a MenuItemController named after the id, whose View is a
		/// MenuItemView on "&lt;id&gt;View", with _levelID set.
		/// </summary>
		private static MenuItemController Item(GameLevelId id)
		{
			return World.Add<MenuItemController>(id.ToString(), "View", World.Add<MenuItemView>(id + "View"), "_levelID", id);
		}

		/// <summary>
		/// A click plus one frame, for buttons whose result appears on the next frame.
		/// </summary>
		private static void Click(Component button)
		{
			button.GetComponent<tk2dUIItem>().SimulateClick();
			Engine.Step(Frame);
		}

		/// <summary>
		/// The prefab holds a single Coin element in _curElements, yet the screws test expects 10
		/// children under the instance after the coins fly.
		/// </summary>
		private static void CoinsPrefab()
		{
			Engine.RegisterPrefab("GUI/CurrencyReceived", delegate
			{
				CurrencyRecievedAnimation coins = new GameObject("CurrencyReceived").AddComponent<CurrencyRecievedAnimation>();
				Engine.SetField(coins, "_curElements", new object[] { World.Child(coins.gameObject, "Coin") });
				return coins.gameObject;
			});
		}

		[Fact]
		public void ScrewsAreKeptShownAndFlyAsCoinsToTheirCounter()
		{
			New();
			CoinsPrefab();
			tk2dTextMesh label = null;
			World.Load("MenuChooseLevel", delegate
			{
				PremiumCurrencySceneView view = World.Add<PremiumCurrencySceneView>("Screws");
				label = Child<tk2dTextMesh>(view, "Label");
				Engine.SetField(view, "_labels", new object[] { label });
				Engine.SetField(view, "_currencyBgs", new object[] { Child<tk2dSlicedSprite>(view, "Bg") });
				Engine.SetField(view, "_screw", World.Child(view.gameObject, "Screw").transform);
			});
			Assert.Equal("0", label.text);

			Vector3 end = new Vector3(4f, 3f, 0f);
			string log = World.Output(delegate
			{
				// The count changes at once, but the label still reads "0" after half a second and
				// shows 75 only after 2.5 s in all.
				PremiumCurrencyController.Instance.AddCurrency(75, Vector3.zero, end);
				Engine.Run(0.5f);
				Assert.Equal("0", label.text);
				Engine.Run(2f);
			});
			Assert.Equal(75, Screws);
			Assert.Equal("75", label.text);
			Assert.Contains("Sounds/Com.BoltReceived", log);
			// Every coin must end exactly at the given end point, and the coins object must be
			// gone one second later.
			Transform coins = GameObject.Find("CurrencyReceived(Clone)").transform;
			Assert.Equal(10, coins.childCount);
			for (int i = 0; i < coins.childCount; i++) Assert.Equal(end, coins.GetChild(i).position);
			Engine.Run(1f);
			Assert.Null(GameObject.Find("CurrencyReceived(Clone)"));
		}

		[Fact]
		public void ALockedLevelOpensWithEnoughScrewsAndTakesItsPrice()
		{
			New();
			// 5000 screws are given and none are left after the unlock, so here GameLevel1 costs
			// all 5000.
			PremiumCurrencyController.Instance.AddCurrency(5000);
			World.RegisterPopup<UnlockQuestsPopupManager>(PopupId.CommonPopupBuyAllAndroid);
			MenuItemController item = null;
			World.Load("MenuChooseLevel", delegate { item = Item(GameLevelId.GameLevel1); });
			// Tapping the locked level plays the locked-mission line and opens the buy-all popup
			// registered just above.
			Assert.Contains("LockedDedusSecretMissonsTap_0", World.Output(delegate { item.View.OnBtnClick(); }));
			Engine.Run(0.5f);

			Object.FindObjectOfType<UnlockQuestsPopupManager>().UnlockByScreewBtnClick();
			Engine.Run(0.5f);
			Assert.False(PopupManager.Instance.IsPopupOpened);
			Assert.Equal(GameLevelState.Start, Level(GameLevelId.GameLevel1).LevelState);
			Assert.Equal(0, Screws);
		}

		[Fact]
		public void BuyAllPopupOfALockedLevelClosesWhenTheFullGameIsBought()
		{
			New();
			// In these tests, true as TestStore's first argument lets purchases go through and
			// false makes them fail.
			UnityPurchasing.TestStore(true, string.Empty, string.Empty);
			Popup<UnlockQuestsPopupManager>(PopupId.CommonPopupBuyAllAndroid, delegate(UnlockQuestsPopupManager p)
			{
				Child<InAppPurchaseProductButton>(p, "BuyAll", "_productType", InAppProduct.unlockAll, "_priceTextMesh", Child<tk2dTextMesh>(p, "Price"));
			});
			MenuItemController item = null;
			World.Load("MenuChooseLevel", delegate { item = Item(GameLevelId.GameLevel1); });
			item.View.OnBtnClick();
			Engine.Run(0.5f);
			Click(Object.FindObjectOfType<InAppPurchaseProductButton>());
			Engine.Run(0.5f);
			Assert.False(PopupManager.Instance.IsPopupOpened);
			Assert.Equal(GameLevelState.Start, Level(GameLevelId.GameLevel1).LevelState);
			Assert.Equal(0, Screws);
		}

		[Fact]
		public void TooFewScrewsOfferAScrewPackThatOpensTheRoomOnlyWhenPaid()
		{
			GameObject overlay = New();
			PremiumCurrencyController.Instance.AddCurrency(100);
			MenuItemController item = null;
			// Both loads use the same builder, so item refers to the entry from the latest load.
			Action map = delegate { item = Item(GameLevelId.GameWFF2); };
			World.Load("MenuChooseLevel", map);
			// With only 100 screws, OnBtnBuy shows the overlay at once and hides it a frame later
			// without a purchase. It is done twice to show that a failed try can be repeated.
			for (int i = 0; i < 2; i++)
			{
				item.View.OnBtnBuy();
				Assert.True(overlay.activeSelf);
				Engine.Step(Frame);
				Assert.False(overlay.activeSelf);
			}
			Assert.Equal(GameLevelState.Locked, Level(GameLevelId.GameWFF2).LevelState);
			Assert.Equal(100, Screws);

			// Back on the map later, the pack is paid for: the room opens once, for its price once.
			World.Load("MenuChooseLevel", map);
			UnityPurchasing.TestStore(true, string.Empty, string.Empty);
			item.View.OnBtnBuy();
			Engine.Step(Frame);
			Assert.False(overlay.activeSelf);
			Assert.Equal(GameLevelState.Start, Level(GameLevelId.GameWFF2).LevelState);
			// 100 held plus 10000 from the pack, minus 500 for the room, gives 9600.
			Assert.Equal(100 + 10000 - 500, Screws);
		}

		[Fact]
		public void StoreScrewPackIsNotStartedOfflineGrantsNothingUnpaidAndCanBeBoughtAgainWhenPaid()
		{
			GameObject overlay = New();
			World.Load("MenuMain", delegate { });
			Popup<StorePopupManager>(PopupId.CommonStore, delegate(StorePopupManager s)
			{
				Engine.SetField(s, "allBought", new object[] { World.Child(s.gameObject, "UnlockAllOffer") });
				Child<InAppPurchaseProductButton>(s, "Pack", "_productType", InAppProduct.ScrewPack1, "_priceTextMesh", Child<tk2dTextMesh>(s, "Price"));
			});
			PopupManager.Instance.ShowPopup(PopupId.CommonStore);
			Engine.Run(0.5f);
			InAppPurchaseProductButton pack = Object.FindObjectOfType<InAppPurchaseProductButton>();
			int bought = 0;
			Action<InAppProduct> onBought = delegate { bought++; };
			InAppController.OnPurchaseSuccesses += onBought;
			try
			{
				// Offline, the click shows no overlay, displays one native message and grants no
				// screws, even though the store pays.
				Application.TestOffline = true;
				UnityPurchasing.TestStore(true, string.Empty, string.Empty);
				pack.GetComponent<tk2dUIItem>().SimulateClick();
				Assert.False(overlay.activeSelf);
				Engine.Run(0.5f);
				Assert.Single(MobileNativeMessage.Shown);
				Assert.Equal(0, Screws);

				Application.TestOffline = false;
				// Online but unpaid: the overlay shows and then hides a frame later, with no
				// screws, no success event and no "hide 16" call.
				UnityPurchasing.TestStore(false, string.Empty, string.Empty);
				pack.GetComponent<tk2dUIItem>().SimulateClick();
				Assert.True(overlay.activeSelf);
				Engine.Step(Frame);
				Assert.False(overlay.activeSelf);
				Assert.Equal(0, Screws);
				Assert.Equal(0, bought);
				Assert.DoesNotContain("hide 16", Appodeal.Calls);

				// Two paid clicks in a row give 2000 screws, 1000 each, and two success events.
				// The collider is enabled again, the unlock-all offer stays and "hide 16" is
				// recorded.
				UnityPurchasing.TestStore(true, string.Empty, string.Empty);
				Click(pack);
				Click(pack);
				Assert.Equal(2000, Screws);
				Assert.Equal(2, bought);
				Assert.False(overlay.activeSelf);
				Assert.True(pack.GetComponent<Collider>().enabled);
				Assert.NotNull(GameObject.Find("UnlockAllOffer"));
				Assert.Contains("hide 16", Appodeal.Calls);
			}
			finally
			{
				InAppController.OnPurchaseSuccesses -= onBought;
			}
		}

		[Fact]
		public void MapUnlockButtonBuysTheFullGameOnlyWhenPaid()
		{
			GameObject overlay = New();
			LevelPreviewUnlockLevelButton button = null;
			World.Load("MenuChooseLevel", delegate
			{
				MenuChooseLevelPreview preview = World.Add<MenuChooseLevelPreview>("Level3", "_levelId", GameLevelId.GameLevel3);
				Engine.SetField(preview, "_hand", Child<tk2dSprite>(preview, "Hand"));
				Engine.SetField(preview, "_handWp", World.Child(preview.gameObject, "HandWp").transform);
				button = Child<LevelPreviewUnlockLevelButton>(preview, "Unlock", "_levelPreview", preview, "_productType", InAppProduct.unlockAll,
					"_priceLabel", Child<tk2dTextMesh>(preview, "Price"));
			});
			// An unpaid unlock keeps GameLevel3 locked, the button visible and ads active.
			Click(button);
			Assert.False(overlay.activeSelf);
			Assert.Equal(GameLevelState.Locked, Level(GameLevelId.GameLevel3).LevelState);
			Assert.True(button.gameObject.activeSelf);
			Assert.True(AdvertismentController.Instance.IsAdActive);

			UnityPurchasing.TestStore(true, string.Empty, string.Empty);
			Click(button);
			Assert.False(overlay.activeSelf);
			// A paid unlock-all opens all five listed levels, hides the button, sets
			// IsUnlockedAll, turns ads off and records "hide 16".
			foreach (GameLevelId id in new[] { GameLevelId.GameLevel1, GameLevelId.GameLevel2, GameLevelId.GameLevel3, GameLevelId.GameWFF2, GameLevelId.GameWFF3 })
				Assert.Equal(GameLevelState.Start, Level(id).LevelState);
			Assert.False(button.gameObject.activeSelf);
			Assert.True(InAppController.Instance.IsUnlockedAll);
			Assert.False(AdvertismentController.Instance.IsAdActive);
			Assert.Contains("hide 16", Appodeal.Calls);
		}

		[Fact]
		public void RestoreFindsNothingAndClosesTheOverlay()
		{
			GameObject overlay = New();
			InAppRestorePurchasesButton restore = null;
			World.Load("MenuMain", delegate { restore = World.Add<InAppRestorePurchasesButton>("Restore"); });
			// Restore with nothing bought closes the overlay and unlocks nothing.
			Click(restore);
			Engine.Run(0.5f);
			Assert.False(overlay.activeSelf);
			Assert.False(InAppController.Instance.IsUnlockedAll);
			Assert.Equal(GameLevelState.Locked, Level(GameLevelId.GameLevel3).LevelState);
		}

		[Fact]
		public void StorePricesReachThePriceLabelsWhenTheStoreAnswers()
		{
			New();
			// The store answers with "149,00 RUB" and currency "RUB"; the label is expected to
			// read "149 RUB", without the decimals.
			UnityPurchasing.TestStore(false, "149,00 RUB", "RUB");
			tk2dTextMesh price = null;
			World.Load("MenuMain", delegate
			{
				price = World.Add<tk2dTextMesh>("Price");
				World.Add<InAppPurchaseProductButton>("Pack", "_productType", InAppProduct.ScrewPack1, "_priceTextMesh", price);
			});
			Assert.NotEqual("149 RUB", price.text);

			// A new start of the game: the store controller wakes and connects to the store.
			typeof(InAppController).GetField("_inAppManager", Hidden).SetValue(null, null);
			typeof(InAppController).GetMethod("OnAwake", Hidden).Invoke(InAppController.Instance, null);
			Assert.Equal("149 RUB", price.text);
		}

		[Fact]
		public void FreeScrewsForARewardedAdWhenOneIsLoaded()
		{
			New();
			CoinsPrefab();
			StoreGetFreeScrews free = null;
			World.Load("MenuChooseLevel", delegate
			{
				Transform go = new GameObject("FreeScrews").transform;
				free = World.Add<StoreGetFreeScrews>(go.gameObject, "_sprite", Child<tk2dSprite>(go, "Sprite"), "_startScrewPos", World.Child(go.gameObject, "From").transform,
					"_endScrewPos", World.Child(go.gameObject, "To").transform);
			});
			// With no ad loaded, the free-screws collider is off.
			Engine.Run(0.2f);
			Assert.False(free.GetComponent<Collider>().enabled);

			// Once a rewarded video counts as loaded, 3 s are enough to enable the button; a click
			// and a frame then give 75 screws and a coins animation.
			Appodeal.TestLoadedAdTypes = Appodeal.REWARDED_VIDEO;
			Engine.Run(3f);
			Assert.True(free.GetComponent<Collider>().enabled);
			Click(free);
			Engine.Step(Frame);
			Assert.Equal(75, Screws);
			Assert.NotNull(GameObject.Find("CurrencyReceived(Clone)"));
		}

		[Fact]
		public void ALockedRoomIsPlayedOnceForARewardedAdWithNoAdOnTheWayBack()
		{
			New();
			// An interstitial is loaded as well, so the way back can be checked for the absence of
			// "show 1 default" while one is available.
			Appodeal.TestLoadedAdTypes = Appodeal.REWARDED_VIDEO | Appodeal.INTERSTITIAL;
			Popup<UnlockByAdsPopupManager>(PopupId.CommonPopupUnlockWFF2ByAds, delegate(UnlockByAdsPopupManager p)
			{
				Engine.SetField(p, "_adsButtonSprite", Child<tk2dSprite>(p, "AdsButton"));
			});
			MenuItemController item = null;
			World.Load("MenuChooseLevel", delegate { item = Item(GameLevelId.GameWFF2); });
			item.View.OnBtnClick();
			Engine.Run(0.5f);
			UnlockByAdsPopupManager popup = Object.FindObjectOfType<UnlockByAdsPopupManager>();
			Assert.Equal(13, popup.GetComponentInChildren<tk2dSprite>().spriteId);
			try
			{
				// The ad button leads to "show 128 unlock_wff" and loads the WFF room, yet the
				// level stays locked: the room is played only once.
				popup.UnlockByAdsBtnClick();
				Engine.Run(0.2f);
				Assert.Contains("show 128 unlock_wff", Appodeal.Calls);
				Assert.Equal("GameLevel2WFF", World.ActiveScene);
				Assert.Equal(GameLevelState.Locked, Level(GameLevelId.GameWFF2).LevelState);

				// Calls is cleared after the back button is made, so only calls from going back
				// are checked.
				WorkForAlmevexBackButton back = World.Add<WorkForAlmevexBackButton>("Back", "_levelId", LevelId.MenuChooseLevel, "_isLoadwithAd", true);
				Appodeal.Calls.Clear();
				Click(back);
				Engine.Step(Frame);
				Assert.Equal("MenuChooseLevel", World.ActiveScene);
				Assert.DoesNotContain("show 1 default", Appodeal.Calls);
			}
			finally
			{
				// IsRewarded is static, so it is reset here and the next test does not start with
				// it set.
				WorkForAlmevexBackButton.IsRewarded = false;
			}
		}

		/// <summary>
		/// Resets the private static _adShowedCnt to 0, puts GameLevel2 in Continue state, loads
		/// the given ad types, waits 60 s on the map and taps the level, which brings up the
		/// watch-ad popup for the callers. It returns the entry so a caller can tap it again.
		/// </summary>
		private static MenuItemController ContinueLevel2WithAdsLoaded(int adTypes)
		{
			New();
			typeof(MenuItemController).GetField("_adShowedCnt", Hidden).SetValue(null, 0);
			Level(GameLevelId.GameLevel2).LevelState = GameLevelState.Continue;
			Appodeal.TestLoadedAdTypes = adTypes;
			World.RegisterPopup<WatchADpopup>(PopupId.CommonPopupShowAds, "_adType", AdType.Nonskipable);
			MenuItemController item = null;
			World.Load("MenuChooseLevel", delegate { item = Item(GameLevelId.GameLevel2); });
			Engine.Run(60f);
			item.View.OnBtnClick();
			Engine.Run(0.5f);
			return item;
		}

		[Fact]
		public void WatchAdPopupBeforeALevelThenNoAdForAMinuteThenAnInterstitialOnTheWay()
		{
			ContinueLevel2WithAdsLoaded(Appodeal.NON_SKIPPABLE_VIDEO | Appodeal.INTERSTITIAL);
			// ShowAd, sent as a Unity message, leads to "show 256 default" and loads GameLevel2.
			Object.FindObjectOfType<WatchADpopup>().SendMessage("ShowAd");
			Engine.Run(0.2f);
			Assert.Contains("show 256 default", Appodeal.Calls);
			Assert.Equal("GameLevel2", World.ActiveScene);

			MenuItemController item = null;
			Action map = delegate { item = Item(GameLevelId.GameLevel2); };
			World.Load("MenuChooseLevel", map);
			Appodeal.Calls.Clear();
			// A tap straight after returning to the map loads the level with no show call at all.
			item.View.OnBtnClick();
			Engine.Run(0.2f);
			Assert.Equal("GameLevel2", World.ActiveScene);
			Assert.DoesNotContain(Appodeal.Calls, c => c.StartsWith("show"));

			World.Load("MenuChooseLevel", map);
			// After 60 s on the map the popup no longer appears; the tap records "show 1 default"
			// and loads the level.
			Engine.Run(60f);
			item.View.OnBtnClick();
			Engine.Run(0.2f);
			Assert.Null(Object.FindObjectOfType<WatchADpopup>());
			Assert.Contains("show 1 default", Appodeal.Calls);
			Assert.Equal("GameLevel2", World.ActiveScene);
		}

		[Fact]
		public void WatchAdPopupBuysTheFullVersionOnlyWhenPaidAndThenLevelsLoadWithoutAds()
		{
			MenuItemController item = ContinueLevel2WithAdsLoaded(Appodeal.NON_SKIPPABLE_VIDEO | Appodeal.INTERSTITIAL);
			WatchADpopup popup = Object.FindObjectOfType<WatchADpopup>();
			// Without payment, BuyFullVersion leaves the player on the map.
			popup.SendMessage("BuyFullVersion");
			Engine.Run(0.2f);
			Assert.Equal("MenuChooseLevel", World.ActiveScene);

			UnityPurchasing.TestStore(true, string.Empty, string.Empty);
			// Once paid, the level loads with no "show 256", and a later tap after 60 s on the map
			// shows no ad at all.
			popup.SendMessage("BuyFullVersion");
			Engine.Run(0.2f);
			Assert.Equal("GameLevel2", World.ActiveScene);
			Assert.DoesNotContain(Appodeal.Calls, c => c.StartsWith("show 256"));

			World.Load("MenuChooseLevel", delegate { item = Item(GameLevelId.GameLevel2); });
			Engine.Run(60f);
			Appodeal.Calls.Clear();
			item.View.OnBtnClick();
			Engine.Run(0.2f);
			Assert.Equal("GameLevel2", World.ActiveScene);
			Assert.DoesNotContain(Appodeal.Calls, c => c.StartsWith("show"));
		}

		[Fact]
		public void HackMenuOpensOnThe11thTapShowsTheAdStateAndItsButtonsDoWhatTheyName()
		{
			New();
			HackMenu hack = null;
			GameObject menu = null;
			tk2dTextMesh adState = null, rewarded = null;
			World.Load("MenuMain", delegate
			{
				hack = World.Add<HackMenu>("Hack");
				menu = World.Child(hack.gameObject, "Menu");
				Engine.SetField(hack, "_hackMenu", menu);
				adState = Child<tk2dTextMesh>(menu.transform, "AdStateLabel");
				rewarded = Child<tk2dTextMesh>(menu.transform, "RewardedLabel");
				Child<HackAdControllerState>(menu.transform, "AdState", "_label", adState);
				Child<HackAdState>(menu.transform, "Rewarded", "_trackedAd", AdType.Rewarded, "_label", rewarded);
				menu.SetActive(false);
			});
			// Ten taps keep the menu hidden; the eleventh opens it.
			for (int i = 0; i < 10; i++) hack.Btn_Open();
			Assert.False(menu.activeSelf);
			hack.Btn_Open();
			Assert.True(menu.activeSelf);
			// One frame lets the labels write their state: ads enabled and rewarded unavailable.
			Engine.Step(Frame);
			Assert.StartsWith("IsAdEnabled:True,CanShowAd:", adState.text);
			Assert.Equal("Rewarded is available:False", rewarded.text);

			// After these calls and one frame: 10000 screws, ads reported disabled, rewarded
			// available, and both "show 1 default" and "show 16 default" recorded.
			Appodeal.TestLoadedAdTypes = Appodeal.REWARDED_VIDEO;
			hack.Btn_Add10kScrews();
			hack.Btn_ShowInterstitial();
			hack.Btn_ShowTopBanner();
			Engine.Step(Frame);
			Assert.Equal(10000, Screws);
			Assert.StartsWith("IsAdEnabled:False,", adState.text);
			Assert.Equal("Rewarded is available:True", rewarded.text);
			Assert.Contains("show 1 default", Appodeal.Calls);
			Assert.Contains("show 16 default", Appodeal.Calls);

			// Buying the game opens GameLevel3 and completing level 1 marks it complete; Close
			// hides the menu again.
			hack.Btn_BuyGame();
			hack.Btn_CompleteLevel1();
			Assert.Equal(GameLevelState.Start, Level(GameLevelId.GameLevel3).LevelState);
			Assert.True(Level(GameLevelId.GameLevel1).IsComplete);
			hack.Btn_Close();
			Assert.False(menu.activeSelf);
		}
	}
}
