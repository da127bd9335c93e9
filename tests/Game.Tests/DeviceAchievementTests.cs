// J37 device parts, J38 achievements.
using System.Collections.Generic;
using System.Reflection;
using Com;
using Com.Achivements;
using Com.Device;
using Com.Game;
using Com.MenuChooseLevel;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// Each test starts with NewRun and then loads scenes built by the helpers below; Device
	/// refills the static fields on every load, so after a second World.Load they point at the new
	/// scene's objects, not the old ones.
	/// </summary>
	public class DeviceAchievementTests
	{
		private static RootDevicePart _root;
		private static DevicePart _part1, _part2;
		private static ReactorDevicePart _reactor;
		private static tk2dSprite _wire1, _wire2;
		private static ParticleSystem _part2Particles;
		private static Animator _reactorLegs;
		private static GameObject _buyButton;
		/// <summary>
		/// Maps each AchievementId to its part in the device scene; IsReadyShown and the
		/// achievement tests look parts up here.
		/// </summary>
		private static Dictionary<AchievementId, AchievementDevicePart> _achievements;

		// A new run of the game: fresh prefs and saves, the device parts read again (from the defaults).
		private static void NewRun()
		{
			World.New();
			NextRunReadsDeviceSaves();
			World.RegisterPopup<PopupScreenWindow>(PopupId.CommonStore);
			Engine.RegisterPrefab("GUI/CurrencyReceived", Coins);
			Engine.RegisterPrefab("GUI/Popups/CommonAchievementInfo", InfoPopup);
			// One prefab per achievement, an empty object named by its id; the dog test finds it
			// again as Window/Preview/GameInteractiveDog(Clone) inside the info popup.
			foreach (AchievementId id in System.Enum.GetValues(typeof(AchievementId)))
			{
				// A local per pass, so each prefab delegate returns its own id's name.
				string name = id.ToString();
				Engine.RegisterPrefab("Achievements/" + name, delegate { return new GameObject(name); });
			}
		}

		private static void NextRunReadsDeviceSaves()
		{
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
			// Replaces the private static _partsData with a fresh result of the private static
			// Load, both found by reflection; if either name is absent, GetField or GetMethod
			// gives null and the line throws. Called without World.New, as in the save test, it
			// lets the next scene see the purchases of the one before.
			typeof(SerializatorDeviceParts).GetField("_partsData", flags).SetValue(null, typeof(SerializatorDeviceParts).GetMethod("Load", flags).Invoke(null, null));
		}

		private static GameObject Coins()
		{
			GameObject coins = new GameObject("CurrencyReceived");
			GameObject coin = new GameObject("Coin");
			coin.transform.SetParent(coins.transform);
			// The prefab's one "Coin" child is its element list; collecting a reward is expected
			// to leave a CurrencyReceived(Clone) in the scene.
			World.Add<CurrencyRecievedAnimation>(coins, "_curElements", new List<GameObject> { coin });
			return coins;
		}

		private static GameObject InfoPopup()
		{
			// The popup's parts sit under "Window" with fixed names because the tests reach them
			// by path: Window/Reward, Window/Preview, Window/Collect.
			GameObject popup = new GameObject("CommonAchievementInfo");
			GameObject window = new GameObject("Window");
			window.transform.SetParent(popup.transform);
			AchievementInfoPopupManager screen = popup.AddComponent<AchievementInfoPopupManager>();
			GameObject collect = World.Child(window, "Collect");
			// Collect holds the sprite whose spriteId the collect test reads (15 once the reward
			// is taken), the collider, and the button, which points back at the screen.
			AchievementInfoCollectButton button = World.Add<AchievementInfoCollectButton>(collect, "_label", Label(window, "CollectLabel"),
				"_collectButton", collect.AddComponent<tk2dSprite>(), "_collectButtonCollider", collect.AddComponent<BoxCollider>(), "_popupManager", screen);
			Engine.SetField(screen, "_window", window.transform);
			Engine.SetField(screen, "_achievementPreviewWp", World.Child(window, "Preview").transform);
			Engine.SetField(screen, "_achievementTitleLabel", Label(window, "Title"));
			Engine.SetField(screen, "_achievementDescriptoionLabel", Label(window, "Description"));
			Engine.SetField(screen, "_achievementRewardLabel", Label(window, "Reward"));
			Engine.SetField(screen, "_collectButton", button);
			return popup;
		}

		private static tk2dTextMesh Label(GameObject parent, string name)
		{
			// Each label is its own named child, so a lookup by path under the parent finds it.
			return World.Child(parent, name).AddComponent<tk2dTextMesh>();
		}

		// The device scene: root -> part 1 -> part 2 -> reactor, and the root -> each achievement part; the buy panel; the screws view.
		private static void Device()
		{
			new GameObject("ScrewsView").tag = "CurrencyVeiw";
			World.Add<DeviceSceneController>("DeviceScene");
			World.Add<DevicePlatformController>("Platform", "_mainCamera", new GameObject("Camera", typeof(Camera)).AddComponent<tk2dCamera>(),
				"_scrollableArea", new GameObject("Scroll").AddComponent<tk2dUIScrollableArea>());
			// Starts inactive; the tests read activeSelf to see whether a part's click opened the
			// buy panel.
			_buyButton = new GameObject("BuyButton");
			_buyButton.SetActive(false);
			// Price is the buy button's only text mesh, so GetComponentInChildren finds it; for
			// part 2 it reads "40".
			World.Add<DevicePartBuyManager>("BuyManager", "_buyButton", World.Add<DevicePartBuyButton>(_buyButton, "_priceLabel", Label(_buyButton, "Price")));

			_root = Part<RootDevicePart>("Root");
			_part1 = Part<DevicePart>("Part1");
			_part2 = Part<DevicePart>("Part2");
			_reactor = Part<ReactorDevicePart>("Reactor");
			// Only parts 1 and 2 carry purchase data. The tests trace their prices: with 100
			// screws, buying part 2 leaves 60 (price 40) and part 1 then leaves 30 (price 30), and
			// 30 screws buy part 1 down to 0.
			Engine.SetField(_part1, "PartData", new DevicePartData(1));
			Engine.SetField(_part2, "PartData", new DevicePartData(2));
			// Wires start black; the first test expects both to turn white only once root, part 1
			// and part 2 form an unlocked chain.
			_wire1 = Wire(_part1);
			_wire2 = Wire(_part2);
			GameObject gear = World.Child(_part1.gameObject, "Gear"), lamp = World.Child(_part1.gameObject, "Lamp");
			// The gear turns 90 degrees over 1 second, so after the one-second run the test
			// accepts a z angle from 60 to 120.
			World.Add<DeviceItemRotation>(gear, "_time", 1f, "_rotateDegree", 90f, "_isFullRotation", true);
			World.Add<DeviceItemScale>(gear);
			World.Add<DeviceItemMove>(lamp, "_maxValue", 1f, "_isVertical", true);
			World.Add<DeviceItemTurningOnOff>(lamp, "_turnObjects", new List<MeshRenderer> { lamp.AddComponent<MeshRenderer>() });
			World.Add<DeviceAlphaScaling>(lamp, "_glowingLamps", new List<tk2dSprite> { lamp.AddComponent<tk2dSprite>() });
			// Part 2's sparks are expected to play only once the connection reaches it, not merely
			// when part 2 is bought.
			_part2Particles = World.Child(_part2.gameObject, "Sparks").AddComponent<ParticleSystem>();
			World.Add<DeviceItemParticlePlay>(_part2.gameObject, "_particles", new List<ParticleSystem> { _part2Particles });
			GameObject reactor = World.Child(_reactor.gameObject, "ReactorAnim");
			_reactorLegs = reactor.AddComponent<Animator>();
			// The reactor's leg Animator is the one whose StartAnim trigger marks a connection
			// that reaches the reactor.
			World.Add<DeviceReactor>(reactor, "_reactorLight", World.Child(reactor, "Light"), "_reactorLightSprite", reactor.AddComponent<tk2dSprite>(), "_legShakeAnimator", _reactorLegs);

			_achievements = new Dictionary<AchievementId, AchievementDevicePart>();
			// Root's outgoing list starts with part 1 and then gets each achievement part in enum
			// order.
			List<AbstractDevicePart> fromRoot = new List<AbstractDevicePart> { _part1 };
			foreach (AchievementId id in System.Enum.GetValues(typeof(AchievementId)))
			{
				AchievementDevicePart part = Part<AchievementDevicePart>(id.ToString());
				Engine.SetField(part, "_achievement", id);
				tk2dSprite bg = World.Child(part.gameObject, "Bg").AddComponent<tk2dSprite>();
				// The background starts at sprite 7; the dog test expects it still 7 after the
				// reward is collected.
				bg.spriteId = 7;
				Engine.SetField(part, "_achievementSpriteBg", bg);
				Engine.SetField(part, "_achievementSpritePreview", World.Child(part.gameObject, "Preview").AddComponent<tk2dSprite>());
				Engine.SetField(part, "_achieveToReceive", World.Child(part.gameObject, "ToReceive"));
				Engine.SetField(part, "_acieveRays", World.Child(part.gameObject, "Rays"));
				Engine.SetField(part, "_stars", new List<GameObject> { World.Child(part.gameObject, "Star") });
				// Each achievement part hangs off the root alone and leads nowhere.
				Link(part, new AbstractDevicePart[] { _root }, new AbstractDevicePart[0]);
				fromRoot.Add(part);
				_achievements[id] = part;
			}
			// The chain root -> part 1 -> part 2 -> reactor; every part gets both its incoming and
			// its outgoing list.
			Link(_root, new AbstractDevicePart[0], fromRoot.ToArray());
			Link(_part1, new AbstractDevicePart[] { _root }, new AbstractDevicePart[] { _part2 });
			Link(_part2, new AbstractDevicePart[] { _part1 }, new AbstractDevicePart[] { _reactor });
			Link(_reactor, new AbstractDevicePart[] { _part2 }, new AbstractDevicePart[0]);
		}

		private static T Part<T>(string name) where T : AbstractDevicePart
		{
			GameObject go = new GameObject(name);
			// Every part gets an "Art" sprite child; the first test reads its alpha, 1 once
			// bought.
			World.Child(go, "Art").AddComponent<tk2dSprite>();
			return go.AddComponent<T>();
		}

		private static tk2dSprite Wire(AbstractDevicePart part)
		{
			// Tagged DeviceItemBG and set as the part's only outgoing wire, replacing any list set
			// before.
			tk2dSprite wire = World.Child(part.gameObject, "Wire").AddComponent<tk2dSprite>();
			wire.tag = "DeviceItemBG";
			wire.color = Color.black;
			Engine.SetField(part, "_outgoingWires", new List<tk2dBaseSprite> { wire });
			return wire;
		}

		private static void Link(AbstractDevicePart part, AbstractDevicePart[] incoming, AbstractDevicePart[] outgoing)
		{
			// New lists each call, so a part never shares a list with the arrays passed in.
			Engine.SetField(part, "_incomingParts", new List<AbstractDevicePart>(incoming));
			Engine.SetField(part, "_outgoingParts", new List<AbstractDevicePart>(outgoing));
		}

		/// <summary>
		/// The screws the player holds, read after each purchase or reward.
		/// </summary>
		private static int Screws { get { return PremiumCurrencyController.Instance.CurrencyCount; } }

		private static void Click(Component c)
		{
			// In the stub, SimulateClick raises down, then click and release at once; the single
			// 1/30 s step then lets each Update react once.
			c.GetComponent<tk2dUIItem>().SimulateClick();
			Engine.Step(1f / 30f);
		}

		private static bool IsReadyShown(AchievementId id)
		{
			// activeSelf rather than activeInHierarchy, so the flag is read even if a parent is
			// off.
			return _achievements[id].transform.Find("ToReceive").gameObject.activeSelf;
		}

		/// <summary>
		/// With 100 screws, part 2 bought first cuts the count to 60 but links nothing, because
		/// part 1 is still locked; only after part 1 is bought (down to 30) do both wires, the
		/// gear, the lamp, the sparks, the reactor and the ReactorConnected achievement respond.
		/// </summary>
		[Fact]
		public void BuyingPartsTakesScrewsAndTheConnectionReachesTheReactorOnlyThroughUnlockedParts()
		{
			NewRun();
			PremiumCurrencyController.Instance.AddCurrency(100);
			World.Load("DeviceScene", Device);
			Assert.False(_part2.IsUnlocked);

			Click(_part2);
			Assert.True(_buyButton.activeSelf);
			Assert.Equal("40", _buyButton.GetComponentInChildren<tk2dTextMesh>().text);
			// The buy click's output must include the positive sound.
			string buy = World.Output(delegate { Click(_buyButton.transform); });
			Assert.Contains("Sound: Sounds/PositiveSound", buy);
			Assert.False(_buyButton.activeSelf);
			Assert.True(_part2.IsUnlocked);
			// A bought part's collider is expected to be switched off.
			Assert.False(_part2.GetComponent<Collider>().enabled);
			Assert.Equal(1f, _part2.transform.Find("Art").GetComponent<tk2dSprite>().color.a);
			Assert.Equal(60, Screws);
			Engine.Run(1f);
			Assert.False(_part2Particles.isPlaying);
			Assert.False(IsReadyShown(AchievementId.ReactorConnected));

			Click(_part1);
			Click(_buyButton.transform);
			Engine.Run(1f);
			Assert.Equal(30, Screws);
			Assert.Equal(Color.white, _wire1.color);
			Assert.Equal(Color.white, _wire2.color);
			Assert.InRange(_part1.transform.Find("Gear").localEulerAngles.z, 60f, 120f);
			Assert.False(_part1.transform.Find("Lamp").GetComponent<MeshRenderer>().enabled);
			Assert.True(_part2Particles.isPlaying);
			Assert.True(_reactorLegs.IsTriggerSet("StartAnim"));
			Assert.True(IsReadyShown(AchievementId.ReactorConnected));
		}

		/// <summary>
		/// 29 screws are one short of part 1's price of 30, so the buy asks for more, opens the
		/// store registered in NewRun as PopupId.CommonStore, and leaves both the part and the
		/// count as they were.
		/// </summary>
		[Fact]
		public void WithoutEnoughScrewsTheGuideAsksForMoreAndTheStoreOpens()
		{
			NewRun();
			PremiumCurrencyController.Instance.AddCurrency(29);
			World.Load("DeviceScene", Device);
			Engine.Run(1f);
			Click(_part1);
			string log = World.Output(delegate { Click(_buyButton.transform); });
			Assert.Contains("/Com.NeedMoreScrews", log);
			Assert.NotNull(GameObject.Find("CommonStore(Clone)"));
			Assert.False(_part1.IsUnlocked);
			Assert.Equal(29, Screws);
		}

		/// <summary>
		/// 30 screws buy part 1 exactly; the second load re-reads the device saves without
		/// World.New, keeps the purchase, and clicking the bought part shows no buy panel and
		/// leaves the 100 new screws untouched.
		/// </summary>
		[Fact]
		public void ABoughtPartIsKeptByTheSaveAndIsNotBoughtTwice()
		{
			NewRun();
			PremiumCurrencyController.Instance.AddCurrency(30);
			World.Load("DeviceScene", Device);
			Click(_part1);
			Click(_buyButton.transform);
			Assert.Equal(0, Screws);

			NextRunReadsDeviceSaves();
			PremiumCurrencyController.Instance.AddCurrency(100);
			World.Load("DeviceScene", Device);
			Engine.Run(1f);
			Assert.True(_part1.IsUnlocked);
			Assert.False(_part2.IsUnlocked);
			Assert.Equal(Color.white, _wire1.color);
			Click(_part1);
			Assert.False(_buyButton.activeSelf);
			Assert.Equal(100, Screws);
		}

		/// <summary>
		/// The tap at screen point (5, 5) lands away from the panel; after 0.3 s the panel is still
		/// shown and by 0.6 s it is gone, so it closes between those two times.
		/// </summary>
		[Fact]
		public void TheBuyPanelClosesHalfASecondAfterATouchEndsElsewhere()
		{
			NewRun();
			World.Load("DeviceScene", Device);
			Click(_part1);
			Engine.Tap(new Vector2(5f, 5f));
			Engine.Run(0.3f);
			Assert.True(_buyButton.activeSelf);
			Engine.Run(0.3f);
			Assert.False(_buyButton.activeSelf);
			Assert.False(_part1.IsUnlocked);
		}

		/// <summary>
		/// A second DevicePartBuyManager is added in the same scene; after 0.1 s the first one must
		/// still show its buy button for part 1.
		/// </summary>
		[Fact]
		public void ASecondBuyManagerLeavesTheFirstInCharge()
		{
			NewRun();
			World.Load("DeviceScene", delegate { Device(); World.Add<DevicePartBuyManager>("Again"); });
			Engine.Run(0.1f);
			Click(_part1);
			Assert.True(_buyButton.activeSelf);
		}

		/// <summary>
		/// Each of the five rounds shows the dog, clicks it and waits 2.5 s. The run starts with no
		/// screws, so the 100 counted after collecting all come from the dog reward, which the
		/// popup labels "100".
		/// </summary>
		[Fact]
		public void TappingTheDogFiveTimesReadiesItsAchievementWhoseRewardTheDeviceGives()
		{
			NewRun();
			DogFunObject dog = null;
			World.Load("GameLevel2", delegate { dog = Dog(); });
			for (int i = 0; i < 5; i++)
			{
				dog.Show();
				Click(dog);
				Engine.Run(2.5f);
			}
			// Readiness is read from AchievementDictionary, and it must carry over from the level
			// scene to the device scene.
			Assert.True(AchievementDictionary.GetAchivement(AchievementId.GameInteractiveDog).IsReadyToRecive);

			World.Load("DeviceScene", Device);
			Assert.True(IsReadyShown(AchievementId.GameInteractiveDog));
			string open = World.Output(delegate { Click(_achievements[AchievementId.GameInteractiveDog]); });
			Assert.Contains("/Sounds.Achievement.GameInteractiveDog.Unlocked", open);
			GameObject popup = GameObject.Find("CommonAchievementInfo(Clone)");
			Assert.Equal("100", popup.transform.Find("Window/Reward").GetComponent<tk2dTextMesh>().text);
			Assert.NotNull(popup.transform.Find("Window/Preview/GameInteractiveDog(Clone)"));

			Engine.Run(1f);
			Click(popup.transform.Find("Window/Collect"));
			Engine.Run(1f);
			// Collecting must close the info popup, pay, spawn the coin animation, mark the
			// achievement received and leave nothing ready.
			Assert.Null(GameObject.Find("CommonAchievementInfo(Clone)"));
			Assert.Equal(100, Screws);
			Assert.NotNull(GameObject.Find("CurrencyReceived(Clone)"));
			Assert.True(AchievementDictionary.GetAchivement(AchievementId.GameInteractiveDog).IsRecived);
			Assert.False(AchievementDictionary.AnyAchievementReadyToRieceved());
			Assert.False(IsReadyShown(AchievementId.GameInteractiveDog));
			Assert.Equal(7, _achievements[AchievementId.GameInteractiveDog].transform.Find("Bg").GetComponent<tk2dSprite>().spriteId);
		}

		/// <summary>
		/// The four ranks get one action each per pass, 101 passes in all. With goals 10, 30, 60
		/// and 100, at pass 29 only rank 1 shows ready, at pass 30 ranks 1 and 2 do, and so on,
		/// while the event list must end up holding each rank once, in goal order.
		/// </summary>
		[Fact]
		public void EachRankBecomesReadyOnlyAtItsGoalAndTellsTheDeviceOnce()
		{
			NewRun();
			World.Load("DeviceScene", Device);
			AchievementId[] ranks = { AchievementId.AlmevexRank1, AchievementId.AlmevexRank2, AchievementId.AlmevexRank3, AchievementId.AlmevexRank4 };
			int[] goals = { 10, 30, 60, 100 };
			List<AchievementId> told = new List<AchievementId>();
			System.Action<BaseAchievement> onReady = delegate(BaseAchievement a) { told.Add(a.Achievement); };
			AchievementDictionary.OnAchievementReadyToRieceved += onReady;
			try
			{
				for (int repair = 1; repair <= 101; repair++)
				{
					foreach (AchievementId rank in ranks) AchievementDictionary.AchiveAction(rank);
					for (int r = 0; r < ranks.Length; r++) Assert.Equal(repair >= goals[r], IsReadyShown(ranks[r]));
				}
			}
			finally
			{
				// The event is static, so the handler is removed in finally; left attached, it
				// would keep adding to this test's list during later tests.
				AchievementDictionary.OnAchievementReadyToRieceved -= onReady;
			}
			Assert.Equal(ranks, told.ToArray());
		}

		/// <summary>
		/// ReactorConnected starts locked: a click gives the locked sound, a tap on Collect logs
		/// its refusal with the popup left open, and no screws are paid. One AchiveAction then
		/// readies it and collecting pays 300; after that a click plays no achievement sound, the
		/// collect sprite shows 15, and a second collect pays nothing more.
		/// </summary>
		[Fact]
		public void ALockedAchievementCannotBeCollectedAndAReadyOnePaysOnce()
		{
			NewRun();
			World.Load("DeviceScene", Device);
			Engine.Run(1f);
			AchievementDevicePart part = _achievements[AchievementId.ReactorConnected];
			Assert.Contains("Sounds.Achievement.ReactorConnected.Locked", World.Output(delegate { Click(part); }));
			Assert.Contains("TapOnLockedCollectButton", World.Output(delegate { Collect(); }));
			Assert.NotNull(GameObject.Find("CommonAchievementInfo(Clone)"));
			Close();
			Assert.Equal(0, Screws);

			AchievementDictionary.AchiveAction(AchievementId.ReactorConnected);
			Click(part);
			Collect();
			Engine.Run(1f);
			Assert.Equal(300, Screws);
			Assert.Equal(1f, part.transform.Find("Preview").GetComponent<tk2dSprite>().color.a);

			Assert.DoesNotContain("Sounds.Achievement.", World.Output(delegate { Click(part); }));
			Assert.Equal(15, InfoPopupPart("Collect").GetComponent<tk2dSprite>().spriteId);
			Assert.DoesNotContain("AchieventInfo", World.Output(delegate { Collect(); }));
			Close();
			Assert.Equal(300, Screws);
		}

		private static void Collect()
		{
			// The popup gets one second before its Collect button is clicked.
			Engine.Run(1f);
			Click(InfoPopupPart("Collect"));
		}

		private static Transform InfoPopupPart(string name)
		{
			// GameObject.Find returns only active objects, so with no open info popup this line
			// throws a NullReferenceException.
			return GameObject.Find("CommonAchievementInfo(Clone)").transform.Find("Window/" + name);
		}

		private static void Close()
		{
			// Hides the popup only when one is open, then waits a second and requires it gone, so
			// it can be called either way.
			if (GameObject.Find("CommonAchievementInfo(Clone)") != null) PopupManager.Instance.HidePopup();
			Engine.Run(1f);
			Assert.Null(GameObject.Find("CommonAchievementInfo(Clone)"));
		}

		/// <summary>
		/// The test expects 100 root taps to ready no achievement and the 101st to ready every
		/// achievement part.
		/// </summary>
		[Fact]
		public void HundredAndOneTapsOnTheRootReadyEveryAchievement()
		{
			NewRun();
			World.Load("DeviceScene", Device);
			for (int i = 0; i < 100; i++) Click(_root);
			Assert.False(AchievementDictionary.AnyAchievementReadyToRieceved());
			Click(_root);
			foreach (AchievementId id in _achievements.Keys) Assert.True(IsReadyShown(id));
		}

		/// <summary>
		/// The device scene is registered rather than loaded so that the map button's own scene
		/// change builds it. With nothing ready, the button doesn't pulse and the device opens with
		/// the no-reward sound, level music and an idle line by 15.5 s; once GameLevel1Complete is
		/// ready, a fresh map load sets the pulse trigger and the device opens with the reward
		/// sound.
		/// </summary>
		[Fact]
		public void TheMapsDeviceButtonPulsesAndTheDeviceGreetsWithARewardOnlyWhileOneWaits()
		{
			NewRun();
			Engine.RegisterScene("DeviceScene", Device);
			Animator pulse = null;
			System.Action map = delegate
			{
				GameObject button = new GameObject("DeviceButton");
				pulse = button.AddComponent<Animator>();
				World.Add<DeviceSceneButton>(button, "_levelId", LevelId.DeviceScene, "_animator", pulse);
			};
			World.Load("MenuChooseLevel", map);
			Engine.Step(1f / 30f);
			Assert.False(pulse.IsTriggerSet("StartAnim"));
			string open = World.Output(delegate { Click(pulse); Engine.Run(0.2f); });
			Assert.Equal("DeviceScene", World.ActiveScene);
			Assert.Contains("Sounds.DeviceScene.OpenWithoutReward", open);
			Assert.Contains("Sound: Sounds/Music.GameLevel.", open);
			Assert.Contains("Sounds.DeviceScene.Idle_0", World.Output(delegate { Engine.Run(15.5f); }));

			AchievementDictionary.AchiveAction(AchievementId.GameLevel1Complete);
			World.Load("MenuChooseLevel", map);
			Engine.Step(1f / 30f);
			Assert.True(pulse.IsTriggerSet("StartAnim"));
			Assert.Contains("Sounds.DeviceScene.OpenWithReward", World.Output(delegate { Click(pulse); Engine.Run(0.2f); }));
		}

		private static DogFunObject Dog()
		{
			// The collider and tk2dUIItem let Click reach the dog; four Up and four Down children
			// serve as its jump waypoints, and its own transform is the only bone waypoint.
			GameObject go = new GameObject("Dog", typeof(BoxCollider), typeof(tk2dUIItem));
			GameObject fun = World.Child(go, "Fun"), bone = World.Child(fun, "Bone"), body = World.Child(fun, "Body");
			List<Transform> up = new List<Transform>(), down = new List<Transform>();
			for (int i = 0; i < 4; i++)
			{
				up.Add(World.Child(go, "Up").transform);
				down.Add(World.Child(go, "Down").transform);
			}
			return World.Add<DogFunObject>(go, "_funObject", fun, "_bone", bone, "_dog", body, "_boneSprite", bone.AddComponent<tk2dSprite>(),
				"_dogAnimator", body.AddComponent<Animator>(), "_boneWps", new List<Transform> { go.transform }, "_jumpUpWps", up, "_jumpDownWps", down);
		}
	}
}
