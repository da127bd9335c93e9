/*
 * Keeps the fixed table of achievements, each with a goal count and a reward, and turns game
 * actions into progress on them. AchiveAction adds one step to an achievement and raises
 * OnAchievementReadyToRieceved when that step reaches the goal. UnlockAllAchievements pushes every
 * achievement still below its goal straight to it and raises the event for each one.
 * AnyAchievementReadyToRieceved tells whether some achievement is at its goal but not yet marked
 * received.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Achivements;

namespace Com
{
	public static class AchievementDictionary
	{
		private static List<BaseAchievement> _achievements = new List<BaseAchievement>
		{
			new BaseAchievement(AchievementId.GameLevel1Complete, 1, 300),
			new BaseAchievement(AchievementId.GameLevel2Complete, 1, 300),
			new BaseAchievement(AchievementId.GameLevel3Complete, 1, 300),
			new BaseAchievement(AchievementId.GameLevelSpeedRun, 1, 500),
			new BaseAchievement(AchievementId.ReactorConnected, 1, 300),
			new BaseAchievement(AchievementId.SharpEyeAlmevex, 1, 200),
			new BaseAchievement(AchievementId.GameInteractiveDog, 5, 100),
			new BaseAchievement(AchievementId.GameInteractiveSimka, 5, 100),
			new BaseAchievement(AchievementId.GameInteractiveSpider, 5, 100),
			new BaseAchievement(AchievementId.AlmevexRank1, 10, 100),
			new BaseAchievement(AchievementId.AlmevexRank2, 30, 200),
			new BaseAchievement(AchievementId.AlmevexRank3, 60, 300),
			new BaseAchievement(AchievementId.AlmevexRank4, 100, 500)
		};

		public static event Action<BaseAchievement> OnAchievementReadyToRieceved;

		public static BaseAchievement GetAchivement(AchievementId achievement)
		{
			// Every AchievementId value has one entry, so null comes back only for a value outside
			// the enum.
			return _achievements.FirstOrDefault(a => a.Achievement == achievement);
		}

		public static void AchiveAction(AchievementId achievement)
		{
			BaseAchievement data = GetAchivement(achievement);

			if (data.AchiveAction())
			{
				RaiseReady(data);
			}
		}

		public static bool AnyAchievementReadyToRieceved()
		{
			return _achievements.Any(a => a.IsReadyToRecive && !a.IsRecived);
		}

		public static void UnlockAllAchievements()
		{
			_achievements.Where(a => a.Unlock()).ToList().ForEach(RaiseReady);
		}

		private static void RaiseReady(BaseAchievement achievement)
		{
			if (OnAchievementReadyToRieceved != null)
			{
				OnAchievementReadyToRieceved(achievement);
			}
		}
	}
}
