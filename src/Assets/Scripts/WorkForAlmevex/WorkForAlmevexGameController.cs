/*
 * Sets up a repair level and answers queries about its broken items. On start it loads the saved
 * breakings for the current level, repairs them all and breaks a few random active ones. It binds
 * scene BrokenWFFItem objects to their data and spawns one scene part per inner step into waypoint
 * slots. Instrument steps that share a resource path share one spawned object and its UsageId.
 * Panel and progress code then asks which steps are still incomplete, and a pickup event counts
 * toward a timed achievement.
 */
using Com.GameWFF;
using DG.Tweening;
using System.Linq;
using System.Reflection;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.GameWFF
{
	public class WorkForAlmevexGameController : SceneManager<WorkForAlmevexGameController>
	{
		/// <summary>
		/// PlayerPrefs key behind IsPassedOnce; any nonzero stored int counts as passed.
		/// </summary>
		private const string IsPassedOncePrefs = "WFF_IS_PASSED_ONCE";
		
		[SerializeField]
		private GameProgressView _progressView;
		
		[HideInInspector]
		public int StartCountRepairSteps;
		
		public GameObject BrokenItemCompletePrefab;
		
		/// <summary>
		/// _sceneItems holds every breaking of the current level, and _sceneActiveItems only those
		/// whose IsActive was true at load time.
		/// </summary>
		private List<WorkForAlmevexBreaking> _sceneItems = new List<WorkForAlmevexBreaking>();
		private List<WorkForAlmevexBreaking> _sceneActiveItems = new List<WorkForAlmevexBreaking>();
		
		/// <summary>
		/// One entry per spawn attempt, pairing a resource path with its UsageId so instrument
		/// steps can reuse an earlier spawn.
		/// </summary>
		private List<SpawnedSceneObject> _spawnedScnesObjects = new List<SpawnedSceneObject>();
		
		/// <summary>
		/// Incremented for each new spawn, so UsageIds run 0, 1, 2 and so on within one scene load.
		/// </summary>
		private int _usageIdCounter = 0;
		
		[SerializeField]
		private List<Transform> _forSmallObjectWp = new List<Transform>();
		[SerializeField]
		private List<Transform> _forBigObjectWp = new List<Transform>();
		[SerializeField]
		private List<Transform> _itemsSpecialObjectWp = new List<Transform>();
		
		#region GameActionAchievementParameters
		
		/// <summary>
		/// Times of part pickups, read by OnPartPickUp; entries are never removed, so the list
		/// grows for the whole session.
		/// </summary>
		[SerializeField]
		List<DateTime> _pickUpData = new List<DateTime>();
		
		#endregion
		
		private int MaxGenerateBreakings
		{
			// Once the level has been passed, up to 5 items break per start instead of 3.
			get { return IsPassedOnce ? 5 : 3; }
		}
		
		public bool IsPassedOnce
		{
			get { return PlayerPrefs.GetInt(IsPassedOncePrefs, 0) != 0; }
			set { PlayerPrefs.SetInt(IsPassedOncePrefs, value ? 1 : 0); }
		}
		
		public float Progress
		{
			get
			{
				// Share of repair steps done, clamped to 0..1. For example, StartCountRepairSteps
				// 10 with 4 steps left gives (10 - 4) / 10 = 0.6.
				return Mathf.Clamp((float) (StartCountRepairSteps - CurrentCountRepairSteps)/StartCountRepairSteps, 0f, 1f);
			}
		}
		
		public int CurrentCountRepairSteps
		{
			// Counts incomplete inner steps across all broken items, active or not, matching how
			// InitSceneObjects totals StartCountRepairSteps.
			get
			{
				int result = 0;
				List<WorkForAlmevexBreaking> brokenItems = _sceneItems.Where(a => a.IsBroken).ToList();
				foreach (var brokeningItem in brokenItems)
				{
					result += brokeningItem.CurrentInnerBreaking.BreakingInnerSteps.Where(a => !a.IsComplete).Count();
				}
				return result;
			}
		}

		private void OnEnable()
		{
			WorkForAlmevexScenePart.OnEndPickUp += OnPartPickUp;
		}
		
		private void OnDisable()
		{
			WorkForAlmevexScenePart.OnEndPickUp -= OnPartPickUp;
		}

		protected override void OnStart()
		{
			SoundItemManager.PlaySound(new List<string>
			{
				"Music.GameLevel.1",
				"Music.GameLevel.2",
				"Music.GameLevel.3",
				"Music.GameLevel.4",
			}.GetRandomItem(), string.Empty, null);
			
			// The order matters: breakings must exist before scene objects read IsBroken, and
			// parts can only spawn for items already broken.
			_sceneItems = WorkForAlmevexBreakingSerializator.Load().Where(a => a.Level == LevelsDictionary.CurrentLevel).ToList();
			_sceneActiveItems = _sceneItems.Where(a => a.IsActive).ToList();
			
			CheckNewBreakings();
			InitSceneObjects();
			SpawnSceneParts();
			
			_progressView.Init();
			
			// The start voice line plays one second later and only when the loaded culture is
			// "ru".
			Invoke("StartSound", 1f);
		}
		
		private void StartSound()
		{
			if (SmartLocalization.LanguageManager.Instance.CurrentlyLoadedCulture.languageCode == "ru")
			{
			SoundItemManager.PlayLocalizedSound(new List<string>
			{
				"GameLevelWFFCommon.LevelStart1",
				"GameLevelWFFCommon.LevelStart2",
			}.GetRandomItem(), string.Empty, null, false);
			}
		}

		/// <summary>
		/// Every item is repaired and its step flags cleared first, so nothing carries over from a
		/// previous session.
		/// </summary>
		private void CheckNewBreakings()
		{
			_sceneItems.ForEach(a =>
			{
				a.Repair();
			});
			
			_sceneItems.ForEach(a =>
			                    {
			                    	a.CurrentInnerBreaking.BreakingInnerSteps.ForEach(b => b.IsComplete = false);
			                    });
			
			//on start - spend old and try to broke couple random items
			var tempBrokenItems = new List<WorkForAlmevexBreaking>();
			tempBrokenItems.AddRange(_sceneActiveItems);
			
			var itemsCount = tempBrokenItems.Count;
			if (tempBrokenItems.Count > 0)
			{
				// Breaks min(MaxGenerateBreakings, active count) distinct items, since each pick
				// is removed from the temp list. With 3 allowed and 7 active, 3 break; with 2
				// active, both break.
				for (int i = 0; i < Mathf.Clamp(MaxGenerateBreakings, 0, itemsCount); ++i)
				{
					var itemToBroke = tempBrokenItems.RemoveRandomItem();
					itemToBroke.Broke();
				}
			}
		}

		/// <summary>
		/// Links each scene BrokenWFFItem to its data by BreakingId and adds the step count of each
		/// broken one to StartCountRepairSteps. A scene object with no matching data is logged as
		/// an exception and skipped.
		/// </summary>
		private void InitSceneObjects()
		{
			var brokenSceneItem = FindObjectsOfType<BrokenWFFItem>().ToList();
			foreach (var sceneObject in brokenSceneItem)
			{
				var item = _sceneItems.Find(a => sceneObject.BreakingId == a.BreakingId);
				if (item != null)
				{
					sceneObject.Init(item);
					
					//set start count repair steps
					if (item.IsBroken)
					{
						StartCountRepairSteps += item.CurrentInnerBreaking.BreakingInnerSteps.Count();
					}
				}
				else
				{
					Debug.LogException(new Exception(string.Format("Missing data for Breaking with id = {0}", sceneObject.BreakingId)));
				}
			}
		}

		/// <summary>
		/// Only active, broken items get parts; steps of inactive items never receive a SceneGO or
		/// UsageId here.
		/// </summary>
		private void SpawnSceneParts()
		{
			foreach (var item in _sceneActiveItems.Where(a => a.IsBroken))
			{
				foreach (var breakingInnerStep in item.CurrentInnerBreaking.BreakingInnerSteps)
				{
					if (!breakingInnerStep.IsInstrument)
					{
						//not instrument part - spawn default way
						breakingInnerStep.UsageId = _usageIdCounter++;
						SpawnScenePart(breakingInnerStep);
						continue;
					}
					
					//tool get from spawned items
					var spawnedIteam = _spawnedScnesObjects.FirstOrDefault(a => a.ResourcesPath == breakingInnerStep.ScenePartResourcesPath);
					if (spawnedIteam == null)
					{
						breakingInnerStep.UsageId = _usageIdCounter++;
						SpawnScenePart(breakingInnerStep);
					}
					else
					{
						breakingInnerStep.UsageId = spawnedIteam.UsageId;
					}
				}
			}
		}
		
		private void SpawnScenePart(WorkForAlmevexBreakingInnerStep breakingInnerStep)
		{
			// The record is added before loading, so a path that fails to load still hands its
			// UsageId to later instrument steps.
			_spawnedScnesObjects.Add(new SpawnedSceneObject(breakingInnerStep.ScenePartResourcesPath, breakingInnerStep.UsageId));
			
			var itemResObject = Resources.Load(breakingInnerStep.ScenePartResourcesPath);
			if (itemResObject == null) return;
			
			var itemObject = Instantiate(itemResObject) as GameObject;
			breakingInnerStep.SceneGO = itemObject;
			itemObject.transform.parent = GetScenePartWp(breakingInnerStep.Type, itemResObject.name);
			
			itemObject.transform.localPosition = Vector3.zero;
			itemObject.transform.localScale = Vector3.one;
			itemObject.transform.localEulerAngles = Vector3.zero;
			
			itemObject.GetComponent<WorkForAlmevexScenePart>().Init(breakingInnerStep);
		}
		
		/// <summary>
		/// A special waypoint named "&lt;objName&gt;Wp" takes priority over the size lists. The
		/// chosen one is renamed with a "_Locked" suffix, so later lookups for that name skip it.
		/// Without special waypoints, a random big or small slot is removed from its list, so two
		/// parts never share a slot.
		/// </summary>
		private Transform GetScenePartWp(WorkForAlmevexBreakingInnerStepType breakingInnerStepType, string objName)
		{
			var currentSpWpList = _itemsSpecialObjectWp.Where(a => a.name == string.Format("{0}Wp", objName)).ToList();
			
			var spWpCount = currentSpWpList.Count;
			if (spWpCount > 0)
			{
				Transform mainWp = null;
				for (int i = 0; i < spWpCount; ++i)
				{
					mainWp = currentSpWpList.RemoveRandomItem();
					
					// Takes the first special waypoint with no scene part near it; if all are
					// occupied, the last one tried is used anyway.
					if (CheckCpecialWp(mainWp)) 
					{
						mainWp.name = string.Format("{0}Wp_Locked", objName);
						return mainWp;
					}
				}
				mainWp.name = string.Format("{0}Wp_Locked", objName);
				return mainWp;
			}

			switch (breakingInnerStepType)
			{
				case WorkForAlmevexBreakingInnerStepType.big:
					return _forBigObjectWp.RemoveRandomItem();
				default:
					return _forSmallObjectWp.RemoveRandomItem();
			}
		}
		
		private bool CheckCpecialWp(Transform wp)
		{
			// A sphere of radius 2 swept along z from -200 over every layer; the waypoint is free
			// only if no hit collider carries a WorkForAlmevexScenePart.
			var hits = Physics.SphereCastAll(new Vector3(wp.position.x, wp.position.y, -200), 2f, Vector3.forward, 1000).ToList();
			var partList = new List<WorkForAlmevexScenePart>();
			foreach (var hit in hits)
			{
				var currentList = hit.collider.GetComponents<WorkForAlmevexScenePart>().Where(a => a != null).ToList();
				if (currentList.Count > 0)
				{
					partList.AddRange(currentList);
				}
			}
			return partList.Count == 0;
		}
		
		/// <summary>
		/// True when any broken active item still has an incomplete step with this UsageId; a
		/// shared tool stays needed until all of its steps are done.
		/// </summary>
		public bool IsNecessaryPanelPart(int usageId)
		{
			var brokenItems = _sceneActiveItems.Where(a => a.IsBroken).ToList();
			foreach (var item in brokenItems)
			{
				if (item.CurrentInnerBreaking.BreakingInnerSteps.Any(a => (usageId == a.UsageId) && !a.IsComplete))
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Sets the panel object on every step with this UsageId, including completed ones and all
		/// steps that share a tool.
		/// </summary>
		public void SetPanelGO(int usageId, BasePanelObject panelObject)
		{
			var brokenItems = _sceneActiveItems.Where(a => a.IsBroken).ToList();
			foreach (var item in brokenItems)
			{
				item.CurrentInnerBreaking.BreakingInnerSteps.Where(a => a.UsageId == usageId)
					.ToList().ForEach(b => b.PanelGO = panelObject.gameObject);
			}
		}

		/// <summary>
		/// Picks uniformly among incomplete steps that have a spawned SceneGO, or returns null when
		/// none remain.
		/// </summary>
		public GameObject GetRandomScenePart()
		{
			var brokenItems = _sceneActiveItems.Where(a => a.IsBroken).ToList();
			if (brokenItems.Count > 0)
			{
				List<WorkForAlmevexBreakingInnerStep> allItems = new List<WorkForAlmevexBreakingInnerStep>();
				foreach (var item in brokenItems)
				{
					var currentList = item.CurrentInnerBreaking.BreakingInnerSteps.Where(a => (a != null) && (!a.IsComplete) && (a.SceneGO != null)).ToList();
					if (currentList.Count > 0)
					{
						allItems.AddRange(currentList);
					}
				}
				
				if (allItems.Count > 0)
				{
					return allItems.GetRandomItem().SceneGO;
				}
			}
			
			return null;
		}
		
		public List<WorkForAlmevexBreakingInnerStep> GetSceneParts()
		{
			var result = new List<WorkForAlmevexBreakingInnerStep>();
			var brokenItems = _sceneActiveItems.Where(a => a.IsBroken).ToList();
			if (brokenItems.Count > 0)
			{
				foreach (var item in brokenItems)
				{
					var currentList = item.CurrentInnerBreaking.BreakingInnerSteps.Where(a => (a != null) && (!a.IsComplete) && (a.SceneGO != null)).ToList();
					if (currentList.Count > 0)
					{
						result.AddRange(currentList);
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Grants the achievement when at least 5 pickups fall within the last five minutes,
		/// counting the one just added.
		/// </summary>
		private void OnPartPickUp()
		{
			_pickUpData.Add(DateTime.Now);
			if (_pickUpData.Where(a => ((a > DateTime.Now.AddMinutes(-5)) && (a <= DateTime.Now))).Count() >= 5)
			{
				AchievementDictionary.AchiveAction(AchievementId.SharpEyeAlmevex);
			}
		}
    }
	
	/// <summary>
	/// Remembers which resource path was spawned under which UsageId.
	/// </summary>
	public class SpawnedSceneObject
	{
		public string ResourcesPath;
		public int UsageId;
		
		public SpawnedSceneObject(string resourcesPath, int usageId)
		{
			this.ResourcesPath = resourcesPath;
			this.UsageId = usageId;
		}
	}
}
