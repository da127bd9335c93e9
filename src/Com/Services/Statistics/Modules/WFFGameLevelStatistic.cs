/*
 * Logs game start once at Start and a completion event whenever a finished step leaves the game
 * controller's Progress at 1, both labelled with a level name.
 */
using UnityEngine;
using Com.GameWFF;

namespace Com.Services.Statistics.Modules
{
    public class WFFGameLevelStatistic : MonoBehaviour
    {
        void OnEnable()
        {
            BrokenWFFItem.OnCompleteStep += CheckLevelState;
        }

        void OnDisable()
        {
            BrokenWFFItem.OnCompleteStep -= CheckLevelState;
        }

        void Start()
        {
            SingletonMonoBehaviour<StatisticController>.Instance.LogEvent("game", "start", GetLevelName());
        }

        private void CheckLevelState()
        {
            // Runs after every completed step; only steps that leave Progress at 1 log completion.
            if (SceneManager<WorkForAlmevexGameController>.Instance.Progress == 1)
                SingletonMonoBehaviour<StatisticController>.Instance.LogEvent("game", "complete", GetLevelName());
        }

        /// <summary>
        /// Maps the three WFF levels to fixed names, e.g. GameLevel2WFF gives "fixijob2"; any other
        /// level keeps the active scene's name.
        /// </summary>
        private string GetLevelName()
        {
            var name = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
            var levelId = LevelsDictionary.GetLevelIdByName(name);
            switch (levelId)
            {
                case LevelId.GameLevel1WFF: name = "fixijob1";
                    break;
                case LevelId.GameLevel2WFF: name = "fixijob2";
                    break;
                case LevelId.GameLevel3WFF: name = "fixijob3";
                    break;
            }

            return name;
        }
    }
}
