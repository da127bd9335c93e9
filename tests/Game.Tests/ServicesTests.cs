// J39 statistics, J40 push notifications, J41 rate and vote, J42 parental control, url button and touch effect.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.SimpleAndroidNotifications;
using Com;
using Com.Game;
using Com.GameWFF;
using Com.MenuChooseLevel;
using Com.Services.Statistics;
using Com.Services.Statistics.Modules;
using Com.Services.Statistics.Modules.Buttons;
using Com.Services.Voting;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace Game.Tests
{
	/// <summary>
	/// Tests for analytics hits, push reminders, the rate popup, parental control, the URL button
	/// and the touch effect. Each test starts a fresh world with World.New and reads its results
	/// from the recorded analytics hits, Engine.OpenedUrls and NotificationManager.Scheduled.
	/// </summary>
	public class ServicesTests
	{
		/// <summary>
		/// The store address a five-star rating is expected to open, compared as it stands with
		/// Engine.OpenedUrls.
		/// </summary>
		private const string StorePage = "market://details?id=com.example.app";

		// The first scene's services object: the analytics component and the session keeper that holds it.
		private static StatisticService Services()
		{
			// Reuses a StatisticService already in the scene, so calling this twice in one world
			// adds no second one; only when none exists is a "Services" object made, with a
			// GoogleAnalyticsV4 component put into its componentAnalitycs field.
			StatisticService service = Object.FindObjectOfType<StatisticService>();
			if (service == null)
			{
				GameObject go = new GameObject("Services");
				service = World.Add<StatisticService>(go, "componentAnalitycs", go.AddComponent<GoogleAnalyticsV4>());
			}
			return service;
		}

		/// <summary>
		/// A prefix match, so "event FirstStart" also counts any longer FirstStart event, and a hit
		/// must match from its first character.
		/// </summary>
		private static int Hits(string prefix)
		{
			return GoogleAnalyticsV4.Hits.Count(h => h.StartsWith(prefix));
		}

		/// <summary>
		/// fields holds name and value pairs: each even entry is a field name and the entry after
		/// it is the value set through Engine.SetField. An odd count would read past the end of the
		/// array.
		/// </summary>
		private static void Set(object target, params object[] fields)
		{
			for (int i = 0; i < fields.Length; i += 2) Engine.SetField(target, (string)fields[i], fields[i + 1]);
		}

		private static tk2dUIItem Item(string name)
		{
			return GameObject.Find(name).GetComponent<tk2dUIItem>();
		}

		/// <summary>
		/// Registers a builder under "GUI/Popups/&lt;id&gt;" that makes a root named after the id
		/// with a "Window" child, adds T, points its _window at that child, then lets build wire
		/// the rest. Instances are looked up later as "&lt;id&gt;(Clone)", the name Unity gives an
		/// instantiated copy.
		/// </summary>
		private static void RegisterPopup<T>(PopupId id, Action<T, GameObject> build) where T : AbstractPopupScreen
		{
			Engine.RegisterPrefab("GUI/Popups/" + id, delegate
			{
				GameObject popup = new GameObject(id.ToString());
				GameObject window = World.Child(popup, "Window");
				T screen = popup.AddComponent<T>();
				Set(screen, "_window", window.transform);
				build(screen, window);
				return popup;
			});
		}

		// The rate popup: five stars, the text input, send (its click message names SendButtonPressed) and cancel.
		private static void RegisterRate()
		{
			RegisterPopup<PopupVoting>(PopupId.CommonRate, delegate(PopupVoting popup, GameObject window)
			{
				List<tk2dUIItem> stars = new List<tk2dUIItem>();
				List<GameObject> filled = new List<GameObject>();
				// Star1..Star5 and Filled1..Filled5 are added in the same order, so index i in
				// stars and in filledStars refers to the same star; the tests click the stars by
				// these names.
				for (int i = 1; i <= 5; i++)
				{
					stars.Add(World.Child(window, "Star" + i).AddComponent<tk2dUIItem>());
					filled.Add(World.Child(window, "Filled" + i));
				}
				tk2dUIItem send = World.Child(window, "Send").AddComponent<tk2dUIItem>();
				Set(send, "sendMessageTarget", popup.gameObject, "SendMessageOnClickMethodName", "SendButtonPressed");
				Set(popup, "stars", stars, "filledStars", filled, "sendButton", send.transform, "input", World.Child(window, "Input").AddComponent<tk2dUITextInput>(),
					"sendButtonDisabled", World.Child(window, "SendDisabled").transform, "cancelButton", World.Add<PopupCloseButton>(World.Child(window, "Cancel")).transform);
			});
		}

		/// <summary>
		/// Yes carries the accepting button and No a plain close button, so the No path below
		/// closes the popup without accepting.
		/// </summary>
		private static void RegisterPushRequest()
		{
			RegisterPopup<PopupPushRequest>(PopupId.CommonPushRequest, delegate(PopupPushRequest popup, GameObject window)
			{
				World.Add<PopupPushRequestYesButton>(World.Child(window, "Yes"));
				World.Add<PopupCloseButton>(World.Child(window, "No"));
			});
		}

		#region J39 statistics

		[Fact]
		public void RoomStartAndButtonEventsReachTheAnalytics()
		{
			World.New();
			Services();
			SendStatisticButton button = null;
			World.Load("GameLevel2WFF", delegate
			{
				World.Add<WFFGameLevelStatistic>("Statistic");
				// The button has category Map, action tap_facebook and value 1 but no label, which
				// is why the expected hit has two spaces between its pipes: "Map | tap_facebook |
				// | 1".
				button = World.Add<SendStatisticButton>("Facebook", "CategoryName", "Map", "EventAction", "tap_facebook", "EventValue", 1);
			});
			// One frame lets the room statistic send its start hit, which must appear exactly
			// once.
			Engine.Step(1f / 30f);
			Assert.Equal(1, Hits("event game | start | fixijob2 | 0"));

			button.GetComponent<tk2dUIItem>().SimulateClick();
			Assert.Equal(1, Hits("event Map | tap_facebook |  | 1"));
		}

		[Fact]
		public void QuestObjectCompletionsAreTimedExceptGroupsAndSequences()
		{
			World.New();
			Services();
			// The two objects differ only in their name and Index; only the flashlight's timing
			// hit is expected, so Assert.Single fails if the sequenceLamp object were timed as
			// well.
			TapQuestObject flashlight = null, sequence = null;
			World.Load("GameLevel1", delegate
			{
				GameObject level = new GameObject("Level");
				level.AddComponent<GameSceneSerializationController>();
				World.Add<BaseQuestManager>(level, "GameLevelId", GameLevelId.GameLevel1, "_gameWorldCamera", new GameObject("World").AddComponent<GameQuestCamera>(),
					"_guiCamera", new GameObject("Gui").AddComponent<tk2dUICamera>());
				flashlight = World.Add<TapQuestObject>("QuestObjectFlashligth", "Index", "QuestObjectFlashligth");
				sequence = World.Add<TapQuestObject>("sequenceLamp", "Index", "QuestObjectFlashligthOff");
				World.Add<GameLevelStatistic>("Statistic");
				World.Add<RoomScrollableArea>("Room", "_mainCamera", new GameObject("Camera").AddComponent<tk2dCamera>(), "_scrollableArea", level.AddComponent<tk2dUIScrollableArea>());
			});
			// The two seconds of play before the taps become the timed value, which the pattern
			// accepts from 1900 to 2099.
			Engine.Run(2f);
			// What a tap on their scene objects does.
			flashlight.Action();
			sequence.Action();
			string timing = Assert.Single(GoogleAnalyticsV4.Hits, h => h.StartsWith("timing"));
			Assert.Matches(@"^timing Quest Objects Action \| (19\d\d|20\d\d) \| GameLevel1 \| QuestObjectFlashligth$", timing);
		}

		[Fact]
		public void FirstStartIsLoggedOnceAndRememberedAfterAQuit()
		{
			World.New();
			Services();
			StatisticController.Instance.CheckFirstStart();
			StatisticController.Instance.CheckFirstStart();
			Assert.Equal(1, Hits("event FirstStart | Start"));

			// persistentDataPath is kept across the quit and handed to Engine.Reset, so whatever
			// the first start saved is read again; the absence of a FirstStart hit afterwards
			// shows it was remembered.
			string data = Application.persistentDataPath;
			Engine.Quit();
			Engine.Reset(data);
			StatisticController.Instance.CheckFirstStart();
			Assert.Equal(0, Hits("event FirstStart"));
		}

		[Fact]
		public void OnlyAPauseOfMoreThan30SecondsStartsANewSession()
		{
			World.New();
			StatisticService service = Services();
			Engine.Step(1f / 30f);
			// The baseline is taken after the first frame, so any session start sent while the
			// services wake is not counted against the pauses below.
			int sessions = Hits("session start");

			// A quit followed at once by Pause(false) is a short pause, and the count must not
			// change.
			Engine.Quit();
			Engine.Pause(false);
			Assert.Equal(sessions, Hits("session start"));

			// The game reads the wall clock: the pause began 31 s ago.
			Engine.Quit();
			// timeOfPauseStarted is private, so reflection sets it to 31 s before now, one second
			// past the 30 s limit the test name gives.
			Engine.SetField(service, "timeOfPauseStarted", DateTime.Now.AddSeconds(-31));
			Engine.Pause(false);
			Assert.Equal(sessions + 1, Hits("session start"));
		}

		#endregion

		#region J40 push notifications

		[Fact]
		public void PushRequestYesSchedulesTheReturnsNoLeavesThemOffAndPausesRescheduleThem()
		{
			World.New();
			Services();
			RegisterPushRequest();
			World.Load("MenuChooseLevel", delegate { });
			PushController push = PushController.Instance;
			Assert.False(push.IsAvailibale);

			PopupManager.Instance.ShowPopup(PopupId.CommonPushRequest);
			// Answering No closes the popup after the half-second close, schedules nothing and
			// leaves the controller unavailable.
			Item("No").SimulateClick();
			Engine.Run(0.5f);
			Assert.False(PopupManager.Instance.IsPopupOpened);
			Assert.False(push.IsAvailibale);
			Assert.Empty(NotificationManager.Scheduled);

			PopupManager.Instance.ShowPopup(PopupId.CommonPushRequest);
			Item("Yes").SimulateClick();
			Engine.Run(0.5f);
			Assert.True(push.IsAvailibale);
			// Yes schedules four reminders whose delays, rounded to whole days, must be 1, 3, 7
			// and 14 in that order.
			Assert.Equal(new[] { 1, 3, 7, 14 }, NotificationManager.Scheduled.Select(n => (int)Math.Round(n.Delay.TotalDays)));
			// There are two open_window hits, one for each showing of the request, but only one
			// tap_ok_button, because only the second showing was answered Yes.
			Assert.Equal(2, Hits("event Push | open_window"));
			Assert.Equal(1, Hits("event Push | tap_ok_button"));

			// Pause(false), Quit and Pause(false) must leave the list empty, then holding 4
			// reminders, then empty again.
			Engine.Pause(false);
			Assert.Empty(NotificationManager.Scheduled);
			Engine.Quit();
			Assert.Equal(4, NotificationManager.Scheduled.Count);
			Engine.Pause(false);
			Assert.Empty(NotificationManager.Scheduled);
		}

		[Fact]
		public void AfterARoomThePushRequestOrTheRatePopupComesOnlyWhenDue()
		{
			World.New();
			Services();
			RegisterRate();
			RegisterPushRequest();
			RegisterPopup<WFFDonePopupManager>(PopupId.CommonWffDone, delegate(WFFDonePopupManager popup, GameObject window)
			{
				Set(popup, "_boltCountLabel", World.Child(window, "Bolts").AddComponent<tk2dTextMesh>(), "_closeButtonCollider", World.Child(window, "Close").AddComponent<BoxCollider>());
			});
			// One entry for each room played in turn: push request, rate, push request, then
			// nothing. null means neither popup exists after the done popup is hidden.
			string[] expected = { "CommonPushRequest", "CommonRate", "CommonPushRequest", null };
			foreach (string popup in expected)
			{
				World.Load("GameLevel1WFF", delegate { });
				PopupManager.Instance.ShowPopup(PopupId.CommonWffDone);
				Engine.Step(1f / 30f);
				PopupManager.Instance.HidePopup();
				Engine.Run(0.5f);
				// Rate is checked first, so if both popups existed the result would read
				// CommonRate.
				string shown = GameObject.Find("CommonRate(Clone)") != null ? "CommonRate" : GameObject.Find("CommonPushRequest(Clone)") != null ? "CommonPushRequest" : null;
				Assert.Equal(popup, shown);
				PopupManager.Instance.HidePopup();
				Engine.Run(0.5f);
				Assert.Equal("MenuChooseLevel", World.ActiveScene);
			}
		}

		#endregion

		#region J41 rate and vote

		[Fact]
		public void RatePopupSendsFourOrFiveStarsToTheStoreAndFewerToTheFeedbackMail()
		{
			World.New();
			Services();
			RegisterRate();
			World.Load("MenuChooseLevel", delegate { });
			PopupManager.Instance.ShowPopup(PopupId.CommonRate);
			// A five-star tap opens only the store page, turns voting off, closes the popup and
			// logs one tap_5_smile hit.
			Item("Star5").SimulateClick();
			Engine.Run(0.5f);
			Assert.Equal(new[] { StorePage }, Engine.OpenedUrls);
			Assert.False(RateController.Instance.IsVotingAvailibale.Value);
			Assert.False(PopupManager.Instance.IsPopupOpened);
			Assert.Equal(1, Hits("event Vote | tap_5_smile"));

			World.New();
			RegisterRate();
			World.Load("MenuChooseLevel", delegate { });
			PopupManager.Instance.ShowPopup(PopupId.CommonRate);
			Item("Star2").SimulateClick();
			// Two stars open no URL. After 1.1 s the input is at full scale and no active object
			// named Send is found.
			Engine.Run(1.1f);
			Assert.Empty(Engine.OpenedUrls);
			Assert.Equal(Vector3.one, GameObject.Find("Input").transform.localScale);
			Assert.Null(GameObject.Find("Send"));

			// Once text is typed Send must be active again, because Item finds it by name and
			// GameObject.Find returns only active objects.
			GameObject.Find("Input").GetComponent<tk2dUITextInput>().Text = "The lamp level is too hard";
			Item("Send").SimulateClick();
			Engine.Run(0.5f);
			// Sending opens one mailto address with the typed text percent-encoded, spaces as %20,
			// and also ends voting and closes the popup.
			Assert.StartsWith("mailto:feedback@studio.example?subject=", Engine.OpenedUrls.Single());
			Assert.Contains("The%20lamp%20level%20is%20too%20hard", Engine.OpenedUrls.Single());
			Assert.False(RateController.Instance.IsVotingAvailibale.Value);
			Assert.False(PopupManager.Instance.IsPopupOpened);
		}

		[Fact]
		public void SettingsVoteButtonOpensTheStorePage()
		{
			World.New();
			Services();
			VotingButton vote = null;
			World.Load("MenuMain", delegate { vote = World.Add<VotingButton>("Vote"); });
			vote.GetComponent<tk2dUIItem>().SimulateClick();
			Assert.Equal(new[] { ServicesIds.VotingURL }, Engine.OpenedUrls);
			Assert.Equal(1, Hits("event Settings | tap_vote_button"));
		}

		#endregion

		#region J42 parental control, url button, touch effect

		[Fact]
		public void ParentalControlPassesOnlyWhenItsThreeButtonsAreTappedInOrder()
		{
			World.New();
			// Ten buttons, Digit0 to Digit9, so every digit the popup can ask for has a button
			// with a name the test can find.
			RegisterPopup<PopupParentalControl>(PopupId.CommonParentalControl, delegate(PopupParentalControl popup, GameObject window)
			{
				List<tk2dUIItem> buttons = new List<tk2dUIItem>();
				for (int i = 0; i < 10; i++) buttons.Add(World.Child(window, "Digit" + i).AddComponent<tk2dUIItem>());
				Set(popup, "_buttons", buttons, "_questionLabel", World.Child(window, "Question").AddComponent<tk2dTextMesh>());
			});
			World.Load("MenuChooseLevel", delegate { });
			int passed = 0;
			// SetAction takes a static callback that counts passes; it is cleared at the end so it
			// does not carry into other tests.
			PopupParentalControl.SetAction(delegate { passed++; });
			PopupManager.Instance.ShowPopup(PopupId.CommonParentalControl);
			PopupParentalControl parental = Object.FindObjectOfType<PopupParentalControl>();
			// _answer is private; reflection reads the digit order the popup expects.
			FieldInfo answer = typeof(PopupParentalControl).GetField("_answer", BindingFlags.Instance | BindingFlags.NonPublic);

			// The order the question label asks for.
			List<int> asked = new List<int>((List<int>)answer.GetValue(parental));
			// Tapping the three asked digits in reverse must not pass and must leave the popup
			// open.
			for (int i = 2; i >= 0; i--) Item("Digit" + asked[i]).SimulateClick();
			Engine.Run(0.5f);
			Assert.Equal(0, passed);
			Assert.True(PopupManager.Instance.IsPopupOpened);

			// _answer is read again and copied after the failed try, so the second attempt follows
			// whatever order the popup holds at that moment.
			asked = new List<int>((List<int>)answer.GetValue(parental));
			foreach (int digit in asked) Item("Digit" + digit).SimulateClick();
			Engine.Run(0.5f);
			Assert.Equal(1, passed);
			Assert.False(PopupManager.Instance.IsPopupOpened);
			PopupParentalControl.SetAction(null);
		}

		[Fact]
		public void FacebookButtonOpensItsUrlButNotWhenThePressBecameAMapScroll()
		{
			World.New();
			FacebookButton facebook = null;
			World.Load("MenuChooseLevel", delegate { facebook = World.Add<FacebookButton>("Facebook", "_url", "https://facebook.com/example"); });
			tk2dUIItem item = facebook.GetComponent<tk2dUIItem>();
			item.SimulateClick();
			Assert.Equal(new[] { "https://facebook.com/example" }, Engine.OpenedUrls);

			// A press, then the finger drags the map (its scroll starts), then the release.
			Raise(typeof(tk2dUIItem), item, "OnDown");
			// The map's scroll event is static, so the target is null; true marks the scroll as
			// started between the press and the release.
			Raise(typeof(MenuChooseLevelScroll), null, "OnScroll", true);
			Raise(typeof(tk2dUIItem), item, "OnClick");
			// Still one URL: a release that follows a scroll must not open the page again.
			Assert.Single(Engine.OpenedUrls);
		}

		/// <summary>
		/// Invokes the delegate stored in the private field named evt, on target, or on the static
		/// field when target is null. The event needs a subscriber, because the field's value is
		/// cast and invoked directly.
		/// </summary>
		private static void Raise(Type type, object target, string evt, params object[] args)
		{
			FieldInfo field = type.GetField(evt, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
			((Delegate)field.GetValue(target)).DynamicInvoke(args);
		}

		[Fact]
		public void ATapShowsTheTouchEffectFromItsPoolExceptUnderAPopup()
		{
			World.New();
			World.RegisterPopup<PopupScreenWindow>(PopupId.CommonStore);
			Engine.RegisterPrefab("FX/TouchEffect", delegate
			{
				GameObject fx = new GameObject("TouchEffect");
				World.Add<TouchEffect>(fx, "_innerSprite", World.Child(fx, "Inner").AddComponent<tk2dSprite>(), "_outerSprite", World.Child(fx, "Outer").AddComponent<tk2dSprite>());
				return fx;
			});
			World.Load("MenuChooseLevel", delegate
			{
				World.Add<TouchEffectContoller>("TouchEffects", "_camera", new GameObject("Camera").AddComponent<Camera>(), "_touchEffectPrefab", Resources.Load("FX/TouchEffect"));
			});
			Engine.Step(1f / 30f);
			Assert.Null(Object.FindObjectOfType<TouchEffect>());

			// A tap at 1440,540 must place an effect at z -90 with x above 4. After half a second
			// the effect is switched off but not destroyed, because the same object is checked
			// again later.
			Engine.Tap(new Vector2(1440f, 540f));
			TouchEffect effect = Object.FindObjectOfType<TouchEffect>();
			Assert.Equal(-90f, effect.transform.position.z);
			Assert.True(effect.transform.position.x > 4f);
			Engine.Run(0.5f);
			Assert.False(effect.gameObject.activeSelf);

			// The next tap, at 960,540, reactivates that same object at x 0 to three decimals, and
			// only one TouchEffect exists, so the pool reuses it.
			Engine.Tap(new Vector2(960f, 540f));
			Assert.True(effect.gameObject.activeSelf);
			Assert.Equal(0f, effect.transform.position.x, 3);
			Assert.Single(Object.FindObjectsOfType<TouchEffect>());
			Engine.Run(0.5f);

			// With the store popup covering the screen, a tap leaves the effect switched off.
			PopupManager.Instance.ShowPopup(PopupId.CommonStore);
			Engine.Tap(new Vector2(960f, 540f));
			Assert.False(effect.gameObject.activeSelf);
		}

		#endregion
	}
}
