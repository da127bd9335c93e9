// J1 start and main menu, J5 scene buttons, J6 popups.
using System.Reflection;
using Com;
using Com.Logo;
using Com.MainMenu;
using Com.Scenes;
using Map;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Tests for the logo, the main menu greeting and idle line, the level-changer button and the
	/// popup stack; spoken lines are checked in the text that World.Output captures.
	/// </summary>
	public class StartTests
	{
		/// <summary>
		/// Created by MenuMain and used by the idle test to open and close the settings.
		/// </summary>
		private static MainMenuAuthorsController _authors;

		private static void Logo()
		{
			GameObject logo = new GameObject("Logo");
			World.Add<LogoInit>(logo, "_animator", logo.AddComponent<Animator>(), "_pixelsAnimator", logo.AddComponent<CytanexPixelsAnimation>());
		}

		private static void MenuMain()
		{
			_authors = World.Add<MainMenuAuthorsController>("Authors", "_cameras", new GameObject("Cameras").transform);
			World.Add<MainMenuController>("MainMenu", "authors", _authors);
		}

		private static void NewRun()
		{
			World.New();
			// firstEntry is private and static; it is set to true so each run starts as a first
			// entry and greets.
			typeof(MainMenuController).GetField("firstEntry", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
			// MenuMain is registered as that scene's builder, so the load the logo triggers also
			// gets the menu controllers.
			Engine.RegisterScene("MenuMain", MenuMain);
		}

		[Fact]
		public void LogoLoadsTheMainMenuAfterTwoSecondsWhichGreetsOncePerRun()
		{
			NewRun();
			string log = World.Output(delegate
			{
				World.Load("Logo", Logo);
				// At 1.8 s the logo is still showing; the extra 0.5 s passes the two-second mark,
				// after which MenuMain is active and its greeting is in the log.
				Engine.Run(1.8f);
				Assert.Equal("Logo", World.ActiveScene);
				Engine.Run(0.5f);
			});
			Assert.Equal("MenuMain", World.ActiveScene);
			Assert.Contains("Sounds.MainMenu.Entry_0", log);

			// A second load in the same run must not greet again.
			string again = World.Output(delegate { World.Load("MenuMain", MenuMain); });
			Assert.DoesNotContain("Sounds.MainMenu.Entry_0", again);
		}

		[Fact]
		public void IdleLineWaitsWhileAPopupOrTheSettingsAreOpen()
		{
			NewRun();
			World.RegisterPopup<PopupScreenWindow>(PopupId.CommonRate);
			World.Load("MenuMain", MenuMain);
			// Twenty seconds with a popup open, then twenty with the settings open, must both pass
			// without the idle line; after the settings close, 16.5 s is enough for it to play.
			PopupManager.Instance.ShowPopup(PopupId.CommonRate);
			Assert.DoesNotContain("Sounds.MainMenu.Idle_0", World.Output(delegate { Engine.Run(20f); }));

			PopupManager.Instance.HidePopup();
			_authors.OpenSettings();
			Assert.DoesNotContain("Sounds.MainMenu.Idle_0", World.Output(delegate { Engine.Run(20f); }));

			_authors.CloseSettings();
			Assert.Contains("Sounds.MainMenu.Idle_0", World.Output(delegate { Engine.Run(16.5f); }));
		}

		[Fact]
		public void LevelChangerButtonLoadsItsScene()
		{
			World.New();
			LevelChangerButton button = null;
			World.Load("MenuMain", delegate { button = World.Add<LevelChangerButton>("ToMap", "_levelId", LevelId.MenuChooseLevel); });
			button.GetComponent<tk2dUIItem>().SimulateClick();
			Engine.Step(1f / 30f);
			Assert.Equal("MenuChooseLevel", World.ActiveScene);
		}

		[Fact]
		public void PopupsShowStackHideAndAreClearedBySceneLoad()
		{
			World.New();
			World.RegisterPopup<PopupScreenWindow>(PopupId.CommonRate);
			World.RegisterPopup<PopupScreenWindow>(PopupId.CommonStore);
			World.Load("MenuMain", delegate { });
			// INVENTORY serves as the "nothing seen yet" value for both event results.
			PopupId shown = PopupId.INVENTORY, hidden = PopupId.INVENTORY;
			System.Action<PopupId> onShow = delegate(PopupId id) { shown = id; };
			System.Action<PopupId> onHide = delegate(PopupId id) { hidden = id; };
			PopupManager.OnPopupShow += onShow;
			PopupManager.OnPopupHide += onHide;
			try
			{
				PopupManager.Instance.ShowPopup(PopupId.CommonRate);
				Assert.True(PopupManager.Instance.IsPopupOpened);
				Assert.Equal(PopupId.CommonRate, shown);
				Assert.NotNull(GameObject.Find("CommonRate(Clone)"));

				// A second popup stacks on the first: one hide removes CommonStore but leaves a
				// popup open.
				PopupManager.Instance.ShowPopup(PopupId.CommonStore);
				Engine.Run(0.5f);
				Assert.Equal(PopupId.CommonStore, shown);
				PopupManager.Instance.HidePopup();
				Engine.Run(0.5f);
				Assert.Equal(PopupId.CommonStore, hidden);
				Assert.Null(GameObject.Find("CommonStore(Clone)"));
				Assert.True(PopupManager.Instance.IsPopupOpened);

				// Loading a scene leaves no popup open and removes the CommonRate copy.
				World.Load("MenuChooseLevel", delegate { });
				Assert.False(PopupManager.Instance.IsPopupOpened);
				Assert.Null(GameObject.Find("CommonRate(Clone)"));
			}
			finally
			{
				// The events are static, so the handlers are removed in finally even when an
				// assertion fails.
				PopupManager.OnPopupShow -= onShow;
				PopupManager.OnPopupHide -= onHide;
			}
		}
	}
}
