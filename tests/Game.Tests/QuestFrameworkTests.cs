// J11 (level side), J12-J16, J19, J20: a small level scene built of the framework's classes, played with taps and drags.
using System;
using System.Collections.Generic;
using System.IO;
using Com;
using Com.Comics;
using Com.Game;
using Com.Game.Anims;
using Com.Game.Level1;
using Com.Game.Level2;
using Com.Game.Serialization;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;
using Item = Com.InventoryObjectType;
using State = Com.Game.QuestObjectState;

namespace Game.Tests
{
	/// <summary>
	/// Tests that build a small level scene from the quest framework's components and play it with
	/// screen taps and drags, which are converted from world positions by the game camera. NewLevel
	/// resets the world, writes a ligth-difficulty save from compact strings and registers a
	/// panel-part prefab for every item type. LoadLevel then builds serialization, cameras, the
	/// scrolling room, the guide, the inventory panel, button and manager, and the quest manager,
	/// and finally the test's own quest objects. Static fields keep the latest scene's camera,
	/// room, panel, button and waypoints for helpers such as TapOn and DragPart, and Saved reads
	/// the save file back so tests can check each change was written.
	/// </summary>
	public class QuestFrameworkTests
	{
		private static Camera _camera;
		private static Transform _room;
		private static InventoryPanel _panel;
		private static Transform _pomogator;
		private static List<Transform> _wps;
		private static GameLevelId _level;

		/// <summary>
		/// xUnit creates a new instance for each test, so this resets _level to GameLevel1 after
		/// FinishLevel2 has switched it.
		/// </summary>
		public QuestFrameworkTests()
		{
			_level = GameLevelId.GameLevel1;
		}

		// A new world in ligth difficulty whose save holds these quest objects ("Index:State"), add-objects ("Id=Condition") and items.
		private static void NewLevel(string[] saved, params Item[] items)
		{
			World.New();
			GameLevelsSavesConfig.SetLevelDifficulty(_level, GameLevelsDifficulty.ligth);
			GameLevelDataLevel save = new GameLevelDataLevel(_level, _level.ToString(), new List<GameLevelDataQuestObject>(), new List<GameLevelDataAddObject>(), new List<GameLevelDataInventory>());
			foreach (string s in saved)
			{
				// The separator picks the list: "A:Active" becomes quest object A in state Active,
				// and "GameLevel1AddObjectDoor=0" an add-object with condition 0. Enum.Parse
				// throws on an unknown state name.
				string[] p = s.Split(':', '=');
				if (s.Contains(":")) save.QuestObjects.Add(new GameLevelDataQuestObject(p[0], (State)Enum.Parse(typeof(State), p[1])));
				else save.AddObjects.Add(new GameLevelDataAddObject(p[0], int.Parse(p[1])));
			}
			// Items are saved in the given order, which is also the waypoint order the panel shows
			// them in.
			foreach (Item t in items) save.Inventory.Add(new GameLevelDataInventory(t, Uses(t)));
			File.WriteAllText(SavePath, JsonConvert.SerializeObject(save));
			foreach (Item t in Enum.GetValues(typeof(Item)))
			{
				// The copy gives each delegate its own item value.
				Item type = t;
				Engine.RegisterPrefab("Game/PanelParts/" + t, delegate { return Part(type, Uses(type)); });
			}
		}

		// Uses of an item in ligth difficulty: the screwdriver serves twice.
		private static int Uses(Item type) { return type == Item.Level1Screwdriver ? 2 : 1; }

		/// <summary>
		/// Follows _level, for example ".../Level_GameLevel1.txt".
		/// </summary>
		private static string SavePath { get { return string.Format("{0}/Level_{1}.txt", FileManager.CacheFolderPath, _level); } }

		// The level scene as it holds the framework: serialization, cameras, the scrolled room, the guide, the inventory, its panel and button.
		private static void LoadLevel(Action content)
		{
			World.Load(_level.ToString(), delegate
			{
				World.Add<GameSceneSerializationController>("Serialization");
				// The game camera renders every layer (mask -1); the GUI camera is drawn above it
				// at depth 1 and sees only layer 8 (1 << 8 = 256), the layer Gui puts objects on.
				GameObject cam = Cam("GameCamera", 0f, -1, "MainCamera");
				_camera = cam.GetComponent<Camera>();
				GameQuestCamera questCamera = World.Add<GameQuestCamera>(cam, "_castAll", true);
				GameObject gui = Cam("GUICamera", 1f, 1 << 8, "GUICamera");
				gui.AddComponent<tk2dUICamera>();

				_room = new GameObject("Room").transform;
				GameObject back = Gui("ScrollBackground", new Vector3(0f, 0f, 5f), new Vector3(40f, 12f, 1f), "Untagged");
				// The room is the scrolled content, so scrolling moves _room's local x: a 300 px
				// drag is later expected to give -3.
				tk2dUIScrollableArea area = World.Add<tk2dUIScrollableArea>(back, "_contentLength", 20f, "_contentContainer", _room, "_backgroundUIItem", back.AddComponent<tk2dUIItem>());
				RoomScrollableArea scroll = World.Add<RoomScrollableArea>("RoomScroll", "_mainCamera", cam, "_scrollableArea", area, "ScrollContainer", _room);

				GameObject dedus = new GameObject("Dedus", typeof(tk2dSprite));
				QuestGuidManager guide = World.Add<QuestGuidManager>("Guide", "_guidTextMesh", new GameObject("Text", typeof(tk2dTextMesh)), "_guidTextMeshBG", new GameObject("Back", typeof(tk2dSlicedSprite)),
					"_dedusSprites", new[] { dedus }, "_dedusShowEffectPrefab", new GameObject("Effect"));

				GameObject panel = Gui("Panel", new Vector3(0f, -4f, -1f), new Vector3(12f, 2f, 1f), "InventoryPanel");
				_wps = new List<Transform>();
				List<InventoryWp> wps = new List<InventoryWp>();
				// Four waypoints at x = -3, -1, 1 and 3 along the panel; the part of the i-th held
				// item sits under wp i.
				for (int i = 0; i < 4; i++)
				{
					_wps.Add(Gui("wp" + i, new Vector3(-3f + 2f * i, -4f, -2f), Vector3.zero, "Untagged").transform);
					_wps[i].SetParent(panel.transform);
					wps.Add(new InventoryWp(_wps[i]));
				}
				_panel = World.Add<InventoryPanel>(panel, "_panelPartsConfig", Resources.Load("Game/InventoryPanelPartsConfig"), "_panelCollider", panel, "_inctrumentsWPs", wps);
				// The inventory button and its shown position share (-8, -4); the hidden position
				// lies 3 units below.
				GameObject button = Gui("Pomogator", new Vector3(-8f, -4f, -2f), Vector3.one, "GameGUI");
				_pomogator = button.transform;
				World.Add<InventoryOpenButton>(button);
				GameObject pomogatorWp = Gui("PomogatorWp", _pomogator.position, Vector3.zero, "PomogatorWp");
				World.Add<InventoryManager>("Inventory", "PickUpedObjectsWp", new GameObject("PickUpedObjects"), "PomogatorWp", pomogatorWp, "_pomogatorAnimator", button.AddComponent<Animator>(),
					"_pomogator", button, "_pomogatorShowPos", pomogatorWp, "_pomogatorHidePos", Gui("Hidden", new Vector3(-8f, -7f, -2f), Vector3.zero, "Untagged"), "_panel", _panel);

				// The quest manager is added last among the framework objects; content then adds
				// the test's objects in the same load.
				World.Add<BaseQuestManager>("QuestManager", "GameLevelId", _level, "_gameWorldCamera", questCamera, "_guiCamera", gui, "_scrollableArea", scroll, "_questGuidManager", guide);
				content();
			});
		}

		private static GameObject Cam(string name, float depth, int mask, string tag)
		{
			// At z -10 the cameras look at the room and panel near z 0.
			GameObject go = new GameObject(name, typeof(Camera), typeof(tk2dCamera));
			go.tag = tag;
			go.transform.position = new Vector3(0f, 0f, -10f);
			go.GetComponent<Camera>().depth = depth;
			go.GetComponent<Camera>().cullingMask = mask;
			return go;
		}

		// An object of the GUI layer at a world position, with a collider of the given size if any.
		private static GameObject Gui(string name, Vector3 at, Vector3 size, string tag)
		{
			GameObject go = new GameObject(name);
			// Layer 8 matches the GUI camera's mask; a zero size adds no collider.
			go.layer = 8;
			go.tag = tag;
			go.transform.position = at;
			if (size != Vector3.zero) go.AddComponent<BoxCollider>().size = size;
			return go;
		}

		// A quest object whose scene object (a collider of type S) stands in the room at x.
		private static T Quest<T, S>(string index, float x, params object[] fields) where T : AbstractQuestObject where S : AbstractSceneObject
		{
			GameObject so = new GameObject(index + "Scene", typeof(BoxCollider));
			so.transform.SetParent(_room, false);
			// The scene object sits in the room at y 1, so it moves with the scroll.
			so.transform.localPosition = new Vector3(x, 1f, 0f);
			// Index links the quest object to its "Index:State" entry in the save; extra fields
			// are set after it as name/value pairs.
			T quest = World.Add<T>(index, "Index", index, "_sceneObject", so.AddComponent<S>());
			for (int i = 0; i < fields.Length; i += 2) Engine.SetField(quest, (string)fields[i], fields[i + 1]);
			return quest;
		}

		private static T Tap<T>(string index, float x, params object[] fields) where T : AbstractQuestObject { return Quest<T, TapSceneObject>(index, x, fields); }

		private static UsePanelPartQuestObject Use(string index, float x, Item item)
		{
			UsePanelPartQuestObject quest = Quest<UsePanelPartQuestObject, UsePanelPartSceneObject>(index, x);
			// The needed item is set on the scene object, where the drop lands.
			Engine.SetField(quest.SceneObject, "_panelPartToUse", item);
			return quest;
		}

		private static void Report(AbstractQuestObject to, params AbstractQuestObject[] from)
		{
			// Each from object gets a one-element report list, replacing any list set earlier.
			foreach (AbstractQuestObject q in from) Engine.SetField(q, "_objectsToReportComplete", new[] { to });
		}

		// A panel part prefab: a draggable item of the panel, used once in normal difficulty; the phone's charger takes the phone.
		private static GameObject Part(Item type, int usesLigth)
		{
			GameObject go = Gui(type.ToString(), Vector3.zero, Vector3.one, "Untagged");
			go.AddComponent<tk2dUIItem>();
			go.AddComponent<tk2dUIDragItem>();
			go.AddComponent<tk2dSprite>();
			World.Add<PanelPartInstrument>(go, "_panelPart", type, "_usageCountLigth", usesLigth);
			// Only the PSU part can take the phone, which yields PhoneAndPSU.
			if (type == Item.Level1PhonePSU) World.Add<UsePanelPartPanelObject>(go, "_panelPartToUse", Item.Level1MobilePhone, "_panelPartToAdd", Item.Level1PhoneAndPSU);
			return go;
		}

		/// <summary>
		/// Uses the latest scene's game camera, so it is only valid after LoadLevel.
		/// </summary>
		private static Vector2 Screen(Transform t) { return _camera.WorldToScreenPoint(t.position); }

		private static void TapOn(AbstractQuestObject quest) { Engine.Tap(Screen(quest.SceneObject.transform)); }

		/// <summary>
		/// Null when no part sits under that waypoint.
		/// </summary>
		private static PanelPartInstrument PanelPart(int wp) { return _wps[wp].GetComponentInChildren<PanelPartInstrument>(); }

		private static void DragPart(int wp, Transform onto) { Engine.Drag(Screen(PanelPart(wp).transform), Screen(onto), 0.3f); }

		private static GameLevelDataLevel Saved() { return JsonConvert.DeserializeObject<GameLevelDataLevel>(File.ReadAllText(SavePath)); }

		private static bool Holds(Item type) { return InventoryManager.Instance.IsExistsInInventory(type); }

		private static void Is(State state, params AbstractQuestObject[] quests)
		{
			foreach (AbstractQuestObject q in quests) Assert.Equal(state, q.State);
		}

		private static void OpenInventory()
		{
			// Each tap on the inventory button toggles the panel.
			Engine.Tap(Screen(_pomogator));
			Engine.Run(0.2f);
		}

		[Fact]
		public void TapCompletesTheActiveObjectOverDecorationsAndItsSequenceActivatesTheNextInOrder()
		{
			// The sequence and A start Active and the rest Unactive; tapping completes an object
			// only while it is Active.
			NewLevel(new[] { "Seq:Active", "A:Active", "B:Unactive", "C:Unactive", "Next:Unactive" });
			TapQuestObject a = null, b = null, c = null, next = null;
			QuestSequence seq = null;
			Animator animator = null;
			LoadLevel(delegate
			{
				a = Tap<TapQuestObject>("A", -4f);
				// A is given Priority 1, and a closer animated picture shares its spot, so the tap
				// reaches A over the picture. Once A is complete, the tap at the end reaches the
				// picture and triggers StartAnim.
				a.SceneObject.Priority = 1;
				GameObject picture = new GameObject("Picture", typeof(BoxCollider));
				picture.transform.position = new Vector3(-4f, 1f, -0.5f);
				animator = picture.AddComponent<Animator>();
				World.Add<AnimatorAnimationSceneObject>(picture, "_animator", animator);
				b = Tap<TapQuestObject>("B", 0f);
				c = Tap<TapQuestObject>("C", 4f);
				next = Tap<TapQuestObject>("Next", 6f);
				seq = World.Add<QuestSequence>("Seq", "Index", "Seq", "_questObjectSequence", new[] { a, b, c }, "_unlockOnComplete", new[] { next });
				// A, B and C report to the sequence, which activates them one by one and unlocks
				// Next once it completes.
				Report(seq, a, b, c);
			});

			TapOn(b);
			Is(State.Unactive, b);
			// Completing A makes the sequence activate B and leave C Unactive.
			string log = World.Output(delegate { TapOn(a); });
			Assert.Contains("Sound: Sounds/DefaultTap", log);
			Assert.False(animator.IsTriggerSet("StartAnim"));
			Is(State.Complete, a);
			Is(State.Active, b);
			Is(State.Unactive, c);

			TapOn(b);
			Is(State.Active, c);
			TapOn(c);
			Is(State.Complete, seq);
			Is(State.Active, next);
			TapOn(a);
			Assert.True(animator.IsTriggerSet("StartAnim"));
		}

		[Fact]
		public void GroupActivatesItsObjectsOnEnterAndCompletesWhenAllAreDone()
		{
			NewLevel(new[] { "Seq:Active", "Key:Active", "Group:Unactive", "X:Unactive", "Y:Unactive" });
			TapQuestObject key = null, x = null, y = null;
			QuestGroup group = null;
			LoadLevel(delegate
			{
				x = Tap<TapQuestObject>("X", -2f);
				y = Tap<TapQuestObject>("Y", 2f);
				// The group activates X and Y when it turns Active and completes once both are
				// done, in any order: Y first here.
				group = World.Add<QuestGroup>("Group", "Index", "Group", "_objectsToActiveOnStart", new[] { x, y }, "_objectsForComplete", new[] { x, y });
				key = Tap<TapQuestObject>("Key", -6f);
				// Completing Key completes the one-step sequence, which unlocks the group.
				Report(World.Add<QuestSequence>("Seq", "Index", "Seq", "_questObjectSequence", new[] { key }, "_unlockOnComplete", new[] { group }), key);
				Report(group, x, y);
			});
			Is(State.Unactive, x);

			TapOn(key);
			Is(State.Active, group, x, y);
			TapOn(y);
			Is(State.Active, group);
			TapOn(x);
			Is(State.Complete, group);
		}

		[Fact]
		public void ContainerMakesItsObjectsTappableOnlyWhileOpen()
		{
			NewLevel(new[] { "Drawer:Active", "Inside:Active", "Later:Unactive" });
			TapQuestObject inside = null, later = null;
			ContainerAnimObject drawer = null;
			Animator animator = null;
			LoadLevel(delegate
			{
				inside = Tap<TapQuestObject>("Inside", 3f);
				later = Tap<TapQuestObject>("Later", 6f);
				animator = new GameObject("DrawerAnim").AddComponent<Animator>();
				// Inside is saved Active but can't be tapped until the drawer opens. Later, saved
				// Unactive, stays so even when open, and the drawer itself stays Active.
				drawer = Tap<ContainerAnimObject>("Drawer", -3f, "_animator", animator, "_questObjects", new[] { inside, later });
			});
			TapOn(inside);
			Is(State.Active, inside);
			TapOn(drawer);
			Assert.True(animator.GetBool("IsOpened"));
			TapOn(later);
			Is(State.Unactive, later);
			TapOn(inside);
			Is(State.Complete, inside);
			Is(State.Active, drawer);
		}

		[Fact]
		public void PickedUpItemFliesToTheCentreThenIntoTheInventoryAndLigthDifficultySwapsIt()
		{
			NewLevel(new[] { "Lamp:Active" });
			// NewLevel sets ligth, so normal is set afterwards for the first half; the second
			// NewLevel restores ligth.
			GameLevelsSavesConfig.SetLevelDifficulty(_level, GameLevelsDifficulty.normal);
			PickUpObject lamp = null;
			Action build = delegate { lamp = Tap<PickUpObject>("Lamp", 3f, "_inventoryObjectType", Item.Level1Lamp, "_isLigthObjectType", true, "_inventoryObjectTypeLigth", Item.Level1Screwdriver); };
			LoadLevel(build);
			Transform item = lamp.SceneObject.transform;

			Assert.Contains("Sound: Sounds/DefaultPickUp", World.Output(delegate { TapOn(lamp); }));
			// After 0.6 s the item is at the world origin but not yet in the inventory, and the
			// object is still Active.
			Engine.Run(0.6f);
			Assert.Equal(Vector3.zero, item.position);
			Is(State.Active, lamp);
			Assert.False(Holds(Item.Level1Lamp));

			// 1.8 s more finish the flight: the item is held, its part sits at wp 0, and the save
			// lists it.
			Engine.Run(1.8f);
			Assert.True(Holds(Item.Level1Lamp));
			Is(State.Complete, lamp);
			Assert.False(item.gameObject.activeSelf);
			Assert.NotNull(PanelPart(0));
			Assert.Equal(Item.Level1Lamp, Saved().Inventory[0].ObjectType);

			NewLevel(new[] { "Lamp:Active" });
			LoadLevel(build);
			// In ligth a second tap during the pickup still leaves one completion, holding the
			// ligth item instead of the lamp.
			TapOn(lamp);
			TapOn(lamp);
			Engine.Run(0.5f);
			Is(State.Complete, lamp);
			Assert.True(Holds(Item.Level1Screwdriver));
		}

		[Fact]
		public void ObjectEnabledAgainStillAnswersTapsAndASecondSerializationControllerLeavesTheFirstInCharge()
		{
			NewLevel(new[] { "A:Active" });
			TapQuestObject a = null;
			LoadLevel(delegate
			{
				a = Tap<TapQuestObject>("A", 0f);
				// A second controller is added; the first still restores A as Active.
				World.Add<GameSceneSerializationController>("Again");
			});
			Is(State.Active, a);
			// Disabling and enabling the object must not stop it answering taps.
			a.gameObject.SetActive(false);
			a.gameObject.SetActive(true);
			TapOn(a);
			Is(State.Complete, a);
		}

		[Fact]
		public void PanelHoldsOnePartForAnItemAddedTwiceAndShowsItsPartsAfterItWasDisabled()
		{
			NewLevel(new string[0], Item.Level1Lamp);
			LoadLevel(delegate { });
			// The lamp is already loaded from the save, so adding it again leaves wp 1 empty.
			InventoryManager.Instance.AddToInventory(InventoryDictionary.GetInventoryObject(Item.Level1Lamp));
			Assert.Null(PanelPart(1));
			_panel.gameObject.SetActive(false);
			_panel.gameObject.SetActive(true);
			OpenInventory();
			Assert.Equal(1f, PanelPart(0).GetComponent<tk2dSprite>().color.a);
		}

		[Fact]
		public void InventoryButtonOpensAndClosesThePanelOnlyWhenItHoldsItems()
		{
			NewLevel(new string[0]);
			LoadLevel(delegate { });
			OpenInventory();
			// With an empty inventory the button doesn't open the panel.
			Assert.False(_panel.IsShowed);

			NewLevel(new string[0], Item.Level1Lamp);
			LoadLevel(delegate { });
			tk2dSprite sprite = PanelPart(0).GetComponent<tk2dSprite>();
			// Parts are transparent while the panel is closed, and opaque and draggable while it
			// is open.
			Assert.Equal(0f, sprite.color.a);
			OpenInventory();
			Assert.True(_panel.IsShowed);
			Assert.Equal(1f, sprite.color.a);
			Assert.True(PanelPart(0).DragEnabled);
			OpenInventory();
			Assert.False(_panel.IsShowed);
			Assert.Equal(0f, sprite.color.a);
		}

		[Fact]
		public void DraggedItemCompletesTheObjectThatNeedsItAndIsUsedUpOrReturnsWithUsesLeftElseTheGuideFaults()
		{
			NewLevel(new[] { "Socket:Active", "Bolt:Active" }, Item.Level1Lamp, Item.Level1Screwdriver);
			UsePanelPartQuestObject socket = null, bolt = null;
			LoadLevel(delegate
			{
				socket = Use("Socket", -3f, Item.Level1Lamp);
				bolt = Use("Bolt", 3f, Item.Level1Screwdriver);
			});
			// Parts follow save order: lamp at wp 0, screwdriver at wp 1.
			PanelPartInstrument lamp = PanelPart(0), screwdriver = PanelPart(1);
			// Tapping an object that needs an item only makes the guide hint.
			Assert.Contains("Sounds/en/GameLevelCommon.Guide.TapUsableItem", World.Output(delegate { TapOn(socket); Engine.Run(0.5f); }));
			OpenInventory();

			// The lamp dropped on the bolt is refused: the guide faults, the lamp returns to its
			// waypoint and the panel stays open.
			string log = World.Output(delegate { DragPart(0, bolt.SceneObject.transform); Engine.Run(0.5f); });
			Assert.Contains("Sounds/en/GameLevelCommon.Guide.FaultActionPanelPart", log);
			Is(State.Active, bolt);
			Assert.Equal(Vector3.zero, lamp.transform.localPosition);
			Assert.True(_panel.IsShowed);

			// The right item completes the socket; the lamp's single use is spent, so it leaves
			// the panel and the save.
			log = World.Output(delegate { DragPart(0, socket.SceneObject.transform); Engine.Run(0.5f); });
			Assert.Contains("Sound: Sounds/DefaultUsePanelPart", log);
			Is(State.Complete, socket);
			Assert.False(Holds(Item.Level1Lamp));
			Assert.False(lamp.gameObject.activeSelf);
			Assert.Equal(new[] { Item.Level1Screwdriver }, Saved().Inventory.ConvertAll(i => i.ObjectType));

			OpenInventory();
			// The screwdriver has moved up to wp 0. With two ligth uses, one use leaves a count of
			// 1 and it returns to its waypoint.
			DragPart(0, bolt.SceneObject.transform);
			Engine.Run(1.5f);
			Is(State.Complete, bolt);
			Assert.True(Holds(Item.Level1Screwdriver));
			Assert.Equal(1, screwdriver.UsageCount);
			Assert.Equal(_wps[0], screwdriver.transform.parent);
			Assert.Equal(Vector3.zero, screwdriver.transform.localPosition);
		}

		[Fact]
		public void ItemDraggedOntoItsPartnerInThePanelCombinesIntoTheThird()
		{
			NewLevel(new[] { "Combine:Active" }, Item.Level1MobilePhone, Item.Level1PhonePSU);
			CombinePanelPartsQuestObject combine = null;
			LoadLevel(delegate { combine = World.Add<CombinePanelPartsQuestObject>("Combine", "Index", "Combine", "_inventoryObjectType", Item.Level1PhoneAndPSU); });
			OpenInventory();

			// The phone at wp 0 dropped on the PSU at wp 1 combines them; the new part takes wp 0
			// and the save.
			string log = World.Output(delegate { DragPart(0, PanelPart(1).transform); Engine.Run(0.5f); });
			Assert.Contains("Sound: Sounds/DefaultСombinePanelParts", log);
			Is(State.Complete, combine);
			Assert.False(Holds(Item.Level1MobilePhone));
			Assert.False(Holds(Item.Level1PhonePSU));
			Assert.True(Holds(Item.Level1PhoneAndPSU));
			Assert.Equal("Level1PhoneAndPSU(Clone)", PanelPart(0).name);
			Assert.Equal(Item.Level1PhoneAndPSU, Saved().Inventory[0].ObjectType);
		}

		[Fact]
		public void RoomScrollsWhileUnlockedMovesToAPositionAndTheLightingSideReachesTheScene()
		{
			NewLevel(new[] { "Lamp:Active" });
			Renderer left = null, right = null;
			TapQuestObject lamp = null;
			LoadLevel(delegate
			{
				lamp = Tap<TapQuestObject>("Lamp", 0f);
				left = new GameObject("Left", typeof(MeshRenderer)).GetComponent<Renderer>();
				right = new GameObject("Right", typeof(MeshRenderer)).GetComponent<Renderer>();
				World.Add<SceneObjectLightingChanger>("Lighting", "_leftSide", left, "_rigthSide", right);
			});
			Vector2 centre = Screen(lamp.SceneObject.transform);
			// A 300 px leftward drag that starts on the lamp scrolls the room to -3 and doesn't
			// count as a tap.
			Engine.Drag(centre, centre - new Vector2(300f, 0f), 0.3f);
			Assert.Equal(-3f, _room.localPosition.x, 3);
			Is(State.Active, lamp);

			World.RegisterPopup<PopupScreenWindow>(PopupId.CommonRate);
			PopupManager.Instance.ShowPopup(PopupId.CommonRate);
			// While a popup is open a drag doesn't scroll.
			Engine.Drag(centre, centre - new Vector2(300f, 0f), 0.3f);
			Assert.Equal(-3f, _room.localPosition.x, 3);
			PopupManager.Instance.HidePopup();
			Engine.Run(0.5f);
			Assert.True(BaseQuestManager.IsScrollActive);

			// Without a duration the room jumps: position 5 gives local x -5.
			BaseQuestManager.WorldSetPosition(5f);
			Assert.Equal(-5f, _room.localPosition.x, 3);
			// With 1 s the room moves from -5 toward -15: about -10 at 0.5 s, and -15 once 1.1 s
			// have passed.
			BaseQuestManager.WorldSetPosition(15f, 1f);
			Engine.Run(0.5f);
			Assert.Equal(-10f, _room.localPosition.x, 1);
			Engine.Run(0.6f);
			Assert.Equal(-15f, _room.localPosition.x, 3);

			BaseQuestManager.SetLighting(BaseQuestManager.LightingSide.right);
			// The right lighting side enables the _leftSide renderer and disables _rigthSide; the
			// left side disables _leftSide.
			Assert.True(left.enabled);
			Assert.False(right.enabled);
			BaseQuestManager.SetLighting(BaseQuestManager.LightingSide.left);
			Assert.False(left.enabled);
		}

		[Fact]
		public void EveryChangeIsSavedAtOnceAndALoadRestoresItUntilTheLevelIsReset()
		{
			TapQuestObject flash = null;
			PickUpObject lamp = null;
			Transform leaf = null;
			GameLevel1AddObjectDoor door = null;
			Action content = delegate
			{
				flash = Tap<TapQuestObject>("QuestObjectFlashligth", -3f);
				lamp = Tap<PickUpObject>("QuestObjectLamp", 3f, "_inventoryObjectType", Item.Level1Lamp);
				leaf = new GameObject("DoorLeaf").transform;
				// The door's Id matches the add-object entry "GameLevel1AddObjectDoor=0" in the
				// save.
				door = World.Add<GameLevel1AddObjectDoor>("Door", "Id", "GameLevel1AddObjectDoor", "_door", leaf, "_locker", new GameObject("Locker").AddComponent<Animator>());
			};
			NewLevel(new[] { "QuestObjectFlashligth:Active", "QuestObjectLamp:Active", "GameLevel1AddObjectDoor=0" });
			LoadLevel(content);
			TapOn(flash);
			// Each change is written at once: the tap, the pickup after 2.5 s and the door
			// condition all appear in the save.
			Assert.Equal(State.Complete, Saved().QuestObjects[0].State);
			TapOn(lamp);
			Engine.Run(2.5f);
			Assert.Equal(State.Complete, Saved().QuestObjects[1].State);
			Assert.Equal(Item.Level1Lamp, Saved().Inventory[0].ObjectType);
			door.SetCondition(2);
			Assert.Equal(2, Saved().AddObjects[0].Condition);

			// Reloading without NewLevel restores from the same save: the flash is done and
			// inactive, the lamp hidden and held, and the door leaf at the condition-2 position.
			LoadLevel(content);
			Is(State.Complete, flash);
			Assert.False(flash.SceneObject.IsActive);
			Assert.False(lamp.SceneObject.gameObject.activeSelf);
			Assert.True(Holds(Item.Level1Lamp));
			Assert.NotNull(PanelPart(0));
			Assert.Equal(-6.5f, leaf.localPosition.x);

			// StartReplay deletes the save, and the next load shows states other than those
			// NewLevel wrote: the lamp is Unactive and nothing is held.
			GameLevelDictionary.GetGameLevelData(GameLevelId.GameLevel1).StartReplay();
			Assert.False(File.Exists(SavePath));
			LoadLevel(content);
			Is(State.Active, flash);
			Is(State.Unactive, lamp);
			Assert.False(Holds(Item.Level1Lamp));
			Assert.Equal(-0.11f, leaf.localPosition.x);
		}

		// Level 2's last object picked up at the given minutes after the level's start.
		private static GameLevelData FinishLevel2(double minutes)
		{
			// Switches NewLevel, SavePath and LoadLevel to GameLevel2; the constructor switches
			// back for the next test.
			_level = GameLevelId.GameLevel2;
			NewLevel(new[] { "GameLevel2MetalDetactor:Active" });
			Engine.RegisterPrefab("Game/GameLevel2/winObj", delegate { return new GameObject("WinObj"); });
			// A bare complete popup: one window object serves as window, item place and close
			// collider.
			Engine.RegisterPrefab("GUI/Popups/CommonGameLevelComplete", delegate
			{
				GameObject popup = new GameObject("CommonGameLevelComplete");
				GameObject window = new GameObject("Window", typeof(BoxCollider));
				window.transform.SetParent(popup.transform);
				World.Add<GameWinPopupManager>(popup, "_window", window, "_itemWp", window, "_closeButtonCollider", window);
				return popup;
			});
			GameLevel2MetalDetactor detector = null;
			LoadLevel(delegate { detector = Tap<GameLevel2MetalDetactor>("GameLevel2MetalDetactor", 3f, "_inventoryObjectType", Item.Level2MetalDetector, "_chestLoot", new GameObject("Loot")); });
			// Moving the start time back makes the level read the given minutes as elapsed.
			BaseQuestManager.Instance.CurrentLevelStartedTime = DateTime.Now.AddMinutes(-minutes);
			TapOn(detector);
			Engine.Run(2.5f);
			return GameLevelDictionary.GetGameLevelData(GameLevelId.GameLevel2);
		}

		[Fact]
		public void LastObjectCompletesTheLevelWithSpeedRunUnderFiveMinutesThenThePopupAndTheEndComicsFollow()
		{
			// Six minutes earn the level's achievement but not the speed run; one minute earns
			// both.
			FinishLevel2(6);
			Assert.True(AchievementDictionary.GetAchivement(AchievementId.GameLevel2Complete).IsReadyToRecive);
			Assert.False(AchievementDictionary.GetAchivement(AchievementId.GameLevelSpeedRun).IsReadyToRecive);

			GameLevelData level = FinishLevel2(1);
			Assert.Equal(GameLevelState.Complete, level.LevelState);
			Assert.True(level.IsComplete);
			Assert.True(AchievementDictionary.GetAchivement(AchievementId.GameLevelSpeedRun).IsReadyToRecive);
			// The complete popup appears within 1.5 s, and 5 s later the end comics play, set to
			// return to the map.
			Engine.Run(1.5f);
			Assert.NotNull(GameObject.Find("CommonGameLevelComplete(Clone)"));

			Engine.Run(5f);
			Assert.Equal("Comics", World.ActiveScene);
			Assert.Equal(ComicsType.EndGameLevel2Comics, ComicsSceneManager.Comics);
			Assert.Equal(LevelId.MenuChooseLevel, ComicsSceneManager.LevelToLoadOnComicsEnd);
		}
	}
}
