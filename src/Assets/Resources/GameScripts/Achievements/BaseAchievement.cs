/*
 * One achievement. Its goal and reward are fixed at construction, while its progress and received
 * flag live in PlayerPrefs under keys built from the achievement's name. Its localization, preview
 * and sound keys are built the same way. Progress moves only while it is below the goal, and
 * SetProgress reports true only on the call that first reaches it.
 */
using UnityEngine;

namespace Com.Achivements
{
	public class BaseAchievement
	{
		private readonly int _goal;

		public BaseAchievement(AchievementId achievement, int goal, int rewardOnComplete)
		{
			Achievement = achievement;
			_goal = goal;
			RewardOnComplete = rewardOnComplete;
		}

		#region properties

		public AchievementId Achievement { get; private set; }

		public int RewardOnComplete { get; private set; }

		public string TitleLocalizationKey
		{
			get { return GetKey("Achievement.{0}.Title"); }
		}

		public string DescriptionLocalizationKey
		{
			get { return GetKey("Achievement.{0}.Description"); }
		}

		public string PreviewResourcesPath
		{
			get { return GetKey("Achievements/{0}"); }
		}

		public string LockedSoundID
		{
			get { return GetKey("Sounds.Achievement.{0}.Locked"); }
		}

		public string UnlockedSoundID
		{
			get { return GetKey("Sounds.Achievement.{0}.Unlocked"); }
		}

		public bool IsReadyToRecive
		{
			get { return Progress >= _goal; }
		}

		public bool IsRecived
		{
			get { return PlayerPrefs.GetInt(GetKey("Achievement.{0}.IsRecived"), 0) == 1; }
			set { PlayerPrefs.SetInt(GetKey("Achievement.{0}.IsRecived"), value ? 1 : 0); }
		}

		private int Progress
		{
			get { return PlayerPrefs.GetInt(GetKey("Achievement.{0}.Progress"), 0); }
			set { PlayerPrefs.SetInt(GetKey("Achievement.{0}.Progress"), value); }
		}

		#endregion

		public bool AchiveAction()
		{
			return SetProgress(Progress + 1);
		}

		public bool Unlock()
		{
			return SetProgress(_goal);
		}

		private bool SetProgress(int progress)
		{
			// With goal 5 and progress 4, AchiveAction stores 5 and returns true; every later call
			// returns false here and leaves progress at 5.
			if (IsReadyToRecive)
			{
				return false;
			}

			Progress = progress;
			return IsReadyToRecive;
		}

		private string GetKey(string format)
		{
			return string.Format(format, Achievement);
		}
	}
}
