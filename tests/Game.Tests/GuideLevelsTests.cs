// J17 guide, J18 tips, J21 mini-games, J22 fun objects, J23 the four levels' quest scripts, in a level scene built of the game's classes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using AppodealAds.Unity.Api;
using Com;
using Com.Game;
using Com.Game.Level1;
using Com.Game.Level2;
using Com.Game.Level3;
using Com.Game.NewYear;
using Com.Game.Serialization;
using Com.Popups.Tips;
using Newtonsoft.Json;
using static Com.Game.QuestObjectState;
using static Com.Game.Serialization.GameLevelsDifficulty;
using static Com.GameLevelId;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// LoadLevel builds the framework that every test shares and stores its key objects in the
	/// static fields; each test adds its own quest objects through the content delegate, and most
	/// drive them with TapOn, Click or Engine drags against the game camera.
	/// </summary>
	public class GuideLevelsTests
	{
		private static Camera _camera, _popups;
		private static Transform _room, _pomogator;
		private static tk2dUIScrollableArea _scroll;
		private static QuestGuidManager _guide;
		private static InventoryPanel _panel;

		// A new world: the difficulty, plain panel parts, and a save of these quest objects ("Index:State"), else none yet.
		private static void NewLevel(GameLevelId level, GameLevelsDifficulty difficulty, params string[] quests)
		{
			// World.New comes first so the difficulty and prefabs below are set on the fresh
			// world.
			World.New();
			GameLevelsSavesConfig.SetLevelDifficulty(level, difficulty);
			// A plain instrument prefab for every inventory type; the level 3 test registers its
			// own detector and bolts parts after this.
			foreach (InventoryObjectType t in Enum.GetValues(typeof(InventoryObjectType))) Part<PanelPartInstrument>(t, delegate { return new object[0]; });
			// LoadLevel reads this same path with Resources.Load for the tips controller's star.
			Engine.RegisterPrefab("Tests/Star", delegate { GameObject star = Go("Star"); return World.Add<TipsStarAnim>(star, "_sprite", star).gameObject; });
			// Each "Index:State" pair becomes an entry, so "Switch:Active" gives
			// {"Index":"Switch","State":"Active"}; a string without a colon makes Split give one
			// element, and the [1] throws.
			string q = string.Join(",", quests.Select(s => string.Format("{{\"Index\":\"{0}\",\"State\":\"{1}\"}}", s.Split(':')[0], s.Split(':')[1])));
			// With no quests no save file is written, so the level loads without one; the doubled
			// braces in the format yield literal braces.
			if (quests.Length > 0) File.WriteAllText(SavePath(level), string.Format("{{\"LevelName\":\"{0}\",\"QuestObjects\":[{1}],\"AddObjects\":[],\"Inventory\":[]}}", level, q));
		}

		// The level's shipped default save with these items in its inventory.
		private static void DefaultSave(GameLevelId level, params InventoryObjectType[] items)
		{
			// Reads the shipped level data from the TextAsset at Game/<level>/Level_<level>, adds
			// one of each item, and writes it to the level's save path; a missing asset makes the
			// cast give null and .text throw.
			GameLevelDataLevel data = JsonConvert.DeserializeObject<GameLevelDataLevel>((Resources.Load(string.Format("Game/{0}/Level_{0}", level)) as TextAsset).text);
			data.Inventory.AddRange(items.Select(t => new GameLevelDataInventory(t, 1)));
			File.WriteAllText(SavePath(level), JsonConvert.SerializeObject(data));
		}

		private static GameLevelDataLevel Saved(GameLevelId level)
		{
			// Reads back what was last written to the save, such as AddObjects[0].Condition after
			// a quest changed an added object.
			return JsonConvert.DeserializeObject<GameLevelDataLevel>(File.ReadAllText(SavePath(level)));
		}

		private static string SavePath(GameLevelId level)
		{
			// GameLevel3 gives <cache folder>/Level_GameLevel3.txt, the same file NewLevel and
			// DefaultSave write.
			return string.Format("{0}/Level_{1}.txt", FileManager.CacheFolderPath, level);
		}

		// A panel part prefab: a draggable item of the panel.
		private static void Part<T>(InventoryObjectType type, Func<GameObject, object[]> fields) where T : PanelPartInstrument
		{
			Engine.RegisterPrefab("Game/PanelParts/" + type, delegate
			{
				// On layer 8 with a 1x1 collider, a UI item and a drag item, so the GUI camera
				// hits it and a touch can drag it.
				GameObject go = Gui(type.ToString(), Vector3.zero, Vector3.one, "Untagged", typeof(tk2dUIItem), typeof(tk2dUIDragItem), typeof(tk2dSprite));
				// fields gets the new object first so it can add components it needs; _panelPart
				// is set last.
				F(World.Add<T>(go, fields(go)), "_panelPart", type);
				return go;
			});
		}

		// The level scene as it holds the framework: serialization, cameras, scroll, guide, tips, hand, inventory and its panel, the quest manager.
		private static void LoadLevel(GameLevelId level, Action content)
		{
			// Everything is built inside the load delegate and content runs last, so quest objects
			// can use the guide, scroll and cameras made here.
			World.Load(level.ToString(), delegate
			{
				World.Add<GameSceneSerializationController>("Serialization");
				GameObject cam = new GameObject("GameCamera", typeof(Camera), typeof(tk2dCamera));
				cam.tag = "MainCamera";
				// Ten units back on z, so the scene at z 0 and the GUI at z -1 and -2 lie in front
				// of it.
				cam.transform.position = new Vector3(0f, 0f, -10f);
				_camera = cam.GetComponent<Camera>();
				Camera gui = new GameObject("GUICamera", typeof(Camera), typeof(tk2dCamera), typeof(tk2dUICamera)).GetComponent<Camera>();
				gui.transform.position = cam.transform.position;
				// Culls only layer 8 (mask 256), the layer Gui puts the panel and buttons on; with
				// its tk2dUICamera, the stub's GetUICameraForControl returns this camera for those
				// controls.
				gui.cullingMask = 1 << 8;
				gui.depth = 1f;
				_room = new GameObject("Room").transform;
				// A content length of 100 lets the level tests turn Value into units: Value times
				// ContentLength is expected to be 64 for level 1, 37 for level 2 and 20 for New
				// Year.
				_scroll = World.Add<tk2dUIScrollableArea>("Scroll", "_contentLength", 100f);
				GameObject dedus = Go("Dedus");
				_guide = World.Add<QuestGuidManager>("Guide", "_guidTextMesh", new GameObject("Text", typeof(tk2dTextMesh)), "_guidTextMeshBG", new GameObject("Back", typeof(tk2dSlicedSprite)),
					"_dedus", dedus.transform, "_dedusSprites", new[] { dedus }, "_dedusShowEffectWp", dedus.transform, "_dedusShowEffectPrefab", Go("Effect"));
				// The panel sits at (0, -4, -1) with a 12x2 collider; its waypoint child at local
				// (-3, 0) is then moved one unit toward the camera, from z -1 to z -2.
				GameObject panel = Gui("Panel", new Vector3(0f, -4f, -1f), new Vector3(12f, 2f, 1f), "InventoryPanel");
				Transform wp = Child<Transform>(panel.transform, "wp", -3f, 0f);
				wp.position -= Vector3.forward;
				GameObject button = Gui("Pomogator", new Vector3(-8f, -4f, -2f), Vector3.one, "GameGUI");
				_pomogator = World.Add<InventoryOpenButton>(button).transform;
				Transform pomogatorWp = new GameObject("PomogatorWp").transform;
				pomogatorWp.tag = "PomogatorWp";
				// The show and hide positions are both the button's own transform, so showing or
				// hiding leaves the button where it is.
				World.Add<InventoryManager>("Inventory", "PickUpedObjectsWp", wp, "PomogatorWp", pomogatorWp, "_pomogatorAnimator", button.AddComponent<Animator>(), "_pomogator", button,
					"_pomogatorShowPos", _pomogator, "_pomogatorHidePos", _pomogator, "_panel", _panel = World.Add<InventoryPanel>(panel, "_panelPartsConfig", Resources.Load("Game/InventoryPanelPartsConfig"),
					"_panelCollider", panel, "_inctrumentsWPs", new List<InventoryWp> { new InventoryWp(wp) }));
				// The room scroll moves _room, the parent of every scene object that Quest makes.
				World.Add<BaseQuestManager>("QuestManager", "GameLevelId", level, "_gameWorldCamera", World.Add<GameQuestCamera>(cam, "_castAll", true), "_guiCamera", gui.gameObject,
					"_scrollableArea", World.Add<RoomScrollableArea>("RoomScroll", "_mainCamera", cam, "_scrollableArea", _scroll, "ScrollContainer", _room), "_questGuidManager", _guide,
					"_tipsController", World.Add<QuestTipsController>("Tips", "_starPrefab", Resources.Load<GameObject>("Tests/Star")),
					"_tutorHandController", World.Add<TutorHandContoller>("Hand", "_handObject", dedus.transform, "_handSprite", dedus));
				content();
			});
		}

		private static T F<T>(T target, params object[] fields)
		{
			// Takes name and value pairs: an odd count throws on fields[i + 1], and a name that
			// isn't a string throws on the cast.
			for (int i = 0; i < fields.Length; i += 2) Engine.SetField(target, (string)fields[i], fields[i + 1]);
			return target;
		}

		private static GameObject Go(string name)
		{
			return new GameObject(name, typeof(tk2dSprite), typeof(Animator));
		}

		private static GameObject Gui(string name, Vector3 at, Vector3 size, string tag, params Type[] components)
		{
			// Layer 8 puts the object under the GUI camera's culling mask.
			GameObject go = new GameObject(name, components);
			go.layer = 8;
			go.tag = tag;
			go.transform.position = at;
			go.AddComponent<BoxCollider>().size = size;
			return go;
		}

		private static T Child<T>(Transform parent, string name, float x, float y, params object[] fields) where T : Component
		{
			GameObject go = new GameObject(name);
			// worldPositionStays is false, so the x and y below are relative to the parent.
			go.transform.SetParent(parent, false);
			go.transform.localPosition = new Vector3(x, y, 0f);
			// A Transform is already on the object, so GetComponent returns it and nothing is
			// added; other types are added.
			return F(go.GetComponent<T>() ?? go.AddComponent<T>(), fields);
		}

		// A quest object whose scene object (of type S) stands in the room at x.
		private static T Quest<T, S>(string index, float x, params object[] fields) where T : AbstractQuestObject where S : AbstractSceneObject
		{
			// The scene object is a child of _room at (x, 1) with a BoxCollider and an S, so taps
			// can hit it and the room scroll carries it.
			return F(World.Add<T>(index, "Index", index, "_sceneObject", Child<BoxCollider>(_room, index + "Scene", x, 1f).gameObject.AddComponent<S>()), fields);
		}

		private static T Quest<T>(string index, float x, params object[] fields) where T : AbstractQuestObject
		{
			// TapSceneObject is the default scene object.
			return Quest<T, TapSceneObject>(index, x, fields);
		}

		// The level's sequence: each object reports its completion and the next becomes active; the guide follows the same order.
		private static void Sequence(params AbstractQuestObject[] quests)
		{
			// Each quest object reports its completion to this one sequence, and the guide gets
			// the same array, so both keep one order.
			QuestSequence seq = World.Add<QuestSequence>("QuestSequence", "Index", "QuestSequence", "_questObjectSequence", quests);
			foreach (AbstractQuestObject q in quests) F(q, "_objectsToReportComplete", new[] { seq });
			F(_guide, "_guidSequence", quests);
		}

		private static void TapOn(AbstractQuestObject quest)
		{
			// The scene object's world position through the game camera gives the screen point
			// tapped.
			Engine.Tap(_camera.WorldToScreenPoint(quest.SceneObject.transform.position));
		}

		private static void Click(Component c)
		{
			// Waits half a second after the click, where the device tests step one frame.
			c.GetComponent<tk2dUIItem>().SimulateClick();
			Engine.Run(0.5f);
		}

		private static T Fun<T>(params object[] fields) where T : AbstractFunObject
		{
			// Built by Gui, so it lies on layer 8 with a collider, and has a UI item that Click
			// can use.
			return World.Add<T>(Gui(typeof(T).Name, Vector3.zero, Vector3.one, "Untagged", typeof(tk2dUIItem)), fields);
		}

		private static int Progress(AchievementId id)
		{
			// For GameInteractiveDog the key is Achievement.GameInteractiveDog.Progress; a missing
			// key reads as 0.
			return PlayerPrefs.GetInt(string.Format("Achievement.{0}.Progress", id));
		}

		// A popup prefab at the path that PopupsConfig names: the screen with its window, filled by the test.
		private static void Popup<T>(PopupId id, Action<T> fill) where T : PopupScreenWindow
		{
			Engine.RegisterPrefab("GUI/Popups/" + id, delegate
			{
				GameObject popup = new GameObject(id.ToString());
				// The Window child sits at the popup's origin; fill runs on every instance, so
				// values it stores refer to the latest one.
				fill(World.Add<T>(popup, "_window", Child<Transform>(popup.transform, "Window", 0f, 0f)));
				return popup;
			});
		}

		/// <summary>
		/// Loads level 1 twice, at normal and then at ligth: the riddle is spoken on load in both,
		/// its tip only at ligth. The rest uses the second load's objects: tapping the switch gives
		/// praise and the lamp's riddle, the lamp becomes the current guide object, and the repeat
		/// button speaks the lamp's tip.
		/// </summary>
		[Fact]
		public void GuideGivesTheRiddleOnLoadWithItsTipInLigthThenPraiseAndTheNextRiddleAndRepeatsTheTip()
		{
			TapQuestObject sw = null, lamp = null;
			RepeatRiddleButton repeat = null;
			foreach (GameLevelsDifficulty d in new[] { normal, ligth })
			{
				NewLevel(GameLevel1, d, "Switch:Active", "Lamp:Active");
				string log = World.Output(delegate
				{
					LoadLevel(GameLevel1, delegate
					{
						sw = Quest<TapQuestObject>("Switch", -3f, "_riddleKey", "Riddle.Switch", "_tipKey", "Tip.Switch");
						lamp = Quest<TapQuestObject>("Lamp", 3f, "_riddleKey", "Riddle.Lamp", "_tipKey", "Tip.Lamp");
						// The guide's order is set directly; no QuestSequence is made here.
						F(_guide, "_guidSequence", new[] { sw, lamp });
						repeat = World.Add<RepeatRiddleButton>("Repeat", "_sprites", new tk2dSprite[0]);
					});
					Engine.Run(5f);
				});
				Assert.Contains("Sounds/en/Riddle.Switch", log);
				Assert.Equal(d == ligth, log.Contains("Sounds/en/Tip.Switch"));
			}

			string next = World.Output(delegate { TapOn(sw); Engine.Run(5f); });
			Assert.Contains("Sounds/en/GameLevelCommon.Guide.Praise", next);
			Assert.Contains("Sounds/en/Riddle.Lamp", next);
			Assert.Same(lamp, BaseQuestManager.GetCurrentGuidObject());
			Assert.Contains("Sounds/en/Tip.Lamp", World.Output(delegate { Click(repeat); }));
		}

		private static Transform _tips;
		private static tk2dTextMesh _tipsCount, _coolDown;
		private static GameObject _coolDownShown;
		private static TapQuestObject _switch;

		// Level 1 with the help button (the tips count on it) and the tips popup (cooldown, use, buy).
		private static GameLevelHelpButton TipsLevel(GameLevelsDifficulty difficulty)
		{
			// The tips popup's fields are set from inside its prefab, so _tips, _coolDown and
			// _coolDownShown follow the popup opened last; the level then runs one second before
			// returning.
			NewLevel(GameLevel1, difficulty, "Switch:Active");
			Popup<PopupScreenWindow>(PopupId.CommonTips, delegate(PopupScreenWindow p)
			{
				_tips = p.transform;
				_coolDownShown = new GameObject("CoolDownShown");
				World.Add<TipsManager>(p.gameObject, "_coolDownTextMesh", _coolDown = Child<tk2dTextMesh>(_tips, "CoolDown", 0f, 0f), "_progressBar", Child<tk2dUIProgressBar>(_tips, "Bar", 0f, 0f),
					"_onCoolDownShowedObjects", new[] { _coolDownShown });
				Child<TipsUseButton>(_tips, "Use", 0f, 0f);
				Child<TipsBuyButton>(_tips, "Buy", 0f, 0f);
			});
			GameLevelHelpButton help = null;
			LoadLevel(GameLevel1, delegate
			{
				Sequence(_switch = Quest<TapQuestObject>("Switch", 0f, "_tipKey", "Tip.Switch"));
				help = World.Add<GameLevelHelpButton>("Help", "_popupId", PopupId.CommonTips, "_sprites", new tk2dSprite[0]);
				World.Add<TipsCountView>(help.gameObject, "_countTipsTextMesh", _tipsCount = Child<tk2dTextMesh>(help.transform, "Count", 0f, 0f));
			});
			Engine.Run(1f);
			return help;
		}

		/// <summary>
		/// Counting TipsLevel's one-second wait, there is no star at 29 s and one at 30.5 s. With
		/// one tip, using it speaks the tip, closes the popup and leaves none. Reopened, the
		/// cooldown starts at 59 minutes, a rewarded ad cuts it to 49, using with none left keeps
		/// the popup open, and a buy gives one. A last use 61 minutes back restores one tip with no
		/// cooldown; completing the switch removes the star; at ligth the help button is inactive.
		/// </summary>
		[Fact]
		public void StarShowsAfterThirtySecondsAUsedTipIsSpokenAndComesBackAfterAnHourThatAdsShortenAndABuyAddsOne()
		{
			GameLevelHelpButton help = TipsLevel(normal);
			Engine.Run(28f);
			Assert.Null(_switch.SceneObject.GetComponentInChildren<TipsStarAnim>());
			Engine.Run(1.5f);
			Assert.NotNull(_switch.SceneObject.GetComponentInChildren<TipsStarAnim>());
			Assert.Equal("1", _tipsCount.text);
			Click(help);
			Assert.Contains("Sounds/en/Tip.Switch", World.Output(delegate { Click(_tips.Find("Use")); }));
			Assert.False(PopupManager.Instance.IsPopupOpened);
			Assert.Equal("0", _tipsCount.text);
			Assert.Equal(0, PlayerPrefs.GetInt("TIPS"));

			Click(help);
			Engine.Run(1f);
			Assert.True(_coolDownShown.activeSelf);
			Assert.StartsWith("59:", _coolDown.text);
			Appodeal.TestLoadedAdTypes = Appodeal.REWARDED_VIDEO;
			Advertisment.AdvertismentController.Instance.Show(Advertisment.AdType.Rewarded, "tip_cooldown");
			Engine.Run(1.5f);
			Assert.StartsWith("49:", _coolDown.text);
			Click(_tips.Find("Use"));
			Assert.True(PopupManager.Instance.IsPopupOpened);
			Click(_tips.Find("Buy"));
			Assert.Equal("1", _tipsCount.text);

			PopupManager.Instance.HidePopup();
			PlayerPrefs.SetInt("TIPS", 0);
			// The "/" in this custom format is the current culture's date separator, and the month
			// comes first.
			PlayerPrefs.SetString("TIPS_LAST_TIME", DateTime.Now.AddMinutes(-61).ToString("MM/dd/yyyy HH:mm:ss"));
			Engine.Run(0.5f);
			Click(help);
			Engine.Run(1f);
			Assert.Equal("1", _tipsCount.text);
			Assert.False(_coolDownShown.activeSelf);
			PopupManager.Instance.HidePopup();
			Engine.Run(0.5f);
			TapOn(_switch);
			Engine.Run(0.5f);
			Assert.Null(_switch.SceneObject.GetComponentInChildren<TipsStarAnim>());
			Assert.False(TipsLevel(ligth).gameObject.activeSelf);
		}

		/// <summary>
		/// The stored time is month-first and its first two fields can't be swapped into a valid
		/// date, so running under en-GB checks that the game still reads it and gives back the tip
		/// (TIPS 1). The culture is restored in finally, as it would otherwise stay set on this
		/// thread for later tests.
		/// </summary>
		[Fact]
		public void TipsReadTheStoredUsageTimeOnADayFirstDevice()
		{
			GameLevelHelpButton help = TipsLevel(normal);
			PlayerPrefs.SetInt("TIPS", 0);
			PlayerPrefs.SetString("TIPS_LAST_TIME", "01/25/2020 10:00:00");
			CultureInfo old = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("en-GB");
			try
			{
				Click(help);
				Engine.Run(1f);
			}
			finally
			{
				CultureInfo.CurrentCulture = old;
			}
			Assert.Equal(1, PlayerPrefs.GetInt("TIPS"));
		}

		// A level whose quest object opens the mini-game's popup on a tap; the popups camera tagged as its prefab is.
		private static GamePopupQuestObject MiniGame<T>(PopupId id, Action<Transform, T> fill) where T : PopupScreenWindow
		{
			// Level 1 at ligth with one Active opener at x -8; the popups camera comes from
			// PopupManager after the load, and after the tap and half a second the popup is open
			// on return.
			NewLevel(GameLevel1, ligth, "Opener:Active");
			Popup<T>(id, delegate(T p) { fill(p.transform, p); });
			GamePopupQuestObject opener = null;
			LoadLevel(GameLevel1, delegate { opener = Quest<GamePopupQuestObject>("Opener", -8f, "_popupId", id); });
			_popups = PopupManager.Instance.GetComponentInChildren<Camera>();
			_popups.tag = "GamePopupsCamera";
			TapOn(opener);
			Engine.Run(0.5f);
			return opener;
		}

		private static Vector2 OnPopup(Component c, float dx = 0f)
		{
			// dx is in world units along x, e.g. 1.8 for a point 1.8 units right of the object.
			return _popups.WorldToScreenPoint(c.transform.position + new Vector3(dx, 0f, 0f));
		}

		/// <summary>
		/// Two drums at local (3, 2) and (3, -2), each with ten elements labelled 0 to 9, and a
		/// code of "23". After one tap on drum 0 they must read "21"; the popup stays open after
		/// two taps on drum 1 and closes after a third, and the opener is then Complete.
		/// </summary>
		[Fact]
		public void LockerOpensOnlyAtTheRightCodeAndCompletesTheObjectThatOpenedIt()
		{
			List<GameLevel1LockerDrumScroll> drums = new List<GameLevel1LockerDrumScroll>();
			GamePopupQuestObject opener = MiniGame<GameLevel1LockerController>(PopupId.GameLevel1Locker, delegate(Transform p, GameLevel1LockerController locker)
			{
				drums.Clear();
				for (int d = 0; d < 2; d++)
				{
					drums.Add(Child<GameLevel1LockerDrumScroll>(p, "Drum", 3f, 2f - 4f * d));
					Transform box = Child<Transform>(drums[d].transform, "Box", 0f, 0f);
					// Each label's text is set through the text field, and the label hangs under
					// the box beside its element, not under it.
					F(drums[d], "_scrollContainer", box, "_elems", Enumerable.Range(0, 10).Select(n => Child<GameLevel1LockerDrumElement>(box, "N", 0f, 0f, "_label",
						Child<tk2dTextMesh>(box, "Label", 0f, 0f, "text", n.ToString()))));
				}
				F(locker, "_codeToOpen", "23", "_drums", drums);
			});
			Engine.Tap(OnPopup(drums[0]));
			Engine.Run(0.5f);
			Assert.Equal("21", drums[0].GetNumber() + drums[1].GetNumber());
			Engine.Tap(OnPopup(drums[1]));
			Engine.Tap(OnPopup(drums[1]));
			Engine.Run(0.5f);
			Assert.True(PopupManager.Instance.IsPopupOpened);
			Engine.Tap(OnPopup(drums[1]));
			Engine.Run(1f);
			Assert.False(PopupManager.Instance.IsPopupOpened);
			Assert.Equal(Complete, opener.State);
		}

		/// <summary>
		/// The lamp is a 4x4 collider on layer 9, and the game gets the mask 512 (1 &lt;&lt; 9). A
		/// leftward drag from x +1.8 to -1.8 leaves it at 0 degrees; six rightward drags turn it
		/// but leave the popup open, and the seventh closes it.
		/// </summary>
		[Fact]
		public void LampTurnsOnlyToTheRightAndClosesItsPopupAfterTwoTurns()
		{
			BoxCollider lamp = null;
			MiniGame<GameLevel1LampController>(PopupId.GameLevel1Lamp, delegate(Transform p, GameLevel1LampController game)
			{
				lamp = Child<BoxCollider>(p, "Lamp", -3f, 0f, "size", new Vector3(4f, 4f, 1f));
				lamp.tag = "GameLevel1MiniGameLamp";
				lamp.gameObject.layer = 9;
				F(game, "_lamp", lamp.transform, "_raycastLayerMask", (LayerMask)(1 << 9), "_tutorHand", Go("Hand"), "_tutorArrow", Go("Arrow"), "_handStartWp", p, "_handEndWp", p);
			});
			Engine.Drag(OnPopup(lamp, 1.8f), OnPopup(lamp, -1.8f), 0.3f);
			Assert.Equal(0f, lamp.transform.eulerAngles.z, 3);
			for (int i = 0; i < 6; i++) Engine.Drag(OnPopup(lamp, -1.8f), OnPopup(lamp, 1.8f), 0.3f);
			Assert.NotEqual(0f, lamp.transform.eulerAngles.z, 3);
			Assert.True(PopupManager.Instance.IsPopupOpened);
			Engine.Drag(OnPopup(lamp, -1.8f), OnPopup(lamp, 1.8f), 0.3f);
			Engine.Run(0.5f);
			Assert.False(PopupManager.Instance.IsPopupOpened);
		}

		/// <summary>
		/// The popup camera gets a tk2dUICamera for this test only, and DestroyImmediate in finally
		/// removes it at once rather than at frame end. Two pieces sit at (3, 2) and (3, -2):
		/// dragging the first 2 units right hides it and leaves the opener Active; dragging the
		/// second 2 units left closes the popup and completes the opener.
		/// </summary>
		[Fact]
		public void PuzzleCompletesTheObjectThatOpenedItWhenItsPiecesAreSweptAway()
		{
			List<GameLevel3Puzzle> pieces = new List<GameLevel3Puzzle>();
			tk2dUICamera ui = PopupManager.Instance.GetComponentInChildren<Camera>().gameObject.AddComponent<tk2dUICamera>();
			try
			{
				GamePopupQuestObject opener = MiniGame<GameLevel3PuzzleController>(PopupId.GameLevel3Puzzle, delegate(Transform p, GameLevel3PuzzleController puzzle)
				{
					pieces.Clear();
					for (int i = 0; i < 2; i++) pieces.Add(Child<BoxCollider>(p, "Piece", 3f, 2f - 4f * i).gameObject.AddComponent<GameLevel3Puzzle>());
					F(puzzle, "_puzzles", pieces.ToList());
				});
				Engine.Drag(OnPopup(pieces[0]), OnPopup(pieces[0], 2f), 0.3f);
				Engine.Run(1f);
				Assert.False(pieces[0].gameObject.activeSelf);
				Assert.Equal(Active, opener.State);
				Engine.Drag(OnPopup(pieces[1]), OnPopup(pieces[1], -2f), 0.3f);
				Engine.Run(1.5f);
				Assert.False(PopupManager.Instance.IsPopupOpened);
				Assert.Equal(Complete, opener.State);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(ui);
			}
		}

		/// <summary>
		/// Four fun objects, each with its own controller, all tied to the switch. None shows
		/// before the switch is done, and all show 5.5 s after it is tapped. Clicks then play the
		/// dog sound, set the dog's, Nolik's and Simka's triggers, hide Nolik, leave the spider at
		/// y 0, and add one to the dog, spider and Simka achievements.
		/// </summary>
		[Fact]
		public void FunObjectsShowAfterTheirQuestObjectIsDoneAndReactToATap()
		{
			NewLevel(GameLevel1, ligth, "Switch:Active");
			TapQuestObject sw = null;
			AbstractFunObject[] fun = null;
			GameObject dog = null, nolik = null, simka = null;
			LoadLevel(GameLevel1, delegate
			{
				sw = Quest<TapQuestObject>("Switch", 0f);
				GameObject bone = Go("Bone"), spider = Go("Spider"), rope = Go("Rope");
				dog = Go("Dog");
				nolik = Go("Nolik");
				// Nolik starts inactive; it is expected active once shown and inactive after its
				// click.
				nolik.SetActive(false);
				simka = Go("Simka");
				// All four waypoints are the room itself.
				Transform[] wps = { _room, _room, _room, _room };
				fun = new AbstractFunObject[]
				{
					Fun<DogFunObject>("_funObject", Go("Fun"), "_bone", bone, "_dog", dog, "_boneSprite", bone, "_dogNose", bone,
						"_boneAnimator", bone, "_dogAnimator", dog, "_boneWps", wps, "_jumpUpWps", wps, "_jumpDownWps", wps),
					Fun<SpiderFunObject>("_spider", spider, "_web", Go("Web"), "_spiderLegAnimator", spider),
					Fun<NolikController>("_nolik", nolik, "_screw", Go("Screw"), "_smoke", Go("Smoke"), "_nolikAnimator", nolik,
						"_screwAnimator", nolik, "_wps", wps),
					Fun<SimkaController>("_ropePart", rope, "_simka", simka, "_ropeAnimator", rope, "_simkaAnimator", simka, "_tkCamera", _camera.gameObject)
				};
				foreach (AbstractFunObject f in fun) World.Add<FunObjectController>("Controller", "_questObject", sw, "_repeatRate", 5f, "_funObjects", new[] { f });
			});
			Engine.Run(1.5f);
			Assert.DoesNotContain(fun, f => f.IsShown);

			TapOn(sw);
			Engine.Run(5.5f);
			Assert.All(fun, f => Assert.True(f.IsShown));
			Assert.True(nolik.activeSelf);
			Assert.Contains("Sound: Sounds/Com.FunObject.Dog", World.Output(delegate { Click(fun[0]); }));
			foreach (AbstractFunObject f in fun.Skip(1)) Click(f);
			Engine.Run(1.5f);
			Assert.True(dog.GetComponent<Animator>().IsTriggerSet("StartAnim"));
			Assert.True(nolik.GetComponent<Animator>().IsTriggerSet("StartAnimCatched"));
			Assert.False(nolik.activeSelf);
			Assert.True(simka.GetComponent<Animator>().IsTriggerSet("StartAnim"));
			Assert.Equal(0f, fun[1].transform.position.y, 3);
			Assert.Equal(new[] { 1, 1, 1 }, new[] { AchievementId.GameInteractiveDog, AchievementId.GameInteractiveSpider, AchievementId.GameInteractiveSimka }.Select(Progress));
		}

		[Fact]
		public void Level1FlashligthLightsTheDarkRoomTheSwitcherTurnsTheLampOnAndTheAqualungCompletesTheLevel()
		{
			// No quests are passed, so no save is written. After 5.5 s the room is expected
			// scrolled to 64 units with the lamp off, the flashlight riddle within 4 s more, and
			// the shadow at alpha 0.9. Tapping the flashlight shows its ray; the switcher then
			// turns the lamp on, lights the flashlight light and saves condition 2 on the
			// dark-room add object; the aqualung completes the level and counts one toward
			// GameLevel1Complete.
			NewLevel(GameLevel1, ligth);
			QuestObjectFlashligth flash = null;
			QuestObjectSwither switcher = null;
			QuestObjectAqualung aqualung = null;
			tk2dSprite shadow = null;
			Renderer lampOff = null;
			GameObject ray = null, light = null;
			LoadLevel(GameLevel1, delegate
			{
				shadow = Go("Shadow").GetComponent<tk2dSprite>();
				Renderer lampOn = Go("LampOn").GetComponent<Renderer>();
				lampOff = Go("LampOff").GetComponent<Renderer>();
				ray = Go("Ray");
				light = Go("Light");
				GameObject[] torch = { Go("Torch") };
				GameLevel1AddObjectShadow dark = World.Add<GameLevel1AddObjectShadow>("Dark", "Id", nameof(GameLevel1AddObjectShadow), "_shadow", shadow, "_flashligth", torch,
					"_maskRay", Go("Mask"), "_flashligthRay", ray, "_lampOn", lampOn, "_lampOff", lampOff);
				flash = Quest<QuestObjectFlashligth>(nameof(QuestObjectFlashligth), -3f, "_shadowObject", dark, "_shadow", shadow, "_flashlightRay", ray, "_lampOn", lampOn, "_lampOff", lampOff,
					"_flashlight", torch, "_riddleKey", "Riddle.Flashligth", "IsRiddleOnLoadShow", false);
				switcher = Quest<QuestObjectSwither>(nameof(QuestObjectSwither), 3f, "_shadowObject", dark, "_shadow", shadow, "_lampOn", lampOn, "_lampOff", lampOff,
					"_flashlightMask", Go("Mask"), "_flashlightLight", light, "_riddleKey", "Riddle.Switcher");
				aqualung = Quest<QuestObjectAqualung>(nameof(QuestObjectAqualung), 5f, "_inventoryObjectType", InventoryObjectType.Level1Aqualung);
				Sequence(flash, switcher, aqualung);
			});
			Engine.Run(5.5f);
			Assert.Equal(64f, _scroll.Value * _scroll.ContentLength, 2);
			Assert.True(lampOff.enabled);
			Assert.Contains("Sounds/en/Riddle.Flashligth", World.Output(delegate { Engine.Run(4f); }));
			Assert.Equal(0.9f, shadow.color.a, 3);

			TapOn(flash);
			Engine.Run(0.1f);
			Assert.True(ray.activeSelf);
			Assert.Contains("Sounds/en/Riddle.Switcher", World.Output(delegate { Engine.Run(5f); }));
			TapOn(switcher);
			Engine.Run(0.5f);
			Assert.False(lampOff.enabled);
			Assert.True(light.activeSelf);
			Assert.Equal(2, Saved(GameLevel1).AddObjects[0].Condition);

			TapOn(aqualung);
			Engine.Run(2.5f);
			Assert.Equal(GameLevelState.Complete, GameLevelDictionary.GetGameLevelData(GameLevel1).LevelState);
			Assert.Equal(1, Progress(AchievementId.GameLevel1Complete));
		}

		[Fact]
		public void Level2CameraTransitionThenTheClocksOpenAndTheLampLightsTheAquarium()
		{
			// Within 3.5 s the start riddle plays and the room scrolls to 37 units. A tap on the
			// clocks then leaves them Unactive; after 7 s more a tap starts the pendulum and opens
			// the door, and the lamp then lights and saves condition 1.
			NewLevel(GameLevel2, ligth);
			GameLevel2UseClocks clocks = null;
			GameLevel2SwitchOnLamp lamp = null;
			GameObject pendulum = null, door = null, lampOn = null;
			LoadLevel(GameLevel2, delegate
			{
				pendulum = Go("Pendulum");
				door = Go("OpenDoor");
				lampOn = Go("LampOn");
				GameObject off = Go("Off");
				clocks = Quest<GameLevel2UseClocks>(nameof(GameLevel2UseClocks), -3f, "_pendulumAnimator", pendulum, "_openDoor", door, "_closedDoor", Go("ClosedDoor"));
				AbstractAddObject water = World.Add<GameLevel2AddObjectAquarium>("Aquarium", "Id", "GameLevel1AddObjec\u0435Aquarium", "_offGO", off, "_onGO", lampOn, "_water", off, "_waterline", off);
				lamp = Quest<GameLevel2SwitchOnLamp>(nameof(GameLevel2SwitchOnLamp), 0f, "_offGO", off, "_onGO", lampOn, "_water", off, "_waterline", off, "_aquaruim", water);
				Sequence(World.Add<GameLevel2StartCameraTransition>("Start", "Index", nameof(GameLevel2StartCameraTransition), "_riddleKey", "Riddle.Start"), clocks, lamp);
			});
			Assert.Contains("Sounds/en/Riddle.Start", World.Output(delegate { Engine.Run(3.5f); }));
			Assert.Equal(37f, _scroll.Value * _scroll.ContentLength, 2);
			TapOn(clocks);
			Assert.Equal(Unactive, clocks.State);

			Engine.Run(7f);
			TapOn(clocks);
			Engine.Run(0.1f);
			Assert.True(pendulum.GetComponent<Animator>().IsTriggerSet("Anim"));
			Assert.True(door.activeSelf);
			TapOn(lamp);
			Engine.Run(0.1f);
			Assert.True(lampOn.activeSelf);
			Assert.Equal(1, Saved(GameLevel2).AddObjects[0].Condition);
		}

		// Level 3 after its start: the metal detector in the inventory, two bolts to find in turn, their sparkles off.
		private static GameLevel3BoltQuestObject[] BoltsLevel()
		{
			// Each bolt's scene object is a GameLevel3BoltSceneObject that takes the metal
			// detector; a second call with no NewLevel reloads from the save the first left.
			GameLevel3BoltQuestObject[] bolts = new GameLevel3BoltQuestObject[2];
			LoadLevel(GameLevel3, delegate
			{
				World.Add<GameLevel3AddObjectBolts>("Bolts", "Id", "GameLevel3AddObjec\u0435Bolts");
				for (int i = 0; i < 2; i++)
				{
					bolts[i] = Quest<GameLevel3BoltQuestObject, GameLevel3BoltSceneObject>(nameof(GameLevel3BoltQuestObject) + (i + 1), -6f + 3f * i, "_inventoryObjectType", InventoryObjectType.Level3Bolts);
					// F returns the scene object, whose local position is then set: bolt 0 at (-6,
					// 3, 0), bolt 1 at (-3, 3, 0), above the y of 1 that Quest gave.
					F(bolts[i].SceneObject, "_particles", bolts[i].SceneObject.gameObject.AddComponent<ParticleSystem>(), "_boltQuestObject", bolts[i],
						"_panelPartToUse", InventoryObjectType.Level3MetalDetector, "IsNotUsed", true).transform.localPosition = new Vector3(-6f + 3f * i, 3f, 0f);
					// The sparkles start with emission off.
					bolts[i].SceneObject.GetComponent<ParticleSystem>().enableEmission = false;
				}
				Sequence(World.Add<GameLevel3StartCameraTransition>("Start", "Index", nameof(GameLevel3StartCameraTransition)), bolts[0], bolts[1]);
			});
			return bolts;
		}

		private static int BoltsShown()
		{
			// FindObjectOfType finds only an active BoltsInstrument, and this throws if there is
			// none; only enabled renderers named Bolt count.
			return UnityEngine.Object.FindObjectOfType<BoltsInstrument>().GetComponentsInChildren<MeshRenderer>().Count(r => r.enabled && r.name == "Bolt");
		}

		// The detector dragged from the panel (opened first) to a point of the room.
		private static string DetectorTo(Vector3 at)
		{
			return World.Output(delegate
			{
				// The button is tapped only when the panel is shut, so repeated calls don't close
				// it.
				if (!_panel.IsShowed) Engine.Tap(_camera.WorldToScreenPoint(_pomogator.position));
				Engine.Run(0.3f);
				// Drags from wherever the detector lies now to the target, over half a second.
				Engine.Drag(_camera.WorldToScreenPoint(UnityEngine.Object.FindObjectOfType<MetalDetectorInstrument>().transform.position), _camera.WorldToScreenPoint(at), 0.5f);
				Engine.Run(2.5f);
			});
		}

		/// <summary>
		/// Dropped away from the bolts at (7, -2), the detector doesn't beep, the guide speaks its
		/// fault line and bolt 0 stays Active. On bolt 0 it beeps, the guide speaks and the bolt
		/// completes; bolt 1 likewise, which saves condition 1 and shows 2 of the 4 bolt renderers.
		/// A reload from that save keeps bolt 1 Complete and the count at 2.
		/// </summary>
		[Fact]
		public void Level3MetalDetectorBeepsNearTheBoltsWhichItFindsAndTheBoltsItemCountsThemAcrossALoad()
		{
			NewLevel(GameLevel3, ligth);
			DefaultSave(GameLevel3, InventoryObjectType.Level3MetalDetector);
			Part<MetalDetectorInstrument>(InventoryObjectType.Level3MetalDetector, delegate(GameObject go)
			{
				AudioSource beep = go.AddComponent<AudioSource>();
				beep.clip = Resources.Load<AudioClip>("Sounds/MetalDetector");
				return new object[] { "_audioSource", beep, "_animatedObj", Go("Anim") };
			});
			Part<BoltsInstrument>(InventoryObjectType.Level3Bolts, delegate(GameObject go)
			{
				// Four Bolt renderers, all off at first; BoltsShown counts those found bolts have
				// turned on.
				return new object[] { "_bolts", Enumerable.Range(0, 4).Select(i => Child<MeshRenderer>(go.transform, "Bolt", 0f, 0f, "enabled", false)) };
			});
			GameLevel3BoltQuestObject[] bolts = BoltsLevel();
			Engine.Run(13.5f);
			Assert.Equal(Active, bolts[0].State);

			string log = DetectorTo(new Vector3(7f, -2f, 0f));
			Assert.DoesNotContain("Sound: Sounds/MetalDetector", log);
			Assert.Contains("Sounds/en/GameLevelCommon.Guide.FaultActionPanelPart", log);
			Assert.Equal(Active, bolts[0].State);

			log = DetectorTo(bolts[0].SceneObject.transform.position);
			Assert.Contains("Sound: Sounds/MetalDetector", log);
			Assert.Contains("Sounds/en/GameLevel3.Guide.10.FindScrewBehindSound", log);
			Assert.Equal(Complete, bolts[0].State);
			DetectorTo(bolts[1].SceneObject.transform.position);
			Assert.Equal(Complete, bolts[1].State);
			Assert.Equal(1, Saved(GameLevel3).AddObjects[0].Condition);
			Assert.Equal(2, BoltsShown());

			bolts = BoltsLevel();
			Engine.Run(0.5f);
			Assert.Equal(Complete, bolts[1].State);
			Assert.Equal(2, BoltsShown());
		}

		/// <summary>
		/// After 7.5 s the room is at 20 units and the garland Active. Of seven taps, each followed
		/// by 5 s, the guide speaks on the first and third only, and the garland stays Active
		/// throughout.
		/// </summary>
		[Fact]
		public void NewYearGarlandSwitchesItsModesOnTapsWithTheGuideOnTheFirstAndThirdAndNeverCompletes()
		{
			NewLevel(GameLevelNewYear, ligth);
			NewYearGarland garland = null;
			LoadLevel(GameLevelNewYear, delegate
			{
				garland = Quest<NewYearGarland>(nameof(NewYearGarland), 0f, "_lamps", Enumerable.Range(0, 4).Select(i => World.Add<NewYearGarlandLamp>(Go("Lamp"), "_offLamp", Go("Off"), "_onLamp", Go("On"), "_glowing", Go("Glow"))));
				Sequence(World.Add<NewYearStart>("Start", "Index", nameof(NewYearStart)), garland);
			});
			Engine.Run(7.5f);
			Assert.Equal(20f, _scroll.Value * _scroll.ContentLength, 2);
			Assert.Equal(Active, garland.State);

			string[] said = Enumerable.Range(0, 7).Select(i => World.Output(delegate { TapOn(garland); Engine.Run(5f); })).ToArray();
			Assert.Contains("Sounds/en/GameLevelNewYear.Guide.15.SwithGarlandMod", said[0]);
			Assert.Contains("Sounds/en/GameLevelNewYear.Guide.16.ReturnToAdventures", said[2]);
			Assert.DoesNotContain("GameLevelNewYear.Guide", said[1] + said[3] + said[4] + said[5] + said[6]);
			Assert.Equal(Active, garland.State);
		}

		// A quest object loaded Active with its item in the inventory: the item dragged onto it from the opened panel completes it.
		private static void UseItemOn<T>(GameLevelId level, InventoryObjectType item, Func<object[]> fields) where T : AbstractQuestObject
		{
			// The save NewLevel wrote, with the quest Active, is read back and given one of the
			// item before the load.
			NewLevel(level, ligth, typeof(T).Name + ":Active");
			GameLevelDataLevel save = Saved(level);
			save.Inventory.Add(new GameLevelDataInventory(item, 1));
			File.WriteAllText(SavePath(level), JsonConvert.SerializeObject(save));
			T quest = null;
			// fields is a Func so its objects are made inside the load delegate, while the scene
			// is built; the scene object is then told which item it takes.
			LoadLevel(level, delegate { quest = Quest<T, UsePanelPartSceneObject>(typeof(T).Name, 0f, fields()); F(quest.SceneObject, "_panelPartToUse", item); });
			Engine.Tap(_camera.WorldToScreenPoint(_pomogator.position));
			Engine.Run(0.3f);
			// The save holds only this one item, so the first instrument under the panel is it; it
			// is dragged onto the quest's scene object.
			Engine.Drag(_camera.WorldToScreenPoint(_panel.GetComponentInChildren<PanelPartInstrument>().transform.position), _camera.WorldToScreenPoint(quest.SceneObject.transform.position), 0.5f);
			Engine.Run(2f);
			Assert.Equal(Complete, quest.State);
		}

		private static tk2dSprite Sprite(float alpha)
		{
			// Each call makes its own white sprite with the given alpha.
			tk2dSprite sprite = Go("Sprite").GetComponent<tk2dSprite>();
			sprite.color = new Color(1f, 1f, 1f, alpha);
			return sprite;
		}

		/// <summary>
		/// Slots of s: 0 is the screwdriver's lamp glow, 1 to 3 the casket's rope, cover and power,
		/// 4 and 5 the nut and the key sprite. The screwdriver brings the glow from 0 to 1; the key
		/// takes the rope from 1 to 0 and the cover and power to 1; the nut leaves the nut at 0,
		/// shows the key sprite and moves the key under KeyWp. Alphas are rounded to 3 places
		/// before comparing.
		/// </summary>
		[Fact]
		public void UsedItemsLeaveTheLampTheCasketAndTheKeyAsALoadOfTheirCompletedStateShowsThem()
		{
			tk2dSprite[] s = new tk2dSprite[6];
			GameObject key = null;
			UseItemOn<QuestObjectUseScrewdriver>(GameLevel1, InventoryObjectType.Level1Screwdriver, delegate { return new object[] { "_smoke", Go("Smoke"), "_lampGlowing", s[0] = Sprite(0f) }; });
			Assert.Equal(1f, s[0].color.a, 3);

			UseItemOn<NewYearOpenCasket>(GameLevelNewYear, InventoryObjectType.LevelNYKey, delegate { return new object[] { "_rope", s[1] = Sprite(1f), "_openedCover", s[2] = Sprite(0f), "_power", s[3] = Sprite(0f) }; });
			Assert.Equal(new[] { 0f, 1f, 1f }, s.Skip(1).Take(3).Select(x => (float)Math.Round(x.color.a, 3)));

			UseItemOn<NewYearNutCracker>(GameLevelNewYear, InventoryObjectType.LevelNYNut, delegate
			{
				return new object[] { "_nut", s[4] = Sprite(0f), "_topTeeth", Go("Top"), "_bottomTeeth", Go("Bottom"), "_key", key = Go("Key"), "_keySprite", s[5] = Sprite(0f), "_keyWp", new GameObject("KeyWp").transform };
			});
			Assert.Equal(new[] { 0f, 1f }, s.Skip(4).Select(x => (float)Math.Round(x.color.a, 3)));
			Assert.Equal("KeyWp", key.transform.parent.name);
		}
	}
}
