// J4 level map, J7-J10 start/continue/restart/comics, J11 level complete (menu side), J43 New Year.
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Com;
using Com.Comics;
using Com.Game;
using Com.Game.Serialization;
using Com.GUISystem.MenuChooseAndroid;
using Com.MenuChooseLevel;
using Newtonsoft.Json;
using Store;
using UnityEngine;
using Xunit;
using static Com.GameLevelId;

namespace Game.Tests
{
	/// <summary>
	/// Tests that drive the level map, the difficulty popup, comics, level completion and the New
	/// Year event by building each scene in code and advancing simulated time. Every test starts
	/// with NewRun, which resets the world and registers the map, the comics scene and the
	/// difficulty popup. World.Load then runs a builder such as Map or Level1, and Engine.Run lets
	/// timed steps elapse. Map refills the static _map, _scrollable and _scroll on every load, so
	/// assertions read the latest scene only. The player helpers click an object by name or
	/// component and then run half a second, and the save readers look under
	/// FileManager.CacheFolderPath.
	/// </summary>
	public class LevelFlowTests
	{
		/// <summary>
		/// One level's preview component with its four buttons and hand sprite, as Map wires them,
		/// so tests can check which buttons are shown.
		/// </summary>
		private class Preview
		{
			public MenuChooseLevelPreview Level;
			public LevelPreviewBaseButton Start, Restart, Unlock, Complete;
			public tk2dSprite Hand;
		}

		/// <summary>
		/// The order sets each preview's LevelPosId to index + 1, and with it the page the map
		/// reopens at: GameLevel3 is at index 2, so it is page 3 and sits at 3 * Offset.
		/// </summary>
		private static readonly GameLevelId[] Levels = { GameLevel1, GameLevel2, GameLevel3, GameLevelNewYear };
		/// <summary>
		/// Cleared and refilled by Map on each load, so after a reload only the new previews are in
		/// it.
		/// </summary>
		private static readonly Dictionary<GameLevelId, Preview> _map = new Dictionary<GameLevelId, Preview>();
		private static GameObject _scrollable;
		private static MenuChooseLevelScroll _scroll;
		/// <summary>
		/// Page step of the scroll: page n sits at localPosition.x = n * Offset, so CachedPos 1
		/// gives Offset and page 3 gives about -61.44.
		/// </summary>
		private const float Offset = -20.48f;

		[Fact]
		public void EachPreviewShowsItsLevelStateByItsButtonsAndTheHandShowsOnce()
		{
			NewRun();
			// The price is set before the map loads so the unlock button's price label can show
			// it.
			InAppController.InAppDic.GetObject(InAppProduct.unlockAll).SetPrice("2.99 $");
			Data(GameLevel2).LevelState = GameLevelState.Start;
			Data(GameLevel3).LevelState = GameLevelState.Continue;
			Data(GameLevelNewYear).LevelState = GameLevelState.Complete;
			World.Load("MenuChooseLevel", Map);
			// The states are set before the load and read when the previews are built; 1.5 s lets
			// the previews apply them.
			Engine.Run(1.5f);

			// GameLevel1 is left at its default state, which these assertions expect to show as
			// locked.
			Preview locked = _map[GameLevel1], start = _map[GameLevel2], next = _map[GameLevel3], done = _map[GameLevelNewYear];
			Assert.True(Shown(locked.Unlock));
			Assert.Equal("2.99 $", locked.Level.transform.Find("Price").GetComponent<tk2dTextMesh>().text);
			Assert.False(Shown(locked.Start) || Shown(locked.Restart) || Shown(locked.Complete));
			Assert.True(Shown(start.Start));
			Assert.False(Shown(start.Restart) || Shown(start.Unlock) || Shown(start.Complete));
			Assert.True(Shown(next.Start) && Shown(next.Restart));
			Assert.True(Shown(done.Complete) && done.Level.transform.Find("Mark").gameObject.activeSelf);
			Assert.False(Shown(done.Start) || Shown(done.Restart));
			// Only the first preview of the run shows its hand; the reload below expects every
			// hand to stay fully transparent.
			Assert.True(locked.Hand.color.a > 0f);
			Assert.Equal(0f, start.Hand.color.a);
			// World.Output captures what is logged while 14 s of idle time pass on the map.
			Assert.Contains("Sounds.MenuChooseLevel.Idle_0", World.Output(delegate { Engine.Run(14f); }));

			World.Load("MenuChooseLevel", Map);
			Engine.Run(1.5f);
			Assert.All(_map.Values, p => Assert.Equal(0f, p.Hand.color.a));
		}

		[Fact]
		public void ASwipeTurnsAPageButASlowShortDragOrASwipeUnderAPopupDoesNot()
		{
			NewRun();
			World.RegisterPopup<PopupScreenWindow>(PopupId.CommonStore);
			World.Load("MenuChooseLevel", Map);
			// NewRun's CachedPos of 1 opens the map at page 1.
			Assert.Equal(Offset, _scrollable.transform.localPosition.x, 3);
			Transform shifted = new GameObject("Shifted").transform;
			shifted.position = new Vector3(0f, 3f, 1f);
			// The scrolled object is reparented without keeping its world position, under a parent
			// shifted in y and z, so the check below proves a swipe changes local x only.
			_scrollable.transform.SetParent(shifted, false);

			// A 1200 px leftward drag done at once turns one page: x goes from Offset to 2 *
			// Offset.
			Swipe(1500f, 300f, 0f);
			Assert.Equal(2 * Offset, _scrollable.transform.localPosition.x, 3);
			Assert.Equal(new[] { 0f, 0f }, new[] { _scrollable.transform.localPosition.y, _scrollable.transform.localPosition.z });
			// 40 px over a full second is too short and slow to count as a swipe, so the page
			// stays.
			Swipe(1000f, 1040f, 1f);
			Assert.Equal(2 * Offset, _scrollable.transform.localPosition.x, 3);

			PopupManager.Instance.ShowPopup(PopupId.CommonStore);
			// With the store popup open, even a 1200 px swipe the other way leaves the page where
			// it was.
			Swipe(300f, 1500f, 0f);
			Assert.Equal(2 * Offset, _scrollable.transform.localPosition.x, 3);

			PopupManager.Instance.HidePopup();
			// The achievements button gets _scroll as its _scrollController; clicking it brings x
			// back to 0.
			Click(World.Add<MenuChooseLevelGoToAchivementsButton>("ToAchievements", "_scrollController", _scroll));
			Assert.Equal(0f, _scrollable.transform.localPosition.x, 3);
		}

		[Fact]
		public void ANewLevelTakesLightAtOnceThenItsComicsThenTheLevelAndStaysContinued()
		{
			NewRun();
			Data(GameLevel2).LevelState = GameLevelState.Start;
			World.Load("MenuChooseLevel", Map);
			Click(_map[GameLevel2].Start);
			// A level in the Start state asks for a difficulty first; Popup looks for the
			// instantiated "(Clone)" object.
			Assert.True(Popup("CommonChooseDifficulty"));

			Click("Light");
			Assert.False(PopupManager.Instance.IsPopupOpened);
			Assert.Equal("Comics", World.ActiveScene);
			// The chosen difficulty is read back from GameLevelsSavesVersions.txt, and the state
			// stays Start until the level scene itself loads.
			Assert.Equal(GameLevelsDifficulty.ligth, SavedDifficulty(GameLevel2));
			Assert.Equal(GameLevelState.Start, Data(GameLevel2).LevelState);
			// Ten seconds let the comics end without a tap.
			Engine.Run(10f);
			Assert.Equal("GameLevel2", World.ActiveScene);
			Assert.Equal(GameLevelState.Continue, Data(GameLevel2).LevelState);

			// The engine is reset with the persistent data path, and the reloaded map expects
			// Restart to show, so the Continue state has to survive the reset.
			Engine.Reset(Application.persistentDataPath);
			World.Load("MenuChooseLevel", Map);
			Assert.True(Shown(_map[GameLevel2].Restart));
		}

		[Fact]
		public void AContinuedLevelLoadsAtOnceAndTheMapReopensAtItsPlace()
		{
			NewRun();
			Data(GameLevel3).LevelState = GameLevelState.Continue;
			World.Load("MenuChooseLevel", Map);
			Click(_map[GameLevel3].Start);
			// A level in the Continue state skips both the popup and the comics.
			Assert.Equal("GameLevel3", World.ActiveScene);
			Assert.False(PopupManager.Instance.IsPopupOpened);

			World.Load("MenuChooseLevel", Map);
			// The reopened map sits at GameLevel3's page, LevelPosId 3, which is 3 * Offset.
			Assert.Equal(3 * Offset, _scrollable.transform.localPosition.x, 3);
		}

		[Fact]
		public void RestartConfirmedWipesTheSavesAndReplaysTheComicsAsTheHiddenTripleTapResets()
		{
			// The helper stops with the Yes/No confirmation open.
			RestartContinuedLevel3InLigth();
			Assert.True(File.Exists(LevelSave("GameLevel3")));
			// Yes deletes the level save and sets the state back to Start before the comics play.
			Click("Yes");
			Assert.Equal("Comics", World.ActiveScene);
			Assert.False(File.Exists(LevelSave("GameLevel3")));
			Assert.Equal(GameLevelState.Start, Data(GameLevel3).LevelState);
			Engine.Run(10f);
			Assert.Equal("GameLevel3", World.ActiveScene);
			Assert.Equal(GameLevelState.Continue, Data(GameLevel3).LevelState);

			// A save is written again so the triple tap has a file to remove.
			File.WriteAllText(LevelSave("GameLevel3"), "{}");
			ResetLevelButton reset = null;
			// The reset button is added after Map inside the same load, so its _level points at
			// the freshly built GameLevel3 preview.
			World.Load("MenuChooseLevel", delegate { Map(); reset = World.Add<ResetLevelButton>("Reset", "_level", _map[GameLevel3].Level); });
			Click(reset);
			Click(reset);
			// Two taps change nothing; only the third resets the state, deletes the save and hides
			// Restart.
			Assert.Equal(GameLevelState.Continue, Data(GameLevel3).LevelState);
			Click(reset);
			Assert.Equal(GameLevelState.Start, Data(GameLevel3).LevelState);
			Assert.False(File.Exists(LevelSave("GameLevel3")));
			Assert.False(Shown(_map[GameLevel3].Restart));
		}

		[Fact]
		public void ARefusedRestartKeepsTheLevelAndNormalNeedsTheRightAgeAnswer()
		{
			RestartContinuedLevel3InLigth();
			Click("No");
			// No closes the popup and leaves the map, the state and the save as they were.
			Assert.False(PopupManager.Instance.IsPopupOpened);
			Engine.Run(1f);
			Assert.Equal("MenuChooseLevel", World.ActiveScene);
			Assert.Equal(GameLevelState.Continue, Data(GameLevel3).LevelState);
			Assert.True(File.Exists(LevelSave("GameLevel3")));

			Click(_map[GameLevel3].Restart);
			Click("Normal");
			Answer(false);
			// A wrong age answer keeps the Yes/No block hidden; GameObject.Find returns only
			// active objects, so it finds nothing.
			Assert.Null(GameObject.Find("Yes"));
			Answer(true);
			Click("Yes");
			Assert.Equal("Comics", World.ActiveScene);
			Assert.Equal(GameLevelsDifficulty.normal, SavedDifficulty(GameLevel3));
		}

		[Fact]
		public void AComicsButtonShowsItsComicsUntilATapThenGoesStraightToTheLevel()
		{
			NewRun();
			MenuChooseLevelLoadLevelButton button = null;
			// The scene holds only this button, wired to the WFF level and its start comics; no
			// previews are built.
			System.Action map = delegate { button = World.Add<MenuChooseLevelLoadLevelButton>("Wff", "_levelId", LevelId.GameLevel1WFF, "_comics", ComicsType.StartWffComics); };
			World.Load("MenuChooseLevel", map);
			Click(button);
			Assert.Equal("Comics", World.ActiveScene);
			// The click is expected to reset the map's CachedPos from NewRun's 1 to 0.
			Assert.Equal(0, MenuChooseLevelScroll.CachedPos);
			// A tap at the screen centre ends the comics, and one frame at 30 fps loads the level.
			Engine.Tap(new Vector2(960f, 540f));
			Engine.Step(1f / 30f);
			Assert.Equal("GameLevel1WFF", World.ActiveScene);
			// Once the comics are marked as shown, the second click below skips them.
			Assert.True(ComicsDictionary.GetComicsDataByType(ComicsType.StartWffComics).IsShowed);

			World.Load("MenuChooseLevel", map);
			Click(button);
			Assert.Equal("GameLevel1WFF", World.ActiveScene);
		}

		[Fact]
		public void AFirstCompletionIsPresentedOnceWhileTheMapWaits()
		{
			NewRun();
			GameLevelData data = Data(GameLevel3);
			data.LevelState = GameLevelState.Complete;
			// Complete plus IsComplete marks a first completion that the map still has to present.
			data.IsComplete = true;
			World.Load("MenuChooseLevel", Map);
			Preview level = _map[GameLevel3];
			// During the presentation the map camera is off and the old Start button is still
			// visible.
			Assert.False(MapCameraOn());
			Assert.True(Shown(level.Start));
			Engine.Run(5.5f);
			Assert.True(MapCameraOn());
			// After 5.5 s the presentation flag is cleared, so the reload below shows Complete at
			// once with the camera on.
			Assert.False(data.IsRewardPresentation || Shown(level.Start) || Shown(level.Restart));
			Assert.True(Shown(level.Complete));

			World.Load("MenuChooseLevel", Map);
			Assert.True(MapCameraOn());
			Assert.True(Shown(_map[GameLevel3].Complete));
		}

		[Fact]
		public void LevelCompleteShowsTheWinObjectThenTheRateWhenDueElseTheEndComicsThenTheMap()
		{
			NewRun();
			// Prefabs are registered under the resource paths the level-complete flow loads.
			Engine.RegisterPrefab("Game/GameLevel1/winObj", delegate { return new GameObject("WinObj"); });
			Engine.RegisterPrefab("GUI/Popups/CommonGameLevelComplete", GameWinPopup);
			Engine.RegisterPrefab("GUI/Popups/CommonRate", RatePopup);
			Data(GameLevel1).LevelState = GameLevelState.Continue;
			// The first pass is expected to ask for a rating and the second not; in both the end
			// comics follow.
			for (int run = 0; run < 2; run++)
			{
				World.Load("GameLevel1", Level1);
				BaseQuestManager.CompleteQuest();
				PopupManager.Instance.ShowPopup(PopupId.CommonGameLevelComplete);
				// After 3.8 s the level is marked complete and the win object is expected under
				// the popup's WinPlace.
				Engine.Run(3.8f);
				Assert.Equal(GameLevelState.Complete, Data(GameLevel1).LevelState);
				Assert.True(Data(GameLevel1).IsComplete);
				Assert.Equal("WinPlace", GameObject.Find("WinObj(Clone)").transform.parent.name);
				// 0.7 s more closes the complete popup.
				Engine.Run(0.7f);
				Assert.False(Popup("CommonGameLevelComplete"));
				Assert.Equal(run == 0, Popup("CommonRate"));
				if (run == 0)
				{
					Assert.Equal("GameLevel1", World.ActiveScene);
					// Hiding the rate popup and running 0.5 s leads on to the comics.
					PopupManager.Instance.HidePopup();
					Engine.Run(0.5f);
				}
				Assert.Equal("Comics", World.ActiveScene);
				Assert.Equal(ComicsType.EndGameLevel1Comics, ComicsSceneManager.Comics);
				// Ten seconds finish the end comics and return to the map.
				Engine.Run(10f);
				Assert.Equal("MenuChooseLevel", World.ActiveScene);
			}
		}

		[Fact]
		public void TheNewYearPopupOpensOnceARunAndItsButtonResetsTheLevelViaItsComics()
		{
			NewRun();
			// NewRun sets the static shown flag; clearing it here lets the event popup open in
			// this run.
			EventShown(false);
			Engine.RegisterPrefab("GUI/Popups/CommonNewYear", NewYearPopup);
			GameLevelData data = Data(GameLevelNewYear);
			data.LevelState = GameLevelState.Complete;
			data.IsComplete = true;
			// The save is written so the test can see the New Year button delete it.
			File.WriteAllText(LevelSave("GameLevelNewYear"), "{}");
			// The map plus the event opener, whose _popupId names the New Year popup.
			System.Action map = delegate { Map(); World.Add<MenuChooseLevelOpenEventPopup>("Event", "_popupId", PopupId.CommonNewYear); };
			World.Load("MenuChooseLevel", map);
			Engine.Run(0.5f);
			Assert.True(Popup("CommonNewYear"));

			// The button's tk2dUIItem sends GoToNewYear to MenuChooseLevelNewYear, which is
			// expected to reset state, completion and save, then start the comics.
			Click("NewYearButton");
			Assert.Equal("Comics", World.ActiveScene);
			Assert.Equal(ComicsType.StartGameLevelNewYearComics, ComicsSceneManager.Comics);
			Assert.Equal(GameLevelState.Start, data.LevelState);
			Assert.False(data.IsComplete);
			Assert.False(File.Exists(LevelSave("GameLevelNewYear")));
			Engine.Run(10f);
			Assert.Equal("GameLevelNewYear", World.ActiveScene);
			Assert.Equal(GameLevelState.Continue, data.LevelState);

			World.Load("MenuChooseLevel", map);
			Engine.Run(0.5f);
			// The shown flag is now set, so a second map load in the same run opens no popup.
			Assert.False(PopupManager.Instance.IsPopupOpened);
		}

		[Fact]
		public void ALockedLevelStaysLockedByTapsItsComicsOrAResetOfTheLevels()
		{
			NewRun();
			GameObject overlay = World.StoreOverlay();
			World.Load("MenuChooseLevel", Map);
			// Neither Start nor Unlock changes anything for a locked level: no scene change, no
			// popup and no store overlay.
			Click(_map[GameLevel1].Start);
			Click(_map[GameLevel1].Unlock);
			Assert.Equal("MenuChooseLevel", World.ActiveScene);
			Assert.False(PopupManager.Instance.IsPopupOpened || overlay.activeSelf);
			ComicsDictionary.SetComicsShowed(ComicsType.StartGameLevel1Comics);
			// Marking the start comics as shown and resetting all levels still leaves GameLevel1
			// locked.
			GameLevelDictionary.ResetGameLevels();
			Assert.Equal(GameLevelState.Locked, Data(GameLevel1).LevelState);
			Assert.True(Shown(_map[GameLevel1].Unlock));
		}

		#region scenes and prefabs
		/// <summary>
		/// Registers the scenes and the difficulty popup each test needs. It sets CachedPos to 1 so
		/// the map opens at page 1 (x = Offset) and sets the event flag so the New Year popup stays
		/// closed unless a test clears it. A GoogleAnalyticsV4 object is created only when no
		/// instance exists.
		/// </summary>
		private static void NewRun()
		{
			World.New();
			Engine.RegisterScene("MenuChooseLevel", Map);
			Engine.RegisterScene("Comics", delegate { World.Add<ComicsSceneManager>("Comics"); });
			Engine.RegisterPrefab("GUI/Popups/CommonChooseDifficulty", DifficultyPopup);
			MenuChooseLevelScroll.CachedPos = 1;
			EventShown(true);
			if (GoogleAnalyticsV4.getInstance() == null) new GameObject("GAv4").AddComponent<GoogleAnalyticsV4>();
		}

		/// <summary>
		/// Writes the private static _isShowed of MenuChooseLevelOpenEventPopup by reflection.
		/// Being static, the value outlives scene loads.
		/// </summary>
		private static void EventShown(bool shown)
		{
			typeof(MenuChooseLevelOpenEventPopup).GetField("_isShowed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, shown);
		}

		/// <summary>
		/// Builds the map scene: camera, scrolled container, controller and scroll, with a scroll
		/// length of -3 * Offset spanning three page steps over four elements. Each level gets a
		/// child named after its id, holding a hand, a hand waypoint, a preview and four buttons.
		/// Hands start fully transparent, so only preview logic can make one visible.
		/// </summary>
		private static void Map()
		{
			_map.Clear();
			GameObject camera = new GameObject("MapCamera", typeof(Camera));
			_scrollable = new GameObject("Levels");
			World.Add<MenuChooseLevelController>("Map");
			_scroll = World.Add<MenuChooseLevelScroll>("Scroll", "_camera", camera.AddComponent<tk2dCamera>(), "_scrollableObject", _scrollable, "_offset", Offset, "_scrollLenght", -3 * Offset, "_elemsCount", 4);
			for (int i = 0; i < Levels.Length; i++)
			{
				GameObject go = World.Child(_scrollable, Levels[i].ToString());
				Preview p = new Preview();
				p.Hand = World.Child(go, "Hand").AddComponent<tk2dSprite>();
				p.Hand.color = new Color(1f, 1f, 1f, 0f);
				p.Level = World.Add<MenuChooseLevelPreview>(go, "_levelId", Levels[i], "LevelPosId", i + 1, "_hand", p.Hand, "_handWp", World.Child(go, "HandWp").transform);
				// The buttons take the LevelId from the level's data, not the GameLevelId.
				LevelId level = GameLevelDictionary.GetGameLevelData(Levels[i]).Level;
				p.Start = Button<LevelPreviewStartButton>("Start", p.Level, level, "_redPlay", Sprite(go), "_bluePlay", Sprite(go));
				p.Restart = Button<LevelPreviewRestartButton>("Restart", p.Level, level);
				p.Unlock = Button<LevelPreviewUnlockLevelButton>("Unlock", p.Level, level, "_priceLabel", World.Child(go, "Price").AddComponent<tk2dTextMesh>(), "_productType", InAppProduct.unlockAll);
				p.Complete = Button<LevelPreviewComplete>("Complete", p.Level, level, "_shadow", Sprite(go), "_titleBg", Sprite(go), "_restartBtn", World.Child(go, "Mark"));
				_map[Levels[i]] = p;
			}
		}

		/// <summary>
		/// Builds the minimal GameLevel1 scene the completion flow needs: serialization, room
		/// scrolling and a quest manager for GameLevel1.
		/// </summary>
		private static void Level1()
		{
			GameObject camera = new GameObject("GameCamera", typeof(Camera));
			World.Add<GameSceneSerializationController>("Serialization");
			World.Add<RoomScrollableArea>("Room", "_mainCamera", camera.AddComponent<tk2dCamera>(), "_scrollableArea", new GameObject("Area").AddComponent<tk2dUIScrollableArea>());
			World.Add<BaseQuestManager>("QuestManager", "GameLevelId", GameLevel1, "_gameWorldCamera", camera.AddComponent<GameQuestCamera>(), "_guiCamera", camera.AddComponent<tk2dUICamera>());
		}

		private static GameObject GameWinPopup()
		{
			GameObject popup = new GameObject("CommonGameLevelComplete");
			// WinPlace is the _itemWp that the level-complete test expects the win object to be
			// parented to.
			World.Add<GameWinPopupManager>(popup, "_window", World.Child(popup, "Window").transform, "_itemWp", World.Child(popup, "WinPlace").transform, "_closeButtonCollider", World.Child(popup, "Close").AddComponent<BoxCollider>());
			return popup;
		}

		private static GameObject RatePopup()
		{
			GameObject popup = new GameObject("CommonRate");
			World.Add<PopupVoting>(popup, "_window", World.Child(popup, "Window").transform, "cancelButton", World.Child(popup, "Cancel").transform, "sendButton", World.Child(popup, "Send").transform,
				"sendButtonDisabled", World.Child(popup, "SendOff").transform, "input", World.Child(popup, "Input").AddComponent<tk2dUITextInput>());
			return popup;
		}

		// The event popup's play button sends its click to MenuChooseLevelNewYear, as the scene's tk2dUIItem does.
		private static GameObject NewYearPopup()
		{
			GameObject popup = new GameObject("CommonNewYear");
			GameObject button = World.Child(popup, "NewYearButton");
			World.Add<NewYearPopupManager>(popup, "_window", World.Child(popup, "Window").transform);
			// The script sits on its own child object, with the clickable button passed in as
			// _button.
			MenuChooseLevelNewYear newYear = World.Add<MenuChooseLevelNewYear>(World.Child(popup, "NewYear"), "_button", button);
			World.Add<tk2dUIItem>(button, "sendMessageTarget", newYear.gameObject, "SendMessageOnClickMethodName", "GoToNewYear");
			button.AddComponent<BoxCollider>();
			return popup;
		}

		private static tk2dSprite Sprite(GameObject parent)
		{
			// Each call adds another child named "Sprite" to parent.
			return World.Child(parent, "Sprite").AddComponent<tk2dSprite>();
		}

		/// <summary>
		/// Extra fields come as name/value pairs, set in order after the preview and level are
		/// wired. An odd count makes fields[i + 1] throw IndexOutOfRangeException. The MeshRenderer
		/// is added because Shown reads its enabled flag.
		/// </summary>
		private static T Button<T>(string name, MenuChooseLevelPreview preview, LevelId level, params object[] fields) where T : LevelPreviewBaseButton
		{
			GameObject go = World.Child(preview.gameObject, name);
			go.AddComponent<MeshRenderer>();
			T button = World.Add<T>(go, "_levelPreview", preview, "_levelId", level);
			for (int i = 0; i < fields.Length; i += 2) Engine.SetField(button, (string)fields[i], fields[i + 1]);
			return button;
		}

		/// <summary>
		/// Builds the difficulty popup in three blocks: block 0 with Light and Normal is active at
		/// first, block 1 holds Yes and No, and block 2 holds the age question with three answer
		/// buttons. The manager's fields are set last so it holds the finished lists.
		/// </summary>
		private static GameObject DifficultyPopup()
		{
			GameObject popup = new GameObject("CommonChooseDifficulty");
			ChooseDifficultyPopupManager manager = popup.AddComponent<ChooseDifficultyPopupManager>();
			List<ChooseDifficultyPopupBlock> blocks = new List<ChooseDifficultyPopupBlock>();
			List<ChooseDifficultyAgeControlButton> ages = new List<ChooseDifficultyAgeControlButton>();
			for (int i = 0; i < 3; i++)
			{
				ChooseDifficultyPopupBlock block = new ChooseDifficultyPopupBlock();
				block.Block = World.Child(popup, "Block" + i);
				block.Block.SetActive(i == 0);
				blocks.Add(block);
			}
			World.Add<ChooseDifficultyPopupButton>(World.Child(blocks[0].Block, "Light"), "_manager", manager, "_difficulty", GameLevelsDifficulty.ligth);
			World.Add<ChooseDifficultyPopupButton>(World.Child(blocks[0].Block, "Normal"), "_manager", manager, "_difficulty", GameLevelsDifficulty.normal);
			World.Add<ChooseDifficultyPopupDialogYes>(World.Child(blocks[1].Block, "Yes"), "_manager", manager);
			World.Add<ChooseDifficultyPopupDialogNo>(World.Child(blocks[1].Block, "No"), "_manager", manager);
			for (int i = 0; i < 3; i++)
			{
				GameObject go = World.Child(blocks[2].Block, "Age" + i);
				ages.Add(World.Add<ChooseDifficultyAgeControlButton>(go, "_manager", manager, "Label", go.AddComponent<tk2dTextMesh>()));
			}
			Engine.SetField(manager, "_window", World.Child(popup, "Window").transform);
			Engine.SetField(manager, "_questionLabel", World.Child(blocks[2].Block, "Question").AddComponent<tk2dTextMesh>());
			Engine.SetField(manager, "_blocks", blocks);
			Engine.SetField(manager, "_ageContolsButtons", ages);
			return popup;
		}
		#endregion

		#region player
		private static GameLevelData Data(GameLevelId id)
		{
			return GameLevelDictionary.GetGameLevelData(id);
		}

		private static void Click(string name)
		{
			// GameObject.Find sees only active objects, so the named button has to be visible; the
			// click then gets half a second to take effect.
			GameObject.Find(name).GetComponent<tk2dUIItem>().SimulateClick();
			Engine.Run(0.5f);
		}

		private static void Click(Component button)
		{
			button.GetComponent<tk2dUIItem>().SimulateClick();
			Engine.Run(0.5f);
		}

		private static bool Shown(Component button)
		{
			// Both checks are needed: an object can be active with its renderer disabled.
			return button.gameObject.activeInHierarchy && button.GetComponent<MeshRenderer>().enabled;
		}

		private static bool MapCameraOn()
		{
			return GameObject.Find("MapCamera").GetComponent<tk2dCamera>().enabled;
		}

		private static bool Popup(string name)
		{
			// Instantiated prefabs carry the "(Clone)" suffix.
			return GameObject.Find(name + "(Clone)") != null;
		}

		// The right age button holds the sum of the question's two numbers.
		private static void Answer(bool right)
		{
			// The first two integers of the question are summed: "3 + 4" gives "7".
			MatchCollection terms = Regex.Matches(GameObject.Find("Question").GetComponent<tk2dTextMesh>().text, @"\d+");
			string sum = (int.Parse(terms[0].Value) + int.Parse(terms[1].Value)).ToString();
			for (int i = 0; i < 3; i++)
			{
				GameObject age = GameObject.Find("Age" + i);
				// With right true the button labelled with the sum is clicked; with false the
				// first button showing another number is. If no label fits, nothing is clicked.
				if ((age.GetComponent<tk2dTextMesh>().text == sum) == right)
				{
					Click(age.GetComponent<ChooseDifficultyAgeControlButton>());
					return;
				}
			}
		}

		private static void Swipe(float fromX, float toX, float seconds)
		{
			// A horizontal drag at y 540, followed by half a second so the scroll can settle.
			Engine.Drag(new Vector2(fromX, 540f), new Vector2(toX, 540f), seconds);
			Engine.Run(0.5f);
		}

		// Level 3 is Continue with a save; on the map its restart button is pressed and light is chosen.
		private static void RestartContinuedLevel3InLigth()
		{
			NewRun();
			Data(GameLevel3).LevelState = GameLevelState.Continue;
			// The save is written so restart tests can check that it gets deleted or kept.
			File.WriteAllText(LevelSave("GameLevel3"), "{}");
			World.Load("MenuChooseLevel", Map);
			Click(_map[GameLevel3].Restart);
			Click("Light");
		}

		private static string LevelSave(string level)
		{
			// For example, "GameLevel3" gives ".../Level_GameLevel3.txt" under the cache folder.
			return string.Format("{0}/Level_{1}.txt", FileManager.CacheFolderPath, level);
		}

		private static GameLevelsDifficulty SavedDifficulty(GameLevelId id)
		{
			string json = File.ReadAllText(FileManager.CacheFolderPath + "/GameLevelsSavesVersions.txt");
			// Find returns null when the id has no entry, and reading CurrentDifficulty then
			// throws NullReferenceException.
			return JsonConvert.DeserializeObject<List<GameLevelSavesConfig>>(json).Find(a => a.GameLevelId == id).CurrentDifficulty;
		}
		#endregion
	}
}
