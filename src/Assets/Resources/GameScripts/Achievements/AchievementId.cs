/*
 * Names the achievements. Each name is formatted into BaseAchievement's PlayerPrefs keys, so
 * renaming one loses its stored progress.
 */
namespace Com
{
	public enum AchievementId
	{
		GameLevel1Complete,
		GameLevel2Complete,
		GameLevel3Complete,
		GameLevelSpeedRun,
		ReactorConnected,
		SharpEyeAlmevex,
		GameInteractiveDog,
		GameInteractiveSimka,
		GameInteractiveSpider,
		AlmevexRank1,
		AlmevexRank2,
		AlmevexRank3,
		AlmevexRank4
	}
}
