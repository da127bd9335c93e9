// J24-J30 Work for Almevex: rooms in the menu, breakings, parts, repairs, the room's end, animated items.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Com;
using Com.Comics;
using Com.Game;
using Com.GameWFF;
using Com.GUISystem.MenuChooseAndroid;
using UnityEngine;
using Xunit;
using PanelPart = Com.GameWFF.WorkForAlmevexInventoryObject;
using ScenePart = Com.GameWFF.WorkForAlmevexScenePart;

namespace Game.Tests
{
	/// <summary>
	/// Plays the repair rooms through a simulated engine: each test calls NewWorld to reset state
	/// and register prefab builders for every breaking part, the info bubble, the currency
	/// animation and the done popup, then builds the level menu or a room from code and drives it
	/// with taps and drags. Room, run through LoadRoom, sets the static camera, panel, open button,
	/// progress label and drawer that the tap, drag and lookup helpers read, so a room must be
	/// loaded before those helpers are used. LoadRoom also records each scene part's usage id by
	/// name in _usage, which InPanel later reads for parts that have moved into the panel.
	/// </summary>
	public class RepairRoomTests
	{
		/// <summary>
		/// Set by Room; At maps world positions through it, so taps and drags need a loaded room.
		/// </summary>
		private static Camera _camera;
		private static InventoryOpenButton _open;
		private static WorkForAlmevexInventoryPanel _panel;
		private static tk2dTextMesh _progress;
		private static WFF1Drawler _drawler;
		/// <summary>
		/// Cleared by NewWorld and filled by LoadRoom, keyed by part object name; InPanel indexes
		/// it by panel part name, so a panel part whose name was never recorded throws
		/// KeyNotFoundException.
		/// </summary>
		private static readonly Dictionary<string, int> _usage = new Dictionary<string, int>();

		// What the scene wires into an object's references: a child holding each one.
		private static T Fill<T>(T c) where T : Component
		{
			// The walk ends only at MonoBehaviour, so c must derive from it; each level up the
			// hierarchy is visited in turn.
			for (System.Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			{
				// DeclaredOnly with NonPublic picks up private fields that base classes declare,
				// which GetFields on the derived type alone would not return.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Fields that already hold a value keep it, so values passed to World.Add or
					// Engine.SetField before Fill survive; private fields without SerializeField
					// are skipped, as the scene would not wire them.
					if (f.GetValue(c) != null || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))) continue;
					// Each reference gets a child named after its field, e.g. a tk2dTextMesh field
					// _label gets a child "_label" carrying a new text mesh; fields of any other
					// type, such as lists or numbers, are left unset.
					if (f.FieldType == typeof(GameObject)) f.SetValue(c, World.Child(c.gameObject, f.Name));
					else if (f.FieldType == typeof(Transform)) f.SetValue(c, World.Child(c.gameObject, f.Name).transform);
					else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, World.Child(c.gameObject, f.Name).AddComponent(f.FieldType));
				}
			}
			return c;
		}

		/// <summary>
		/// Must run first in every test: it resets the world and the shared usage map, then
		/// registers a builder for every prefab path the rooms load.
		/// </summary>
		private static void NewWorld()
		{
			World.New();
			BaseQuestManager.LockState = false;
			_usage.Clear();
			// Walks the breakings of all levels, not only the one about to load, so every part
			// path any step names can be spawned.
			foreach (WorkForAlmevexBreaking b in WorkForAlmevexBreakingSerializator.Load())
			{
				foreach (WorkForAlmevexBreakingInnerStep step in b.BreakingInner.SelectMany(a => a.BreakingInnerSteps))
				{
					// Declared inside the loop body, so each delegate keeps the paths of its own
					// step.
					string part = step.ScenePartResourcesPath, panel = step.PanelPartResourcesPath;
					Engine.RegisterPrefab(part, delegate { return Part(part, false); });
					Engine.RegisterPrefab(panel, delegate { return Part(panel, true); });
				}
			}
			// The second-tap test looks for this component under the item after its bubble closes.
			Engine.RegisterPrefab(BrokenWFFItem.BrokenItemDrytsTytsPath, delegate { return new GameObject("DrytsTyts", typeof(BoxCollider), typeof(DrytsTytsSceneObject)); });
			Engine.RegisterPrefab(BrokenWFFItem.BrokenItemInfoBublePath, delegate
			{
				GameObject go = new GameObject("Buble");
				List<BrokenItemInfoBubleWps> wps = new List<BrokenItemInfoBubleWps>();
				// Four waypoint sets, set n holding n anchor children, e.g. Wps3 holds B0, B1 and
				// B2.
				for (int n = 1; n <= 4; n++)
				{
					BrokenItemInfoBubleWps w = World.Child(go, "Wps" + n).AddComponent<BrokenItemInfoBubleWps>();
					w.Wps = Enumerable.Range(0, n).Select(i => World.Child(w.gameObject, "B" + i).transform).ToList();
					wps.Add(w);
				}
				World.Add<BrokenItemInfoBuble>(go, "_bubleSprite", World.Child(go, "Sprite").AddComponent<tk2dSlicedSprite>(), "_wps", wps);
				return go;
			});
			Engine.RegisterPrefab("GUI/CurrencyReceived", delegate
			{
				GameObject go = new GameObject("CurrencyReceived");
				// A single element, Bolt, is what the animation receives.
				World.Add<CurrencyRecievedAnimation>(go, "_curElements", new List<GameObject> { World.Child(go, "Bolt") });
				return go;
			});
			Engine.RegisterPrefab("GUI/Popups/CommonWffDone", delegate
			{
				GameObject go = new GameObject("CommonWffDone");
				GameObject close = World.Child(go, "Close");
				// The close collider starts disabled; the final test checks it is still off when
				// the popup appears and on 1.5 seconds later.
				close.AddComponent<PopupCloseButton>().GetComponent<BoxCollider>().enabled = false;
				World.Add<WFFDonePopupManager>(go, "_window", World.Child(go, "Window").transform, "_boltCountLabel", World.Child(go, "Bolts").AddComponent<tk2dTextMesh>(),
					"_closeButtonCollider", close.GetComponent<BoxCollider>());
				return go;
			});
		}

		private static GameObject Part(string path, bool panel)
		{
			// The object is named after the last path segment, e.g. "WFF/Panel/Wrench" gives
			// "Wrench", so a scene part and its panel counterpart share a name, which is what
			// _usage and the inventory name checks rely on.
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), typeof(BoxCollider));
			World.Child(go, "Sprite").AddComponent<tk2dSprite>();
			if (!panel)
			{
				go.AddComponent<WorkForAlmevexScenePart>();
				return go;
			}
			// The check mark is tagged and fully transparent; the step test counts marks whose
			// alpha has reached 1 to tell how many steps are done.
			GameObject check = World.Child(go, "Check");
			check.tag = "CheckMark";
			check.AddComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
			go.AddComponent<tk2dUIItem>();
			// The sound id ends in the part name; the bubble test expects one such id in the log
			// per part it shows.
			World.Add<PanelPart>(go, "_soundID", "Sounds.Game.Part." + go.name);
			return go;
		}

		/// <summary>
		/// Eight points on one row, x running from -6.75 to 3.75 in steps of 1.5, at the given
		/// height.
		/// </summary>
		private static List<Transform> Points(string name, float y)
		{
			return Enumerable.Range(0, 8).Select(i =>
			{
				Transform t = new GameObject(name + i).transform;
				t.position = new Vector3(-6.75f + i * 1.5f, y, 0f);
				return t;
			}).ToList();
		}

		private static void Room(LevelId level)
		{
			// At z -10 the camera looks at the room laid out on z 0 and 1, which At projects to
			// screen points.
			GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(GameWFFCamera));
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0f, 0f, -10f);
			_camera = cam.GetComponent<Camera>();
			_camera.depth = 1f;
			// These tagged objects exist only to be found by tag; they have no components.
			new GameObject("Currency").tag = "CurrencyVeiw";
			new GameObject("PomogatorWp").tag = "PomogatorWp";

			// The panel's 16-unit collider spans the row of eight slots at y -4, the strip onto
			// which drags from the panel start.
			GameObject panel = new GameObject("Panel", typeof(BoxCollider));
			panel.tag = "InventoryPanel";
			panel.transform.position = new Vector3(0f, -4f, 1f);
			panel.GetComponent<BoxCollider>().size = new Vector3(16f, 1f, 1f);
			List<Transform> wps = Points("Wp", -4f);
			wps.ForEach(t => t.SetParent(panel.transform));
			_panel = World.Add<WorkForAlmevexInventoryPanel>(panel, "_panelCollider", panel.GetComponent<BoxCollider>(), "_inctrumentsWPs", wps.Select(t => new InventoryWp(t)).ToList());
			Fill(World.Add<WorkForAlmevexInventoryController>("Inventory", "_panel", _panel));
			_open = World.Add<InventoryOpenButton>("Pomogator");
			_open.transform.position = new Vector3(8f, -4.5f, 0f);
			Fill(World.Add<DedusCongratulations>("Dedus"));
			GameObject star = new GameObject("Star", typeof(tk2dSprite));
			World.Add<TipsStarAnim>(star, "_sprite", star.GetComponent<tk2dSprite>());
			World.Add<WorkForAlmevexTipsController>("Tips", "_starPrefab", star);

			GameProgressView view = Fill(World.Add<GameProgressView>("Progress"));
			_progress = view.GetComponentInChildren<tk2dTextMesh>();
			// Small parts get sixteen points in two rows at y -2 and -3, big parts eight at y 0;
			// the spawn test checks each part is parented under a point of its size.
			World.Add<WorkForAlmevexGameController>("Game", "_progressView", view, "_forSmallObjectWp", Points("Small", -2f).Concat(Points("Small", -3f)).ToList(), "_forBigObjectWp", Points("Big", 0f));

			// Items stand in a row at y 3 starting at x -7.5, 2.5 apart in the first room and 5
			// apart elsewhere.
			float x = -7.5f;
			foreach (WorkForAlmevexBreakingId id in WorkForAlmevexBreakingSerializator.Load().Where(a => a.Level == level).Select(a => a.BreakingId))
			{
				// The component class name comes from the breaking id after three text
				// replacements, e.g. an id containing "Humster" maps to a class named with
				// "Hamster".
				string type = id.ToString().Replace("Humster", "Hamster").Replace("AquariumFish", "Piranhas").Replace("WFF3Conveyor", "WFFConveyor");
				GameObject go = new GameObject(id.ToString(), typeof(BoxCollider));
				go.transform.position = new Vector3(x, 3f, 0f);
				x += level == LevelId.GameLevel1WFF ? 2.5f : 5f;
				List<BrokenItemState> states = new List<BrokenItemState>();
				// Two item states, each with an empty start transition and a repair transition
				// that hides BrokenN and shows FixedN; FixedN starts inactive, so the repair test
				// can see which state was fixed.
				for (int i = 0; i < 2; i++)
				{
					BrokenItemStateTransition repair = new BrokenItemStateTransition();
					repair._toUnactive.Add(World.Child(go, "Broken" + i));
					repair._toActive.Add(World.Child(go, "Fixed" + i));
					repair._toActive[0].SetActive(false);
					states.Add(new BrokenItemState { _startCondition = new BrokenItemStateTransition(), _onRepairCondition = repair });
				}
				// The class is looked up in the assembly that holds BrokenWFFItem, under the
				// Com.GameWFF namespace.
				Component item = go.AddComponent(typeof(BrokenWFFItem).Assembly.GetType("Com.GameWFF." + type));
				// The id and states are set before Fill, so Fill only creates children for the
				// references still empty.
				Engine.SetField(item, "BreakingId", id);
				Engine.SetField(item, "_itemStates", states);
				Fill(item);
			}
			_drawler = Fill(World.Add<WFF1Drawler>(new GameObject("Drawler", typeof(BoxCollider))));
			_drawler.transform.position = new Vector3(7f, 0f, 0f);
		}

		private static void LoadRoom(LevelId level)
		{
			World.Load(level.ToString(), delegate { Room(level); });
			// One second lets the room break its items and spawn their parts; usage ids are
			// recorded right after, while every part is still in the scene.
			Engine.Run(1f);
			foreach (ScenePart p in Parts()) _usage[p.name] = p.BreakingInnerStep.UsageId;
		}

		private static Vector2 At(Component c)
		{
			return _camera.WorldToScreenPoint(c.transform.position);
		}

		private static string Tap(Component c, float wait)
		{
			// The returned text is the output logged during the tap and the wait, which tests
			// search for sound and phrase ids.
			return World.Output(delegate { Engine.Tap(At(c)); Engine.Run(wait); });
		}

		private static string Drag(Component part, Component target)
		{
			// The panel is opened first if hidden and given 0.3 seconds, so the dragged part is on
			// screen; 1.5 seconds after the 0.2-second drag lets it land or fly back.
			if (!_panel.IsShowed) _open.GetComponent<tk2dUIItem>().SimulateClick();
			Engine.Run(0.3f);
			return World.Output(delegate { Engine.Drag(At(part), At(target), 0.2f); Engine.Run(1.5f); });
		}

		private static List<ScenePart> Parts()
		{
			// FindObjectsOfType skips inactive objects, so parts already picked up drop out of
			// this list.
			return Object.FindObjectsOfType<ScenePart>().ToList();
		}

		private static List<BrokenWFFItem> Broken()
		{
			return Object.FindObjectsOfType<BrokenWFFItem>().Where(a => a.IsBroken).ToList();
		}

		private static List<ScenePart> PartsFor(BrokenWFFItem item)
		{
			// Matches by the item's acceptance of each part's usage id, so a part that several
			// items need appears in each of their lists.
			return Parts().Where(p => item.ComparePanelPart(p.BreakingInnerStep.UsageId)).ToList();
		}

		private static PanelPart InPanel(BrokenWFFItem item)
		{
			// Active panel parts only; gives null when the panel holds nothing this item accepts.
			return _panel.GetComponentsInChildren<PanelPart>().FirstOrDefault(a => item.ComparePanelPart(_usage[a.name]));
		}

		private static string Repair(BrokenWFFItem item)
		{
			// Picks up every scene part the item needs, waiting 2.5 seconds each, before any drag.
			PartsFor(item).ForEach(p => Tap(p, 2.5f));
			string log = string.Empty;
			// At most four drags, stopping once the item is repaired, so an item that needs more
			// steps than that stays broken.
			for (int i = 0; i < 4 && item.IsBroken; i++) log += Drag(InPanel(item), item);
			return log;
		}

		private static int Screws
		{
			get { return PremiumCurrencyController.Instance.CurrencyCount; }
		}

		private static int Inventory
		{
			get { return WorkForAlmevexInventoryController.Instance.InventoryCount; }
		}

		private static MenuItemController MenuItem(GameLevelId id, params MenuItemController[] dependencies)
		{
			GameObject go = new GameObject(id.ToString());
			List<MenuItemState> states = new List<MenuItemState>();
			// One child per state; the menu tests read these children's active flags through
			// Shows.
			foreach (GameLevelState s in new[] { GameLevelState.Locked, GameLevelState.Start, GameLevelState.Continue })
			{
				MenuItemState state = new MenuItemState { StateObjects = new List<GameObject> { World.Child(go, s.ToString()) } };
				Engine.SetField(state, "_state", s);
				states.Add(state);
			}
			MenuItemOfferButton offer = Fill(World.Child(go, "Offer").AddComponent<MenuItemOfferButton>());
			MenuItemView view = World.Add<MenuItemView>(go, "_viewStates", states, "_offerButton", offer, "_objToIndicate", World.Child(go, "Lock"));
			// dependencies orders the rooms: each item lists the room before it.
			return World.Add<MenuItemController>(go, "View", view, "_levelID", id, "_dependencies", dependencies.ToList());
		}

		private static MenuItemController[] Menu()
		{
			// Filled inside the load delegate; the tests index the array straight away, so
			// World.Load runs the builder before it returns.
			MenuItemController[] items = new MenuItemController[3];
			World.Load("MenuChooseLevel", delegate
			{
				items[0] = MenuItem(GameLevelId.GameWFF1);
				items[1] = MenuItem(GameLevelId.GameWFF2, items[0]);
				items[2] = MenuItem(GameLevelId.GameWFF3, items[1]);
			});
			return items;
		}

		private static bool Shows(MenuItemController item, string child)
		{
			// Only the child's own active flag is read, not whether its parents are active.
			return item.transform.Find(child).gameObject.activeSelf;
		}

		[Fact]
		public void RoomsInTheMenuShowTheirStateAndTheOfferWhenTheScrewsSufficeWhichUnlocksAndPays()
		{
			NewWorld();
			MenuItemController[] items = Menu();
			// Fresh world: the first room starts, the others are locked, and no offer shows
			// without screws.
			Assert.True(Shows(items[0], "Start") && Shows(items[1], "Locked") && Shows(items[2], "Locked") && !Shows(items[1], "Offer"));
			items[1].gameObject.SetActive(false); // hidden and shown again, as with its panel
			items[1].gameObject.SetActive(true);

			// With 600 screws the offer appears only on the second room, whose dependency is
			// unlocked, priced at 500.
			PremiumCurrencyController.Instance.AddCurrency(600);
			Assert.True(Shows(items[1], "Offer") && !Shows(items[2], "Offer"));
			Assert.Equal("500", items[1].GetComponentInChildren<tk2dTextMesh>().text);

			items[1].View.OnBtnBuy();
			// Buying unlocks it and takes the price: 600 − 500 leaves 100.
			Assert.True(Shows(items[1], "Start") && !Shows(items[1], "Locked") && !Shows(items[1], "Offer"));
			Assert.Equal(100, Screws);
		}

		[Fact]
		public void AFirstVisitGoesThroughTheComicsThenThreeItemsBreakAndTheirPartsSpawn()
		{
			NewWorld();
			Engine.RegisterScene("Comics", delegate { World.Add<ComicsSceneManager>("Comics"); });
			Engine.RegisterScene("GameLevel1WFF", delegate { Room(LevelId.GameLevel1WFF); });
			MenuItemController[] items = Menu();
			items[0].View.OnBtnClick();
			Engine.Run(0.2f);
			Assert.Equal("Comics", World.ActiveScene);
			// The comics take under 10.5 seconds before the first room loads on its own.
			Engine.Run(10.5f);
			Assert.Equal("GameLevel1WFF", World.ActiveScene);

			Assert.Equal(3, Broken().Count);
			Assert.Equal("0%", _progress.text);
			// Parts shared between items spawn once, so the scene holds the distinct count.
			Assert.Equal(Broken().SelectMany(PartsFor).Distinct().Count(), Parts().Count);
			Assert.All(Parts(), p => Assert.StartsWith(p.BreakingInnerStep.Type == WorkForAlmevexBreakingInnerStepType.big ? "Big" : "Small", p.transform.parent.name));

			// A reloaded menu shows Continue, and a click goes straight to the room, skipping the
			// comics.
			items = Menu();
			Assert.True(Shows(items[0], "Continue"));
			items[0].View.OnBtnClick();
			Engine.Run(0.2f);
			Assert.Equal("GameLevel1WFF", World.ActiveScene);
		}

		[Fact]
		public void OnceARoomWasPassedFiveOfItsItemsBreak()
		{
			NewWorld();
			LoadRoom(LevelId.GameLevel1WFF);
			Assert.Equal(3, Broken().Count);
			// With the room marked passed, the next load breaks five items instead of three.
			WorkForAlmevexGameController.Instance.IsPassedOnce = true;
			LoadRoom(LevelId.GameLevel1WFF);
			Assert.Equal(5, Broken().Count);
		}

		[Fact]
		public void ATapOnABrokenItemShowsItsPartsInABubbleTheGuideNamesThemAnotherTapClosesIt()
		{
			NewWorld();
			LoadRoom(LevelId.GameLevel2WFF);
			BrokenWFFItem item = Broken()[0];
			string log = Tap(item, 0.5f);
			BrokenItemInfoBuble buble = item.GetComponentInChildren<BrokenItemInfoBuble>();
			List<PanelPart> shown = buble.GetComponentsInChildren<PanelPart>().ToList();
			Assert.Equal(PartsFor(item).Count, shown.Count);
			Assert.Contains("Sounds.Game.TapBrokenItem.NeedFind", log);
			// Bubble parts are clones, so "(Clone)" is cut from their names before matching sound
			// ids.
			foreach (PanelPart o in shown) Assert.Contains("Sounds.Game.Part." + o.name.Replace("(Clone)", string.Empty), log);

			// A second tap closes the bubble and leaves the object spawned from the DrytsTyts path
			// under the item.
			Tap(item, 1.5f);
			Assert.Null(item.GetComponentInChildren<BrokenItemInfoBuble>());
			Assert.NotNull(item.GetComponentInChildren<DrytsTytsSceneObject>());
		}

		[Fact]
		public void ATapOnAPartPicksItUpIntoTheRoomsInventory()
		{
			NewWorld();
			LoadRoom(LevelId.GameLevel2WFF);
			ScenePart part = Parts()[0];
			string log = Tap(part, 2.5f);
			Assert.Contains("GameLevelCommon.Guide.PraisePickUp", log);
			// The picked-up part is deactivated in the scene and a panel part of the same name,
			// possibly inactive, takes its place.
			Assert.False(part.gameObject.activeSelf);
			Assert.Equal(1, Inventory);
			Assert.Equal(part.name, _panel.GetComponentsInChildren<PanelPart>(true).Single().name);
		}

		[Fact]
		public void TheRightPartsRepairStepByStepForScrewsAndTheLastRepairsTheItem()
		{
			NewWorld();
			LoadRoom(LevelId.GameLevel2WFF);
			// Progress is measured against all steps in the room, e.g. with 8 steps one step shows
			// Mathf.Round(12.5), which rounds to the even 12, as "12%".
			int total = Broken().Sum(a => PartsFor(a).Count);
			BrokenWFFItem item = Broken().First(a => PartsFor(a).Count > 1);
			int steps = PartsFor(item).Count, screws = Screws;
			PartsFor(item).ForEach(p => Tap(p, 2.5f));

			Drag(InPanel(item), item);
			// Each correct step pays one screw.
			Assert.Equal(screws + 1, Screws);
			Assert.Equal(string.Format("{0}%", Mathf.Round(100f / total)), _progress.text);
			BrokenItemInfoBuble buble = item.GetComponentInChildren<BrokenItemInfoBuble>();
			Assert.Equal(1, buble.GetComponentsInChildren<tk2dSprite>().Count(a => a.CompareTag("CheckMark") && a.color.a == 1f));

			string log = Repair(item);
			Assert.False(item.IsBroken);
			// The finished item pays 3 more on top of a screw per step, e.g. 2 steps give +5.
			Assert.Equal(screws + steps + 3, Screws);
			Assert.Equal(string.Format("{0}%", Mathf.Round(100f * steps / total)), _progress.text);
			Assert.True(item.transform.Find("Fixed0").gameObject.activeSelf || item.transform.Find("Fixed1").gameObject.activeSelf);
			Assert.Contains("Sounds.Game.FixItem.", log);
			Assert.Equal(1, PlayerPrefs.GetInt("Achievement.AlmevexRank1.Progress"));
		}

		[Fact]
		public void AStepThatTheSamePartMeetsTwiceCompletesWhenThePartIsAppliedTwice()
		{
			NewWorld();
			LoadRoom(LevelId.GameLevel2WFF);
			WorkForAlmevexBreakingInner inner = new WorkForAlmevexBreakingInner();
			// Two steps with the same usage id, so one part applied twice must finish both.
			for (int i = 0; i < 2; i++) inner.BreakingInnerSteps.Add(new WorkForAlmevexBreakingInnerStep { UsageId = 99, PanelPartResourcesPath = "WFF/Panel/Wrench" });
			WorkForAlmevexBreaking breaking = new WorkForAlmevexBreaking { BreakingInner = { inner } };
			breaking.Broke();
			BrokenWFFItem item = Broken()[0];
			item.Init(breaking);
			// Calls the item directly with the usage id, with no drag, after re-initialising the
			// first broken item with this breaking.
			item.Action(99);
			item.Action(99);
			Assert.False(item.IsBroken);
		}

		[Fact]
		public void APartPickedUpWhenEverySlotIsTakenGetsANewSlotAndMovesUpWhenASlotFrees()
		{
			NewWorld();
			LoadRoom(LevelId.GameLevel2WFF);
			// A single slot, so the second part picked up must be given a new one.
			Engine.SetField(_panel, "_inctrumentsWPs", new List<InventoryWp> { new InventoryWp(_panel.transform.Find("Wp0")) });
			BrokenWFFItem item = Broken()[0];
			// The first part is one only this item needs, so using it frees its slot rather than
			// returning.
			Tap(PartsFor(item).First(p => Broken().Count(a => a.ComparePanelPart(p.BreakingInnerStep.UsageId)) == 1), 2.5f);
			ScenePart other = Parts().First(p => !item.ComparePanelPart(p.BreakingInnerStep.UsageId));
			Tap(other, 2.5f);
			Assert.Equal(2, Inventory);
			Drag(InPanel(item), item);
			Assert.Equal(1, Inventory);
			Assert.Equal(other.name, _panel.GetComponentsInChildren<PanelPart>().Single().name);
		}

		[Fact]
		public void APartDroppedOnAnItemThatDoesNotNeedItGivesTheFaultPhraseAndReturns()
		{
			NewWorld();
			LoadRoom(LevelId.GameLevel2WFF);
			BrokenWFFItem item = Broken()[0], other = Broken()[1];
			ScenePart part = PartsFor(item).First(p => !other.ComparePanelPart(p.BreakingInnerStep.UsageId));
			Tap(part, 2.5f);
			PanelPart po = InPanel(item);
			Vector3 home = po.transform.position;
			int screws = Screws;
			string log = Drag(po, other);
			Assert.Contains("GameLevelCommon.Guide.FaultActionPanelPart", log);
			Assert.Equal(screws, Screws);
			// The rejected part flies back to its slot, within 0.01 units, and stays in the
			// inventory.
			Assert.True(Vector3.Distance(home, po.transform.position) < 0.01f);
			Assert.Equal(1, Inventory);
			Assert.True(item.IsBroken && other.IsBroken);
		}

		[Fact]
		public void AToolThatTwoItemsNeedReturnsAfterTheFirstAndIsUsedUpByTheLast()
		{
			NewWorld();
			List<BrokenWFFItem> needing = null;
			ScenePart tool = null;
			// Parts are random per load, so the room is reloaded up to 100 times until one part is
			// needed by exactly two broken items.
			for (int i = 0; i < 100 && needing == null; i++)
			{
				LoadRoom(LevelId.GameLevel2WFF);
				tool = Parts().FirstOrDefault(p => Broken().Count(a => a.ComparePanelPart(p.BreakingInnerStep.UsageId)) == 2);
				if (tool != null) needing = Broken().Where(a => a.ComparePanelPart(tool.BreakingInnerStep.UsageId)).ToList();
			}
			Assert.Single(Parts(), p => p.name == tool.name);
			Tap(tool, 2.5f);
			PanelPart po = InPanel(needing[0]);
			Drag(po, needing[0]);
			// After the first item the shared tool stays in the panel; the second item uses it up.
			Assert.True(po.gameObject.activeSelf);
			Assert.Equal(1, Inventory);
			Drag(po, needing[1]);
			Assert.False(po.gameObject.activeSelf);
			Assert.Equal(0, Inventory);
		}

		[Fact]
		public void HintStarsShowOverThePartsLeftToFind()
		{
			NewWorld();
			LoadRoom(LevelId.GameLevel2WFF);
			List<ScenePart> parts = Parts();
			Tap(parts[0], 2.5f);
			HashSet<Transform> starred = new HashSet<Transform>();
			// 360 steps of 1/30 second simulate 12 seconds, collecting every object a star sat on.
			for (int i = 0; i < 360; i++)
			{
				Engine.Step(1f / 30f);
				foreach (TipsStarAnim star in Object.FindObjectsOfType<TipsStarAnim>()) if (star.transform.parent != null) starred.Add(star.transform.parent);
			}
			// Parts were listed before the tap, so all but the first, which was picked up, should
			// have held a star.
			Assert.Equal(parts.Skip(1).Select(p => p.transform).OrderBy(t => t.name), starred.OrderBy(t => t.name));
		}

		[Fact]
		public void AllRepairedGivesFiftyScrewsTheDonePopupWithTheVisitsScrewsThenTheMap()
		{
			NewWorld();
			LoadRoom(LevelId.GameLevel2WFF);
			int screws = Screws, steps = Broken().Sum(a => PartsFor(a).Count);
			Broken().ForEach(a => Repair(a));
			Assert.Equal("100%", _progress.text);
			Engine.Run(1f);
			Assert.True(WorkForAlmevexGameController.Instance.IsPassedOnce);
			GameObject popup = GameObject.Find("CommonWffDone(Clone)");
			Assert.Equal(string.Format("+{0}", Screws - screws), popup.GetComponentInChildren<tk2dTextMesh>().text);
			// The total is 50 for the room, 3 for each of the three items and one per step, and
			// the popup shows that gain.
			Assert.Equal(screws + 50 + 3 * 3 + steps, Screws);
			Assert.False(popup.GetComponentInChildren<BoxCollider>().enabled);
			Engine.Run(1.5f);
			Assert.True(popup.GetComponentInChildren<BoxCollider>().enabled);
			SingletonMonoBehaviour<PushController>.Instance.IsAvailibale = true;
			popup.GetComponentInChildren<PopupCloseButton>().GetComponent<tk2dUIItem>().SimulateClick();
			Engine.Run(1f);
			Assert.Equal("MenuChooseLevel", World.ActiveScene);
		}

		[Fact]
		public void RepairedAndDecorativeItemsAnimateOnATap()
		{
			NewWorld();
			LoadRoom(LevelId.GameLevel2WFF);
			WFF2Fan fan = Object.FindObjectOfType<WFF2Fan>();
			ParticleSystem air = fan.GetComponentInChildren<ParticleSystem>();
			Repair(fan);
			Assert.True(air.isPlaying);
			Tap(fan, 0.5f);
			Assert.False(air.isPlaying);

			// The _open child comes from Fill, named after the drawer's field; each tap toggles
			// its renderer.
			MeshRenderer open = _drawler.transform.Find("_open").GetComponent<MeshRenderer>();
			Tap(_drawler, 0.2f);
			Assert.True(open.enabled);
			Tap(_drawler, 0.2f);
			Assert.False(open.enabled);
		}
	}
}
