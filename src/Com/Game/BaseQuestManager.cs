/*
 * Acts as the per-scene hub of a quest level. Awake registers this component as the static
 * Instance and loads the level data and save config for GameLevelId. Start restores the serialized
 * scene and plays one of four music tracks at random. The static helpers forward to the guide,
 * tutor hand and scroll area, so they need a live Instance. Each frame the world camera, GUI
 * camera and room scrolling are locked or unlocked to match whether a popup is open, and pick-up
 * events toggle the same lock.
 */
using System;
using System.Linq;
using Com.Comics;
using Com.Game.Serialization;
using Com.Popups.Tips;
using UnityEngine;

namespace Com.Game
{
	public class BaseQuestManager : MonoBehaviour
	{
		#region Statics

		/// <summary>
		/// Set in Awake and cleared in OnDisable. Static helpers that dereference it throw while it
		/// is null.
		/// </summary>
		public static BaseQuestManager Instance = null;

		/// <summary>
		/// True after LockGame and false after UnlockGame, which Update calls in turn every frame.
		/// </summary>
		public static bool LockState;

		public static event Action<LightingSide> OnLightingChange; 

		#endregion

		#region Public Enums

		public enum LightingSide
		{
			left,
			right
		}

		#endregion

		#region Public Fields

		public GameLevelData _levelData;

		[SerializeField]
		public GameLevelId GameLevelId;

		#endregion

		#region SerializableFields

		[SerializeField]
		private GameQuestCamera _gameWorldCamera;
		[SerializeField]
		private tk2dUICamera _guiCamera;
		[SerializeField]
		private RoomScrollableArea _scrollableArea;
		[SerializeField]
		private QuestGuidManager _questGuidManager;
		[SerializeField]
		private QuestTipsController _tipsController;
		[SerializeField]
		private TutorHandContoller _tutorHandController;
		
		#endregion

		#region Private Fields

		private static bool _isEnded;
		private GameLevelSavesConfig _savesConfig;

		#endregion

		#region Getters & Setters

		public static bool IsScrollActive
		{
			get { return RoomScrollableArea.IsActive; }
		}

		public GameLevelsDifficulty CurrentDifficulty
		{
			get { return _savesConfig.CurrentDifficulty; }
		}

		public DateTime CurrentLevelStartedTime
		{
			// Reads the start time stored in PlayerPrefs under "<LevelId>_START_TIME". If the key
			// is missing or unparseable, it returns one day ago, which is never under 5 minutes,
			// so CompleteQuest then grants no speed-run achievement.
			get
			{
				DateTime time;
				if (DateTime.TryParse(PlayerPrefs.GetString(string.Format("{0}_START_TIME", _levelData.LevelId.ToString()), string.Empty), out time))
				{
					return time;
				}

				return DateTime.Now.AddDays(-1);
			}

			// Stored with DateTime.ToString() and read back with DateTime.TryParse, both using the
			// current culture.
			set { PlayerPrefs.SetString(string.Format("{0}_START_TIME", _levelData.LevelId.ToString()), value.ToString()); }
		}

		#endregion

		#region MonoBehaviour

		protected virtual void OnEnable()
		{
			PickUpObject.OnStartPickUp += LockGame;
			PickUpObject.OnEndPickUp += UnlockGame;
			TipsManager.OnUseTip += ShowTip;
		}

		protected virtual void OnDisable()
		{
			PickUpObject.OnStartPickUp -= LockGame;
			PickUpObject.OnEndPickUp -= UnlockGame;
			TipsManager.OnUseTip -= ShowTip;
			// OnEnable does not set Instance again; only Awake does, and Awake runs once per
			// object.
			Instance = null;
		}


		private void Awake()
		{
			Instance = this;
			_isEnded = false;

			_levelData = GameLevelDictionary.GetGameLevelData(GameLevelId);
			_savesConfig = GameLevelsSavesConfig.GetLevelSavesConfig(GameLevelId);
		}

		private void Start()
		{
			// Scene state is loaded in Start rather than Awake, after every Awake, including this
			// one, has set Instance and the level data.
			GameSceneSerializationController.Instance.Load();

			SoundItemManager.PlaySound(new[]
			{
				"Music.GameLevel.1",
				"Music.GameLevel.2", 
				"Music.GameLevel.3",
				"Music.GameLevel.4"}.ToList().GetRandomItem());
		}

		private void Update()
		{
		    // Runs every frame, so by the next frame the lock state follows the popup state again,
		    // even after pick-up events changed it.
		    if (SingletonMonoBehaviour<PopupManager>.Instance.IsPopupOpened)
		    {
		        LockGame();
		    }
            else
            {
                UnlockGame();
            }
		}

		#endregion

		#region Private Methods

		private void LockGame()
		{
			_gameWorldCamera.IsActive = false;
			_guiCamera.enabled = false;
			RoomScrollableArea.IsActive = false;
			LockState = true;
		}

		private void UnlockGame()
		{
			_gameWorldCamera.IsActive = true;
			_guiCamera.enabled = true;
			RoomScrollableArea.IsActive = true;
			LockState = false;
		}

		#endregion


		#region Public Methods

		public static void SetScrollState(bool state)
		{
			RoomScrollableArea.IsActive = state;
		}

		public static void WorldSetPosition(float posX)
		{
			RoomScrollableArea.WorldSetPosition(posX);
		}

		public static void WorldSetPosition(float posX, float time, bool onCompleteState = true)
		{
			RoomScrollableArea.WorldSetPosition(posX, time, onCompleteState);
		}

		public static void ShowGiudPhrase(AbstractQuestObject questObject)
		{
			Instance._questGuidManager.ShowGuidPhrase(questObject);
		}

		public static void ShowGiudPhrase(string key)
		{
			Instance._questGuidManager.ShowGuidPhrase(key);
		}

		public static void ClearGiud()
		{
			Instance._questGuidManager.ClearGuidPhrase();
		}

		public static void RepeatGuidRiddle()
		{
			Instance._questGuidManager.ShowRiddle();
		}

		public static void ShowFaultActionMessage(string key)
		{
			Instance._questGuidManager.ShowFaultActionMessage(key);
		}

		public static void ShowTip()
		{
			Instance._questGuidManager.ShowTip();
		}

		public static AbstractQuestObject GetCurrentGuidObject()
		{
			return Instance._questGuidManager.CurrentGuidObject;
		}

		public static void ShowTutorHand(Transform handWp)
		{
			 Instance._tutorHandController.Show(handWp);
		}

		public static void SetLighting(LightingSide side)
		{
			// The event is raised only when it has subscribers; otherwise the call does nothing.
			if(OnLightingChange != null)
				OnLightingChange(side);
		}
		
		public static void CompleteQuest()
		{
			Instance._levelData.LevelState = GameLevelState.Complete;
			Instance._levelData.IsComplete = true;
			// For example, a stored start of 10:00 and completion at 10:04 gives 4 minutes, which
			// is under 5, so the speed-run achievement fires.
			if (DateTime.Now.Subtract(Instance.CurrentLevelStartedTime).TotalMinutes < 5)
			{
				AchievementDictionary.AchiveAction(AchievementId.GameLevelSpeedRun);
			}
		}

		public void LoadComics(PopupId popupId)
		{
			// Sets the comics to play and the level chooser to load afterwards before starting the
			// comics scene load. The popupId argument is not read.
			ComicsSceneManager.Comics = _levelData.EndLevelComics.Comics;
			ComicsSceneManager.LevelToLoadOnComicsEnd = LevelId.MenuChooseLevel;
			SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(LevelId.Comics, true);
		}

		#endregion
	}
}
