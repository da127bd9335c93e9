// J2 settings panel, J3 language, J44 screen layout.
using System;
using System.Globalization;
using System.Reflection;
using Assets.Scripts.Com;
using Com;
using Com.Device;
using Com.Localization;
using Com.MainMenu;
using Com.MenuChooseLevel;
using Com.Services;
using Map;
using SmartLocalization;
using Store;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
	public class LanguageLayoutTests
	{
		/// <summary>
		/// Every binding flag combined, so that reflection reaches private and static members such
		/// as `_instance`, `isFirstEntry` and `_isInit`, and the private nested data types.
		/// </summary>
		private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

		/// <summary>
		/// The tests compare the loaded culture's short code: for example "en" after a start on
		/// en-US, or "ru" after the Russian button is clicked.
		/// </summary>
		private static string Language { get { return LanguageManager.Instance.CurrentlyLoadedCulture.languageCode; } }

		// A new run of the app on a device of this language: the language controller and SmartLocalization start afresh, PlayerPrefs stay.
		private static void StartApp(string deviceCulture)
		{
			// Both the controller's singleton field and the manager's object are cleared, so the
			// controller added in the load below is a new one rather than the instance from an
			// earlier start in the same test.
			typeof(SingletonMonoBehaviour<LocalizationController>).GetField("_instance", Any).SetValue(null, null);
			UnityEngine.Object.DestroyImmediate(LanguageManager.Instance.gameObject);
			// The device culture is replaced only while the scene loads, and the finally block
			// puts the old one back even if loading throws.
			CultureInfo old = CultureInfo.CurrentUICulture;
			CultureInfo.CurrentUICulture = new CultureInfo(deviceCulture);
			try
			{
				World.Load("Logo", delegate
				{
					// The analytics object is created only when none exists, so calling StartApp
					// twice in one test does not add a second one.
					if (GoogleAnalyticsV4.getInstance() == null) new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();
					World.Add<LocalizationController>("LocalizationController");
				});
			}
			finally
			{
				CultureInfo.CurrentUICulture = old;
			}
		}

		// Scene data for a private serializable struct: name, value, name, value...
		private static object Data(Type owner, string type, params object[] fields)
		{
			// The nested type is private, so it is looked up with Any. The fields come in
			// name/value pairs and are read two at a time, so an odd count would read past the end
			// at `fields[i + 1]`.
			object data = Activator.CreateInstance(owner.GetNestedType(type, Any));
			for (int i = 0; i < fields.Length; i += 2) Engine.SetField(data, (string)fields[i], fields[i + 1]);
			return data;
		}

		private static LocalizationChangerButton LanguageButton(string code, out GameObject on)
		{
			on = new GameObject(code + "On");
			// The button gets its on-state and off-state objects. Only the on-state object is
			// handed back, since the test's asserts look at the on-states alone.
			return World.Add<LocalizationChangerButton>(code, "localizationCode", code, "onState", on, "offState", new GameObject(code + "Off"));
		}

		private static tk2dUIItem Button(GameObject target, string method)
		{
			// The item is named after the method it sends to the target on click, for example
			// "OpenSettings".
			return World.Add<tk2dUIItem>(method, "sendMessageTarget", target, "SendMessageOnClickMethodName", method);
		}

		[Fact]
		public void SettingsButtonsMoveTheCamerasAndTheFirstEntryLineSoundsOncePerRun()
		{
			World.New();
			// The static flag is set to true so that the first opening in this test counts as the
			// first entry of the run, whatever earlier tests left in it.
			typeof(MainMenuAuthorsController).GetField("isFirstEntry", Any).SetValue(null, true);
			MainMenuAuthorsController authors = null;
			Transform cameras = null, bottom = null, top = null;
			tk2dUIItem open = null, close = null;
			World.Load("MenuMain", delegate
			{
				cameras = new GameObject("Cameras").transform;
				bottom = new GameObject("Play").transform;
				top = new GameObject("Languages").transform;
				// The languages panel starts at zero scale. Opening the settings must grow it to
				// one and closing must shrink it back, while the play panel does the opposite.
				top.localScale = Vector3.zero;
				authors = World.Add<MainMenuAuthorsController>("Authors", "_cameras", cameras, "_bottomGUI", new[] { bottom }, "_topGUI", new[] { top });
				open = Button(authors.gameObject, "OpenSettings");
				close = Button(authors.gameObject, "CloseSettings");
			});

			// The output is captured across 1.5 s of running so the first-entry voice line can be
			// found in it.
			string log = World.Output(delegate { open.SimulateClick(); Engine.Run(1.5f); });
			Assert.True(authors.isSettingsOpened);
			Assert.Equal(15.36f, cameras.localPosition.y, 3);
			Assert.Equal(Vector3.zero, bottom.localScale);
			Assert.Equal(Vector3.one, top.localScale);
			Assert.Contains("Sounds.Settings.FirstEntry", log);

			// Half a second after the close click the panel still reports open. Only after a
			// further second is it closed, so the flag follows the end of the move, not the click.
			close.SimulateClick();
			Engine.Run(0.5f);
			Assert.True(authors.isSettingsOpened);
			Engine.Run(1f);
			Assert.False(authors.isSettingsOpened);
			Assert.Equal(0f, cameras.localPosition.y, 3);
			Assert.Equal(Vector3.one, bottom.localScale);
			Assert.Equal(Vector3.zero, top.localScale);

			// The static flag is not set again before this second opening, so it must play no
			// first-entry line.
			Assert.DoesNotContain("Sounds.Settings.FirstEntry", World.Output(delegate { open.SimulateClick(); Engine.Run(1.5f); }));
		}

		[Fact]
		public void LanguageButtonSwitchesTextsAndTheStoredChoiceWinsOverTheDeviceAtTheNextStart()
		{
			World.New();
			StartApp("en-US");
			Assert.Equal("en", Language);
			LocalizationChangerButton ru = null;
			GameObject ruOn = null, enOn = null, ruTitle = null, enTitle = null;
			tk2dTextMesh label = null;
			World.Load("MenuMain", delegate
			{
				ru = LanguageButton("ru", out ruOn);
				LanguageButton("en", out enOn);
				GameObject text = new GameObject("Bought");
				label = text.AddComponent<tk2dTextMesh>();
				World.Add<LocalizationLabel>(text, "_key", "Common.Bought", "_labels", new[] { label });
				ruTitle = new GameObject("TitleRu");
				enTitle = new GameObject("TitleEn");
				// For ru the swapper enables the Russian title and disables the English one. Under
				// en the reverse state is expected, as checked on the next assert after the load.
				World.Add<LocalizationObjectSwapper>("Title", "_data", new[] { Data(typeof(LocalizationObjectSwapper), "SwapperData",
					"languageCode", "ru", "enableObjects", new[] { ruTitle }, "disableObjects", new[] { enTitle }) });
			});
			Assert.Equal("Bought", label.text);
			Assert.True(enOn.activeSelf && !ruOn.activeSelf && enTitle.activeSelf && !ruTitle.activeSelf);

			// The click switches the language at once, with no frames run, and updates the label,
			// the on-states and the titles.
			ru.GetComponent<tk2dUIItem>().SimulateClick();
			Assert.Equal("ru", Language);
			Assert.Equal("Куплено", label.text);
			Assert.True(ruOn.activeSelf && !enOn.activeSelf && ruTitle.activeSelf && !enTitle.activeSelf);
			// Localized sounds are looked up under a folder named by the current language code.
			Assert.Contains("Sounds/ru/Sounds.Settings.FirstEntry", World.Output(delegate { SoundItemManager.PlayLocalizedSound("Sounds.Settings.FirstEntry"); }));

			// The device still reports en-US, yet the ru stored by the click is loaded.
			StartApp("en-US");
			Assert.Equal("ru", Language);
			Transform sign = null;
			World.Load("MenuChooseLevel", delegate
			{
				// The format data scales the object to 0.8 × 0.8 when the language is ru, which it
				// is at this point.
				sign = World.Add<LocalizationFormatting>("Sign", "_data", new[] { Data(typeof(LocalizationFormatting), "FormatData",
					"languageCode", "ru", "size", new Vector3(0.8f, 0.8f, 1f)) }).transform;
			});
			Assert.Equal(new Vector3(0.8f, 0.8f, 1f), sign.localScale);
			// English is loaded again at the end of the test.
			LanguageManager.Instance.ChangeLanguage("en");
		}

		[Fact]
		public void WithNoStoredChoiceTheDeviceLanguageIsTakenWhenSupportedElseRussianForItsNeighbours()
		{
			World.New();
			// A supported device language is both loaded and stored. uk-UA loads ru but stores
			// nothing, and fr-FR falls back to en and also stores nothing.
			StartApp("ru-RU");
			Assert.Equal("ru", Language);
			Assert.Equal("ru", PlayerPrefs.GetString("LocaliztionCode"));

			World.New();
			StartApp("uk-UA");
			Assert.Equal("ru", Language);
			Assert.Equal(string.Empty, PlayerPrefs.GetString("LocaliztionCode"));

			World.New();
			StartApp("fr-FR");
			Assert.Equal("en", Language);
			Assert.Equal(string.Empty, PlayerPrefs.GetString("LocaliztionCode"));
		}

		[Fact]
		public void AMissingKeyGivesNoTextAndEveryKeyTheCodeBuildsHasTextInBothLanguages()
		{
			World.New();
			tk2dTextMesh label = null;
			World.Load("MenuMain", delegate
			{
				GameObject text = new GameObject("Label");
				label = text.AddComponent<tk2dTextMesh>();
				// The label is preset so the test can show that a missing key leaves the existing
				// text as it is rather than blanking it.
				label.text = "Play";
				World.Add<LocalizationLabel>(text, "_key", "No.Such.Key", "_labels", new[] { label });
			});
			foreach (string code in new[] { "ru", "en" })
			{
				string log = World.Output(delegate { LanguageManager.Instance.ChangeLanguage(code); });
				Assert.Null(LanguageManager.Instance.GetTextValue("No.Such.Key"));
				Assert.Equal("Play", label.text);
				Assert.Contains("Null localization for key: No.Such.Key", log);

				// Every achievement's title and description keys must resolve to non-empty text in
				// both languages.
				foreach (AchievementId id in Enum.GetValues(typeof(AchievementId)))
				{
					Assert.False(string.IsNullOrEmpty(LanguageManager.Instance.GetTextValue(AchievementDictionary.GetAchivement(id).TitleLocalizationKey)));
					Assert.False(string.IsNullOrEmpty(LanguageManager.Instance.GetTextValue(AchievementDictionary.GetAchivement(id).DescriptionLocalizationKey)));
				}
				foreach (InternetConnection.InternetFailedMessageType type in Enum.GetValues(typeof(InternetConnection.InternetFailedMessageType)))
				{
					// The key is built from the enum name, for example
					// "InternetConnection.Dialog." followed by the type. The value none is left
					// out of the check.
					if (type != InternetConnection.InternetFailedMessageType.none)
						Assert.False(string.IsNullOrEmpty(LanguageManager.Instance.GetTextValue("InternetConnection.Dialog." + type)));
				}
			}
		}

		[Fact]
		public void ScreenShapeSortsTheDeviceAndThePlatformControllersPlaceTheMenus()
		{
			FieldInfo init = typeof(ScreenResolutionController).GetField("_isInit", Any);
			// The init flag is reset after each resolution change so that Device classifies the
			// new screen instead of returning the result from before.
			Func<int, int, ScreenResolutionController.DeviceResolution> detect = delegate(int w, int h)
			{
				Screen.SetResolution(w, h, true);
				init.SetValue(null, false);
				return ScreenResolutionController.Device;
			};
			try
			{
				// By width to height: 1024×768 is 1.333 and gives iPad, 1340×1000 is 1.34 and
				// gives iPhone, 960×640 is 1.5 and still gives iPhone, and 1510×1000 is 1.51 and
				// gives iPhoneWide.
				Assert.Equal(ScreenResolutionController.DeviceResolution.iPad, detect(1024, 768));
				Assert.Equal(ScreenResolutionController.DeviceResolution.iPhone, detect(1340, 1000));
				Assert.Equal(ScreenResolutionController.DeviceResolution.iPhone, detect(960, 640));
				Assert.Equal(ScreenResolutionController.DeviceResolution.iPhoneWide, detect(1510, 1000));

				foreach (bool wide in new[] { false, true })
				{
					World.New();
					// 2048×1536 (1.333) is the iPad case and 1920×1080 (1.778) the wide one.
					detect(wide ? 1920 : 2048, wide ? 1080 : 1536);
					// The timeout is reset first so the change to NeverSleep can only come from
					// KeepScreenActive.
					Screen.sleepTimeout = SleepTimeout.SystemSetting;
					Transform quest = null, preview = null;
					tk2dUIScrollableArea area = null;
					World.Load("MenuMain", delegate
					{
						quest = new GameObject("Quest").transform;
						World.Add<MainMenuPlatformController>("Platform", "_questTitle", quest, "_fixikiTitle", new GameObject("Fixiki").transform);
						preview = new GameObject("Level1").transform;
						World.Add<MenuChooseLevelPlatformController>("MapPlatform", "_levelPreviews", new[] { preview });
						GameObject camera = new GameObject("Camera", typeof(Camera), typeof(tk2dCamera));
						area = World.Add<tk2dUIScrollableArea>("Scroll", "_contentLength", 30f);
						World.Add<DevicePlatformController>("DevicePlatform", "_mainCamera", camera, "_scrollableArea", area);
						World.Add<KeepScreenActive>("KeepScreen");
					});
					Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
					Assert.Equal(wide ? new Vector3(1.1f, 1.3f, 0f) : Vector3.zero, quest.localPosition);
					Assert.Equal(wide ? new Vector3(1.3f, 1.3f, 1f) : Vector3.one, quest.localScale);
					Assert.Equal(wide ? -0.3f : 0f, preview.localPosition.y);
					// On the wide screen the scroll content grows from 30 to 31.28.
					Assert.Equal(wide ? 31.28f : 30f, area.ContentLength, 3);
				}
			}
			finally
			{
				// The test resolution is restored and the cache flag cleared, so later tests
				// classify the screen again.
				Screen.SetResolution(1920, 1080, true);
				init.SetValue(null, false);
			}
		}

		[Fact]
		public void CameraCutterLeavesTheBannerStripUntilAPurchaseTurnsAdsOff()
		{
			World.New();
			tk2dCamera camera = null;
			World.Load("MenuMain", delegate
			{
				camera = World.Add<tk2dCamera>(new GameObject("Camera", typeof(Camera)));
				World.Add<CameraCutter>("Cutter", "cameras", new[] { camera });
			});
			// Without a purchase the view starts 13% up the screen and covers the remaining 87%,
			// and the pixels per meter, 87, scale with that 0.87 height.
			Assert.Equal(new Rect(0f, 0.13f, 1f, 0.87f), camera.CameraSettings.rect);
			Assert.Equal(87f, camera.CameraSettings.orthographicPixelsPerMeter);

			World.StoreOverlay();
			// The test store is set to succeed with a price of 75 RUB, so buying the screw pack
			// completes within the 0.2 s run below.
			UnityPurchasing.TestStore(true, "75", "RUB");
			InAppController.PurchaseProduct(InAppProduct.ScrewPack1);
			Engine.Run(0.2f);
			// After the purchase the camera covers the full screen again at 100 pixels per meter.
			Assert.Equal(new Rect(0f, 0f, 1f, 1f), camera.CameraSettings.rect);
			Assert.Equal(100f, camera.CameraSettings.orthographicPixelsPerMeter);
		}
	}
}
