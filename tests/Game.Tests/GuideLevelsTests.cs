// J17 guide, J18 tips, J21 mini-games, J22 fun objects, J23 the four levels' quest scripts, in a level scene built of the game's classes.
using System;
using System.Collections.Generic;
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
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class GuideLevelsTests
	{
		private static Camera _camera;
		private static Transform _room, _pomogator;
		private static tk2dUIScrollableArea _scroll;
		private static QuestGuidManager _guide;
		private static InventoryPanel _panel;

		// A new world: the level's difficulty, plain panel parts, and a save of these quest objects ("Index:State"); none: the level's default save.
		private static void NewLevel(GameLevelId level, GameLevelsDifficulty difficulty, params string[] quests)
		{
			World.New();
			GameLevelsSavesConfig.SetLevelDifficulty(level, difficulty);
			foreach (InventoryObjectType t in Enum.GetValues(typeof(InventoryObjectType))) Part<PanelPartInstrument>(t, delegate { return new object[0]; });
			Engine.RegisterPrefab("Tests/Star", delegate { return Set<TipsStarAnim>(Go("Star"), "_sprite", Sprite("Sprite")).gameObject; });
			List<string> q = new List<string>();
			foreach (string s in quests) q.Add(string.Format("{{\"Index\":\"{0}\",\"State\":\"{1}\"}}", s.Split(':')[0], s.Split(':')[1]));
			if (quests.Length > 0) File.WriteAllText(SavePath(level), string.Format("{{\"LevelId\":\"{0}\",\"LevelName\":\"{0}\",\"QuestObjects\":[{1}],\"AddObjects\":[],\"Inventory\":[]}}", level, string.Join(",", q)));
		}

		// The level's default save, with the entry of the sequence that joins the scene's quest objects (a level scene's save holds one) and the items given.
		private static void DefaultSave(GameLevelId level, params InventoryObjectType[] items)
		{
			GameLevelDataLevel data = JsonConvert.DeserializeObject<GameLevelDataLevel>((Resources.Load(string.Format("Game/{0}/Level_{0}", level)) as TextAsset).text);
			data.QuestObjects.Add(new GameLevelDataQuestObject("QuestSequence", QuestObjectState.Active));
			foreach (InventoryObjectType t in items) data.Inventory.Add(new GameLevelDataInventory(t, 1));
			File.WriteAllText(SavePath(level), JsonConvert.SerializeObject(data));
		}

		private static GameLevelDataLevel Saved(GameLevelId level)
		{
			return JsonConvert.DeserializeObject<GameLevelDataLevel>(File.ReadAllText(SavePath(level)));
		}

		private static string SavePath(GameLevelId level)
		{
			return string.Format("{0}/Level_{1}.txt", FileManager.CacheFolderPath, level);
		}

		// A panel part prefab: a draggable item of the panel.
		private static void Part<T>(InventoryObjectType type, Func<GameObject, object[]> fields) where T : PanelPartInstrument
		{
			Engine.RegisterPrefab("Game/PanelParts/" + type, delegate
			{
				GameObject go = Gui(type.ToString(), Vector3.zero, Vector3.one, "Untagged");
				go.AddComponent<tk2dUIDragItem>();
				go.AddComponent<tk2dSprite>();
				F(Set<T>(go, fields(go)), "_panelPart", type);
				return go;
			});
		}

		// The level scene as it holds the framework: serialization, cameras, the scrolled room, the guide, the hand, the tips, the inventory, the quest manager.
		private static void LoadLevel(GameLevelId level, Action content)
		{
			World.Load(level.ToString(), delegate
			{
				World.Add<GameSceneSerializationController>("Serialization");
				GameObject cam = new GameObject("GameCamera", typeof(Camera), typeof(tk2dCamera));
				cam.tag = "MainCamera";
				cam.transform.position = new Vector3(0f, 0f, -10f);
				_camera = cam.GetComponent<Camera>();
				GameObject gui = new GameObject("GUICamera", typeof(Camera), typeof(tk2dCamera), typeof(tk2dUICamera));
				gui.transform.position = cam.transform.position;
				gui.GetComponent<Camera>().cullingMask = 1 << 8;
				gui.GetComponent<Camera>().depth = 1f;
				_room = new GameObject("Room").transform;
				_scroll = World.Add<tk2dUIScrollableArea>("Scroll", "_contentLength", 100f);
				GameObject dedus = Go("Dedus");
				_guide = World.Add<QuestGuidManager>("Guide", "_guidTextMesh", new GameObject("Text", typeof(tk2dTextMesh)), "_guidTextMeshBG", new GameObject("Back", typeof(tk2dSlicedSprite)),
					"_dedus", dedus.transform, "_dedusSprites", new List<tk2dSprite> { dedus.GetComponent<tk2dSprite>() }, "_dedusShowEffectWp", dedus.transform, "_dedusShowEffectPrefab", Go("Effect"));
				GameObject panel = Gui("Panel", new Vector3(0f, -4f, -1f), new Vector3(12f, 2f, 1f), "InventoryPanel");
				Transform wp = new GameObject("wp").transform;
				wp.SetParent(panel.transform, false);
				wp.localPosition = new Vector3(-3f, 0f, -1f);
				GameObject button = Gui("Pomogator", new Vector3(-8f, -4f, -2f), Vector3.one, "GameGUI");
				_pomogator = World.Add<InventoryOpenButton>(button).transform;
				GameObject pomogatorWp = new GameObject("PomogatorWp");
				pomogatorWp.tag = "PomogatorWp";
				World.Add<InventoryManager>("Inventory", "PickUpedObjectsWp", new GameObject("PickUped").transform, "PomogatorWp", pomogatorWp.transform, "_pomogatorAnimator", button.AddComponent<Animator>(),
					"_pomogator", button, "_pomogatorShowPos", _pomogator, "_pomogatorHidePos", _pomogator, "_panel", _panel = Set<InventoryPanel>(panel, "_panelPartsConfig", Resources.Load("Game/InventoryPanelPartsConfig"),
					"_panelCollider", panel, "_inctrumentsWPs", new List<InventoryWp> { new InventoryWp(wp) }));
				World.Add<BaseQuestManager>("QuestManager", "GameLevelId", level, "_gameWorldCamera", World.Add<GameQuestCamera>(cam, "_castAll", true), "_guiCamera", gui,
					"_scrollableArea", World.Add<RoomScrollableArea>("RoomScroll", "_mainCamera", cam, "_scrollableArea", _scroll, "ScrollContainer", _room), "_questGuidManager", _guide,
					"_tipsController", World.Add<QuestTipsController>("Tips", "_starPrefab", Resources.Load<GameObject>("Tests/Star")),
					"_tutorHandController", World.Add<TutorHandContoller>("TutorHand", "_handObject", dedus.transform, "_handSprite", dedus));
				content();
			});
		}

		private static T Set<T>(GameObject go, params object[] fields) where T : Component
		{
			return World.Add<T>(go, fields);
		}

		private static T F<T>(T target, params object[] fields)
		{
			for (int i = 0; i < fields.Length; i += 2) Engine.SetField(target, (string)fields[i], fields[i + 1]);
			return target;
		}

		private static GameObject Go(string name)
		{
			return new GameObject(name, typeof(tk2dSprite), typeof(Animator));
		}

		private static tk2dSprite Sprite(string name)
		{
			return Go(name).GetComponent<tk2dSprite>();
		}

		private static GameObject Gui(string name, Vector3 at, Vector3 size, string tag)
		{
			GameObject go = new GameObject(name, typeof(tk2dUIItem));
			go.layer = 8;
			go.tag = tag;
			go.transform.position = at;
			go.AddComponent<BoxCollider>().size = size;
			return go;
		}

		// A quest object whose scene object (of type S) stands in the room at x.
		private static T Quest<T, S>(string index, float x, params object[] fields) where T : AbstractQuestObject where S : AbstractSceneObject
		{
			GameObject so = new GameObject(index + "Scene", typeof(BoxCollider));
			so.transform.SetParent(_room, false);
			so.transform.localPosition = new Vector3(x, 1f, 0f);
			return F(World.Add<T>(index, "Index", index, "_sceneObject", so.AddComponent<S>()), fields);
		}

		private static T Quest<T>(string index, float x, params object[] fields) where T : AbstractQuestObject
		{
			return Quest<T, TapSceneObject>(index, x, fields);
		}

		// The level's sequence: each object reports its completion, the next becomes active; the guide follows the same order.
		private static void Sequence(params AbstractQuestObject[] quests)
		{
			QuestSequence seq = World.Add<QuestSequence>("QuestSequence", "Index", "QuestSequence", "_questObjectSequence", new List<AbstractQuestObject>(quests));
			foreach (AbstractQuestObject q in quests) Engine.SetField(q, "_objectsToReportComplete", new List<AbstractQuestObject> { seq });
			Guide(quests);
		}

		private static void Guide(params AbstractQuestObject[] sequence)
		{
			Engine.SetField(_guide, "_guidSequence", new List<AbstractQuestObject>(sequence));
		}

		private static Vector2 Screen(Transform t)
		{
			return _camera.WorldToScreenPoint(t.position);
		}

		private static void TapOn(AbstractQuestObject quest)
		{
			Engine.Tap(Screen(quest.SceneObject.transform));
		}

		private static string Said(Action action)
		{
			return World.Output(action);
		}

		// A popup prefab at the path that PopupsConfig names: the screen with its window, filled by the test.
		private static void Popup<T>(PopupId id, Action<T> fill) where T : PopupScreenWindow
		{
			Engine.RegisterPrefab("GUI/Popups/" + id, delegate
			{
				GameObject popup = new GameObject(id.ToString());
				GameObject window = new GameObject("Window");
				window.transform.SetParent(popup.transform);
				fill(Set<T>(popup, "_window", window.transform));
				return popup;
			});
		}

		private static T Child<T>(Component parent, string name, float x, float y, params object[] fields) where T : Component
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = new Vector3(x, y, 0f);
			return World.Add<T>(go, fields);
		}

		private static void Click(Component c)
		{
			c.GetComponent<tk2dUIItem>().SimulateClick();
			Engine.Run(0.5f);
		}

		private static int Progress(AchievementId id)
		{
			return PlayerPrefs.GetInt(string.Format("Achievement.{0}.Progress", id));
		}

		[Fact]
		public void GuideGivesTheRiddleOnLoadWithItsTipInLigthThenPraiseAndTheNextRiddleAndRepeatsTheTip()
		{
			TapQuestObject sw = null, lamp = null;
			RepeatRiddleButton repeat = null;
			foreach (GameLevelsDifficulty d in new[] { GameLevelsDifficulty.normal, GameLevelsDifficulty.ligth })
			{
				NewLevel(GameLevelId.GameLevel1, d, "Switch:Active", "Lamp:Active");
				string log = Said(delegate
				{
					LoadLevel(GameLevelId.GameLevel1, delegate
					{
						sw = Quest<TapQuestObject>("Switch", -3f, "_riddleKey", "Riddle.Switch", "_tipKey", "Tip.Switch");
						lamp = Quest<TapQuestObject>("Lamp", 3f, "_riddleKey", "Riddle.Lamp", "_tipKey", "Tip.Lamp");
						Guide(sw, lamp);
						repeat = World.Add<RepeatRiddleButton>("Repeat", "_sprites", new List<tk2dSprite>());
					});
					Engine.Run(5f);
				});
				Assert.Contains("Sounds/en/Riddle.Switch", log);
				Assert.Equal(d == GameLevelsDifficulty.ligth, log.Contains("Sounds/en/Tip.Switch"));
			}

			string next = Said(delegate { TapOn(sw); Engine.Run(5f); });
			Assert.Contains("Sounds/en/GameLevelCommon.Guide.Praise", next);
			Assert.Contains("Sounds/en/Riddle.Lamp", next);
			Assert.Same(lamp, BaseQuestManager.GetCurrentGuidObject());
			Assert.Contains("Sounds/en/Tip.Lamp", Said(delegate { Click(repeat); }));
		}

		[Fact]
		public void AutoStarShowsOverTheCurrentObjectAfterThirtySecondsAndHidesOnACompletion()
		{
			NewLevel(GameLevelId.GameLevel1, GameLevelsDifficulty.ligth, "Switch:Active");
			TapQuestObject sw = null;
			LoadLevel(GameLevelId.GameLevel1, delegate { Guide(sw = Quest<TapQuestObject>("Switch", 0f)); });
			Engine.Run(29f);
			Assert.Null(sw.SceneObject.GetComponentInChildren<TipsStarAnim>());
			Engine.Run(1.5f);
			Assert.NotNull(sw.SceneObject.GetComponentInChildren<TipsStarAnim>());
			TapOn(sw);
			Engine.Run(0.5f);
			Assert.Null(sw.SceneObject.GetComponentInChildren<TipsStarAnim>());
		}

		private static TipsManager _tips;
		private static tk2dTextMesh _tipsCount, _coolDown;
		private static GameObject _coolDownShown;

		// Level 1 with the help button (its tips count) and the tips popup (cooldown, use and buy), the tips and their last use kept as given.
		private static GameLevelHelpButton TipsLevel(GameLevelsDifficulty difficulty, int tips, double minutesSinceUse)
		{
			NewLevel(GameLevelId.GameLevel1, difficulty, "Switch:Active");
			PlayerPrefs.SetInt("TIPS", tips);
			PlayerPrefs.SetString("TIPS_LAST_TIME", DateTime.Now.AddMinutes(-minutesSinceUse).ToString("MM/dd/yyyy HH:mm:ss"));
			Popup<PopupScreenWindow>(PopupId.CommonTips, delegate(PopupScreenWindow p)
			{
				_coolDownShown = new GameObject("CoolDownShown");
				_tips = World.Add<TipsManager>(p.gameObject, "_coolDownTextMesh", _coolDown = Child<tk2dTextMesh>(p, "CoolDown", 0f, 0f), "_progressBar", Child<tk2dUIProgressBar>(p, "Bar", 0f, 0f),
					"_onCoolDownShowedObjects", new List<GameObject> { _coolDownShown });
				Child<TipsUseButton>(p, "Use", 0f, 0f);
				Child<TipsBuyButton>(p, "Buy", 0f, 0f);
			});
			GameLevelHelpButton help = null;
			LoadLevel(GameLevelId.GameLevel1, delegate
			{
				Guide(Quest<TapQuestObject>("Switch", 0f, "_riddleKey", "Riddle.Switch", "_tipKey", "Tip.Switch"));
				help = World.Add<GameLevelHelpButton>("Help", "_popupId", PopupId.CommonTips, "_sprites", new List<tk2dSprite>());
				World.Add<TipsCountView>(help.gameObject, "_countTipsTextMesh", _tipsCount = Child<tk2dTextMesh>(help, "Count", 0f, 0f));
			});
			Engine.Run(1f);
			return help;
		}

		[Fact]
		public void UsedTipIsSpokenInTheLevelItsCooldownIsShortenedByAnAdAndABuyAddsOne()
		{
			GameLevelHelpButton help = TipsLevel(GameLevelsDifficulty.normal, 1, 0);
			Assert.Equal("1", _tipsCount.text);
			Click(help);
			Assert.Contains("Sounds/en/Tip.Switch", Said(delegate { Click(_tips.transform.Find("Use")); }));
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

			Click(_tips.transform.Find("Use"));
			Assert.True(PopupManager.Instance.IsPopupOpened);
			Click(_tips.transform.Find("Buy"));
			Assert.Equal("1", _tipsCount.text);
		}

		[Fact]
		public void TipComesBackAnHourAfterItsUseAndTheHelpButtonIsHiddenInLigth()
		{
			GameLevelHelpButton help = TipsLevel(GameLevelsDifficulty.normal, 0, 30);
			Click(help);
			Engine.Run(1f);
			Assert.Equal("0", _tipsCount.text);
			Assert.True(_coolDownShown.activeSelf);
			Assert.StartsWith("29:", _coolDown.text);

			Click(TipsLevel(GameLevelsDifficulty.normal, 0, 61));
			Assert.Equal("1", _tipsCount.text);
			Assert.False(_coolDownShown.activeSelf);
			Assert.False(TipsLevel(GameLevelsDifficulty.ligth, 1, 0).gameObject.activeSelf);
		}

		// A level whose only quest object opens the mini-game's popup when tapped; the popups camera as its prefab holds it (tag, UI camera).
		private static GamePopupQuestObject MiniGame<T>(PopupId id, Action<T> fill) where T : PopupScreenWindow
		{
			NewLevel(GameLevelId.GameLevel1, GameLevelsDifficulty.ligth, "Opener:Active");
			Popup<T>(id, fill);
			GamePopupQuestObject opener = null;
			LoadLevel(GameLevelId.GameLevel1, delegate { opener = Quest<GamePopupQuestObject>("Opener", -8f, "_popupId", id); });
			_popups = PopupManager.Instance.GetComponentInChildren<Camera>();
			_popups.tag = "GamePopupsCamera";
			TapOn(opener);
			return opener;
		}

		private static Camera _popups;

		private static Vector2 OnPopup(Transform t, float dx)
		{
			return _popups.WorldToScreenPoint(t.position + new Vector3(dx, 0f, 0f));
		}

		[Fact]
		public void LockerOpensOnlyAtTheRightCodeAndCompletesTheObjectThatOpenedIt()
		{
			List<GameLevel1LockerDrumScroll> drums = new List<GameLevel1LockerDrumScroll>();
			GamePopupQuestObject opener = MiniGame<GameLevel1LockerController>(PopupId.GameLevel1Locker, delegate(GameLevel1LockerController p)
			{
				drums.Clear();
				for (int d = 0; d < 2; d++)
				{
					Transform box = new GameObject("Box").transform;
					List<GameLevel1LockerDrumElement> elems = new List<GameLevel1LockerDrumElement>();
					for (int n = 0; n < 10; n++) elems.Add(Child<GameLevel1LockerDrumElement>(box, n.ToString(), 0f, 0f, "_label", Child<tk2dTextMesh>(box, "Label", 0f, 0f, "text", n.ToString())));
					drums.Add(Child<GameLevel1LockerDrumScroll>(p, "Drum", 3f, 2f - 4f * d, "_scrollContainer", box, "_elems", elems));
					box.SetParent(drums[d].transform, false);
				}
				F(p, "_codeToOpen", "23", "_drums", drums);
			});
			Engine.Run(0.5f);
			Engine.Tap(OnPopup(drums[0].transform, 0f));
			Engine.Run(0.5f);
			Assert.True(PopupManager.Instance.IsPopupOpened);
			Assert.Equal("21", drums[0].GetNumber() + drums[1].GetNumber());

			Engine.Tap(OnPopup(drums[1].transform, 0f));
			Engine.Tap(OnPopup(drums[1].transform, 0f));
			Engine.Run(0.5f);
			Assert.True(PopupManager.Instance.IsPopupOpened);
			Engine.Tap(OnPopup(drums[1].transform, 0f));
			Engine.Run(1f);
			Assert.False(PopupManager.Instance.IsPopupOpened);
			Assert.Equal(QuestObjectState.Complete, opener.State);
		}

		[Fact]
		public void LampTurnsOnlyToTheRightAndClosesItsPopupAfterTwoTurns()
		{
			Transform lamp = null;
			MiniGame<GameLevel1LampController>(PopupId.GameLevel1Lamp, delegate(GameLevel1LampController p)
			{
				lamp = Child<BoxCollider>(p, "Lamp", -3f, 0f, "size", new Vector3(4f, 4f, 1f)).transform;
				lamp.tag = "GameLevel1MiniGameLamp";
				lamp.gameObject.layer = 9;
				F(p, "_lamp", lamp, "_raycastLayerMask", (LayerMask)(1 << 9));
				foreach (string f in new[] { "_tutorHand", "_tutorArrow", "_handStartWp", "_handEndWp" }) Engine.SetField(p, f, Go(f));
			});
			Engine.Run(0.5f);
			Engine.Drag(OnPopup(lamp, 1.8f), OnPopup(lamp, -1.8f), 0.3f);
			Assert.Equal(0f, lamp.eulerAngles.z, 3);
			for (int i = 0; i < 7; i++) Engine.Drag(OnPopup(lamp, -1.8f), OnPopup(lamp, 1.8f), 0.3f);
			Assert.NotEqual(0f, lamp.eulerAngles.z, 3);
			Assert.True(PopupManager.Instance.IsPopupOpened);
			Engine.Drag(OnPopup(lamp, -1.8f), OnPopup(lamp, 1.8f), 0.3f);
			Engine.Run(0.5f);
			Assert.False(PopupManager.Instance.IsPopupOpened);
		}

		[Fact]
		public void PuzzleCompletesTheObjectThatOpenedItWhenItsPiecesAreSweptAway()
		{
			List<GameLevel3Puzzle> pieces = new List<GameLevel3Puzzle>();
			tk2dUICamera ui = PopupManager.Instance.GetComponentInChildren<Camera>().gameObject.AddComponent<tk2dUICamera>();
			try
			{
				GamePopupQuestObject opener = MiniGame<GameLevel3PuzzleController>(PopupId.GameLevel3Puzzle, delegate(GameLevel3PuzzleController p)
				{
					pieces.Clear();
					for (int i = 0; i < 2; i++) pieces.Add(Child<BoxCollider>(p, "Piece", 3f, 2f - 4f * i).gameObject.AddComponent<GameLevel3Puzzle>());
					F(p, "_puzzles", new List<GameLevel3Puzzle>(pieces));
				});
				Engine.Run(0.5f);
				Engine.Drag(OnPopup(pieces[0].transform, 0f), OnPopup(pieces[0].transform, 2f), 0.3f);
				Engine.Run(1f);
				Assert.False(pieces[0].gameObject.activeSelf);
				Assert.Equal(QuestObjectState.Active, opener.State);
				Engine.Drag(OnPopup(pieces[1].transform, 0f), OnPopup(pieces[1].transform, -2f), 0.3f);
				Engine.Run(1.5f);
				Assert.False(PopupManager.Instance.IsPopupOpened);
				Assert.Equal(QuestObjectState.Complete, opener.State);
			}
			finally
			{
				UnityEngine.Object.DestroyImmediate(ui);
			}
		}

		[Fact]
		public void FunObjectsShowAfterTheirQuestObjectIsDoneAndReactToATap()
		{
			NewLevel(GameLevelId.GameLevel1, GameLevelsDifficulty.ligth, "Switch:Active");
			TapQuestObject sw = null;
			DogFunObject dog = null;
			SpiderFunObject spider = null;
			NolikController nolik = null;
			SimkaController simka = null;
			GameObject d = null, n = null, k = null;
			LoadLevel(GameLevelId.GameLevel1, delegate
			{
				sw = Quest<TapQuestObject>("Switch", 0f);
				GameObject bone = Go("Bone"), s = Go("Spider");
				d = Go("Dog");
				dog = Set<DogFunObject>(Gui("DogFun", Vector3.zero, Vector3.one, "Untagged"), "_funObject", Go("Fun"), "_bone", bone, "_dog", d, "_boneSprite", bone, "_dogNose", bone, "_boneAnimator", bone, "_dogAnimator", d,
					"_boneWps", new[] { _room }, "_jumpUpWps", new[] { _room, _room, _room, _room }, "_jumpDownWps", new[] { _room, _room, _room, _room });
				spider = Set<SpiderFunObject>(Gui("SpiderFun", Vector3.zero, Vector3.one, "Untagged"), "_spider", s, "_web", Go("Web"), "_spiderLegAnimator", s);
				n = Go("Nolik");
				n.SetActive(false);
				nolik = Set<NolikController>(Gui("NolikFun", Vector3.zero, Vector3.one, "Untagged"), "_nolik", n, "_screw", Go("Screw"), "_smoke", Go("Smoke"), "_nolikAnimator", n, "_screwAnimator", n, "_wps", new[] { _room });
				GameObject rope = Go("Rope");
				k = Go("Simka");
				simka = Set<SimkaController>(Gui("SimkaFun", Vector3.zero, Vector3.one, "Untagged"), "_ropePart", rope, "_simka", k, "_ropeAnimator", rope, "_simkaAnimator", k, "_tkCamera", _camera.gameObject);
				foreach (AbstractFunObject fun in new AbstractFunObject[] { dog, spider, nolik, simka })
				{
					World.Add<FunObjectController>("Controller", "_questObject", sw, "_repeatRate", 5f, "_funObjects", new List<AbstractFunObject> { fun });
				}
			});
			Engine.Run(1.5f);
			Assert.False(dog.IsShown || spider.IsShown || nolik.IsShown || simka.IsShown);

			TapOn(sw);
			Engine.Run(5.5f);
			Assert.True(dog.IsShown && spider.IsShown && nolik.IsShown && simka.IsShown);
			Assert.True(n.activeSelf);
			Assert.Equal(7.4f, spider.transform.position.y, 3);

			Assert.Contains("Sound: Sounds/Com.FunObject.Dog", Said(delegate { Click(dog); }));
			Click(spider);
			Click(nolik);
			Click(simka);
			Assert.True(d.GetComponent<Animator>().IsTriggerSet("StartAnim"));
			Assert.True(n.GetComponent<Animator>().IsTriggerSet("StartAnimCatched"));
			Assert.False(n.activeSelf);
			Assert.True(k.GetComponent<Animator>().IsTriggerSet("StartAnim"));
			Engine.Run(2f);
			Assert.Equal(0f, spider.transform.position.y, 3);
			Assert.Equal(1, Progress(AchievementId.GameInteractiveDog));
			Assert.Equal(1, Progress(AchievementId.GameInteractiveSpider));
			Assert.Equal(1, Progress(AchievementId.GameInteractiveSimka));
		}

		[Fact]
		public void Level1FlashligthLightsTheDarkRoomTheSwitcherTurnsTheLampOnAndTheAqualungCompletesTheLevel()
		{
			NewLevel(GameLevelId.GameLevel1, GameLevelsDifficulty.ligth);
			DefaultSave(GameLevelId.GameLevel1);
			QuestObjectFlashligth flash = null;
			QuestObjectSwither switcher = null;
			QuestObjectAqualung aqualung = null;
			tk2dSprite shadow = null;
			Renderer lampOff = null;
			GameObject ray = null, light = null;
			LoadLevel(GameLevelId.GameLevel1, delegate
			{
				shadow = Sprite("Shadow");
				Renderer lampOn = new GameObject("LampOn", typeof(MeshRenderer)).GetComponent<Renderer>();
				lampOff = new GameObject("LampOff", typeof(MeshRenderer)).GetComponent<Renderer>();
				ray = new GameObject("Ray");
				light = new GameObject("Light");
				List<tk2dSprite> torch = new List<tk2dSprite> { Sprite("Torch") };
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
			TapOn(flash);
			Assert.Equal(QuestObjectState.Active, flash.State);

			Assert.Contains("Sounds/en/Riddle.Flashligth", Said(delegate { Engine.Run(4f); }));
			Assert.Equal(38f, _scroll.Value * _scroll.ContentLength, 2);
			Assert.Equal(0.9f, shadow.color.a, 3);
			TapOn(flash);
			Engine.Run(0.1f);
			Assert.True(ray.activeSelf);
			Assert.Equal(1, Saved(GameLevelId.GameLevel1).AddObjects[0].Condition);

			Assert.Contains("Sounds/en/Riddle.Switcher", Said(delegate { Engine.Run(5f); }));
			TapOn(switcher);
			Engine.Run(0.5f);
			Assert.False(lampOff.enabled);
			Assert.Equal(0f, shadow.color.a, 3);
			Assert.True(light.activeSelf);
			Assert.Equal(2, Saved(GameLevelId.GameLevel1).AddObjects[0].Condition);

			TapOn(aqualung);
			Engine.Run(2.5f);
			Assert.Equal(GameLevelState.Complete, GameLevelDictionary.GetGameLevelData(GameLevelId.GameLevel1).LevelState);
			Assert.Equal(1, Progress(AchievementId.GameLevel1Complete));
			Assert.Equal(QuestObjectState.Complete, Saved(GameLevelId.GameLevel1).QuestObjects.Find(a => a.Index == "QuestSequence").State);
		}

		[Fact]
		public void Level2CameraTransitionThenTheClocksOpenTheLampLightsTheAquariumAndItsStateIsDone()
		{
			NewLevel(GameLevelId.GameLevel2, GameLevelsDifficulty.ligth);
			DefaultSave(GameLevelId.GameLevel2);
			GameLevel2UseClocks clocks = null;
			GameLevel2SwitchOnLamp lamp = null;
			GameLevel2AquariumState aquarium = null;
			GameObject pendulum = null, door = null, lampOn = null;
			LoadLevel(GameLevelId.GameLevel2, delegate
			{
				pendulum = Go("Pendulum");
				door = new GameObject("OpenDoor");
				lampOn = new GameObject("LampOn");
				GameObject off = new GameObject("Off");
				GameLevel2StartCameraTransition start = World.Add<GameLevel2StartCameraTransition>("Start", "Index", nameof(GameLevel2StartCameraTransition), "_riddleKey", "Riddle.Start");
				clocks = Quest<GameLevel2UseClocks>(nameof(GameLevel2UseClocks), -3f, "_pendulumAnimator", pendulum, "_openDoor", door, "_closedDoor", new GameObject("ClosedDoor"));
				AbstractAddObject water = World.Add<GameLevel1AddObjecеAquarium>("Aquarium", "Id", nameof(GameLevel1AddObjecеAquarium), "_offGO", off, "_onGO", lampOn, "_water", Sprite("Water"), "_waterline", Sprite("Line"));
				lamp = Quest<GameLevel2SwitchOnLamp>(nameof(GameLevel2SwitchOnLamp), 0f, "_offGO", off, "_onGO", lampOn, "_water", Sprite("Water"), "_waterline", Sprite("Line"), "_aquaruim", water);
				aquarium = Quest<GameLevel2AquariumState>(nameof(GameLevel2AquariumState), 3f);
				Sequence(start, clocks, lamp, aquarium);
			});
			Assert.False(lampOn.activeSelf);
			Assert.Contains("Sounds/en/Riddle.Start", Said(delegate { Engine.Run(3.5f); }));
			Assert.Equal(37f, _scroll.Value * _scroll.ContentLength, 2);
			TapOn(clocks);
			Assert.Equal(QuestObjectState.Unactive, clocks.State);

			Engine.Run(7f);
			TapOn(clocks);
			Engine.Run(0.1f);
			Assert.True(pendulum.GetComponent<Animator>().IsTriggerSet("Anim"));
			Assert.True(door.activeSelf);
			TapOn(lamp);
			Engine.Run(0.1f);
			Assert.True(lampOn.activeSelf);
			Assert.Equal(1, Saved(GameLevelId.GameLevel2).AddObjects[0].Condition);
			TapOn(aquarium);
			Assert.Equal(QuestObjectState.Complete, aquarium.State);
		}

		// Level 3 after its start, the metal detector in the inventory, two bolts to find in turn.
		private static GameLevel3BoltQuestObject[] BoltsLevel(ParticleSystem[] sparkles)
		{
			GameLevel3BoltQuestObject[] bolts = new GameLevel3BoltQuestObject[2];
			LoadLevel(GameLevelId.GameLevel3, delegate
			{
				World.Add<GameLevel3AddObjecеBolts>("Bolts", "Id", nameof(GameLevel3AddObjecеBolts));
				for (int i = 0; i < 2; i++)
				{
					bolts[i] = Quest<GameLevel3BoltQuestObject, GameLevel3BoltSceneObject>(nameof(GameLevel3BoltQuestObject) + (i + 1), -6f + 3f * i, "_inventoryObjectType", InventoryObjectType.Level3Bolts);
					sparkles[i] = bolts[i].SceneObject.gameObject.AddComponent<ParticleSystem>();
					sparkles[i].enableEmission = false;
					F(bolts[i].SceneObject, "_particles", sparkles[i], "_boltQuestObject", bolts[i], "_panelPartToUse", InventoryObjectType.Level3MetalDetector, "IsNotUsed", true);
					bolts[i].SceneObject.transform.localPosition = new Vector3(-6f + 3f * i, 3f, 0f);
				}
				Sequence(World.Add<GameLevel3StartCameraTransition>("Start", "Index", nameof(GameLevel3StartCameraTransition)), bolts[0], bolts[1]);
			});
			return bolts;
		}

		private static int BoltsShown()
		{
			return GameObject.FindObjectOfType<BoltsInstrument>().GetComponentsInChildren<MeshRenderer>().Count(r => r.enabled && r.name == "Bolt");
		}

		private static Transform PanelPart()
		{
			return GameObject.Find("wp").transform.GetChild(0);
		}

		private static string DetectorTo(Vector3 at)
		{
			return Said(delegate
			{
				if (!_panel.IsShowed) Engine.Tap(Screen(_pomogator));
				Engine.Run(0.3f);
				Engine.Drag(Screen(PanelPart()), _camera.WorldToScreenPoint(at), 0.5f);
				Engine.Run(2.5f);
			});
		}

		[Fact]
		public void Level3MetalDetectorBeepsNearTheBoltsWhichItFindsAndTheBoltsItemCountsThemAcrossALoad()
		{
			NewLevel(GameLevelId.GameLevel3, GameLevelsDifficulty.ligth);
			DefaultSave(GameLevelId.GameLevel3, InventoryObjectType.Level3MetalDetector);
			Part<MetalDetectorInstrument>(InventoryObjectType.Level3MetalDetector, delegate(GameObject go)
			{
				AudioSource beep = go.AddComponent<AudioSource>();
				beep.clip = Resources.Load<AudioClip>("Sounds/MetalDetector");
				return new object[] { "_audioSource", beep, "_animatedObj", Child<Animator>(go.transform, "Anim", 0f, 0f).gameObject };
			});
			Part<BoltsInstrument>(InventoryObjectType.Level3Bolts, delegate(GameObject go)
			{
				List<Renderer> shown = new List<Renderer>();
				for (int i = 0; i < 4; i++) shown.Add(Child<MeshRenderer>(go.transform, "Bolt", 0f, 0f, "enabled", false));
				return new object[] { "_bolts", shown };
			});
			ParticleSystem[] sparkles = new ParticleSystem[2];
			GameLevel3BoltQuestObject[] bolts = BoltsLevel(sparkles);
			Engine.Run(13.5f);
			Assert.Equal(QuestObjectState.Active, bolts[0].State);

			string log = DetectorTo(new Vector3(7f, -2f, 0f));
			Assert.DoesNotContain("Sound: Sounds/MetalDetector", log);
			Assert.Contains("Sounds/en/GameLevelCommon.Guide.FaultActionPanelPart", log);
			Assert.Equal(QuestObjectState.Active, bolts[0].State);

			log = DetectorTo(bolts[0].SceneObject.transform.position);
			Assert.Contains("Sound: Sounds/MetalDetector", log);
			Assert.Contains("Sounds/en/GameLevel3.Guide.10.FindScrewBehindSound", log);
			Assert.Equal(QuestObjectState.Complete, bolts[0].State);
			Assert.True(InventoryManager.Instance.IsExistsInInventory(InventoryObjectType.Level3Bolts));
			DetectorTo(bolts[1].SceneObject.transform.position);
			Assert.Equal(QuestObjectState.Complete, bolts[1].State);
			Assert.Equal(1, Saved(GameLevelId.GameLevel3).AddObjects[0].Condition);
			Assert.Equal(2, BoltsShown());

			bolts = BoltsLevel(sparkles);
			Engine.Run(0.5f);
			Assert.Equal(QuestObjectState.Complete, bolts[1].State);
			Assert.Equal(2, BoltsShown());
		}

		[Fact]
		public void NewYearGarlandSwitchesItsModesOnTapsWithTheGuideOnTheFirstAndThirdAndNeverCompletes()
		{
			NewLevel(GameLevelId.GameLevelNewYear, GameLevelsDifficulty.ligth);
			DefaultSave(GameLevelId.GameLevelNewYear);
			NewYearGarland garland = null;
			LoadLevel(GameLevelId.GameLevelNewYear, delegate
			{
				List<NewYearGarlandLamp> lamps = new List<NewYearGarlandLamp>();
				for (int i = 0; i < 4; i++) lamps.Add(World.Add<NewYearGarlandLamp>("Lamp" + i, "_offLamp", Sprite("Off"), "_onLamp", Sprite("On"), "_glowing", Sprite("Glow")));
				garland = Quest<NewYearGarland>(nameof(NewYearGarland), 0f, "_lamps", lamps);
				Sequence(World.Add<NewYearStart>("Start", "Index", nameof(NewYearStart)), garland);
			});
			Engine.Run(7.5f);
			Assert.Equal(20f, _scroll.Value * _scroll.ContentLength, 2);
			Assert.Equal(QuestObjectState.Active, garland.State);

			string[] said = new string[7];
			for (int i = 0; i < 7; i++) said[i] = Said(delegate { TapOn(garland); Engine.Run(5f); });
			Assert.Contains("Sounds/en/GameLevelNewYear.Guide.15.SwithGarlandMod", said[0]);
			Assert.Contains("Sounds/en/GameLevelNewYear.Guide.16.ReturnToAdventures", said[2]);
			Assert.DoesNotContain("GameLevelNewYear.Guide", said[1] + said[3] + said[4] + said[5] + said[6]);
			Assert.Equal(QuestObjectState.Active, garland.State);
		}
	}
}
