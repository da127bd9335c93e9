/*
 * Holds a static table of level entries that every caller shares and changes in place. Lookups
 * scan the table by GameLevelId, unlocking moves a locked entry to Start, and resetting hands
 * every entry to its own FullReset. Because the list is static, a change made through
 * UnlockGameLevel stays visible to all later lookups until ResetGameLevels runs.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;


namespace Com
{
    /// <summary>
    /// All members are static, so the class is used without an instance.
    /// </summary>
    public class GameLevelDictionary
    {

        /// <summary>
        /// Seven entries in a fixed order: GameWFF1 and GameLevelNewYear begin in Start and the
        /// other five begin Locked. Each entry pairs a GameLevelId with a LevelId, two comics
        /// values, a starting state and an integer (0, 500, 2000, 5000 or 0 here) whose use lies in
        /// GameLevelData.
        /// </summary>
        static List<GameLevelData> _levelsData = new List<GameLevelData>()
                                                 {
                                                    new GameLevelData(GameLevelId.GameWFF1,
                                                                      LevelId.GameLevel1WFF,
                                                                      Comics.ComicsType.StartWffComics,
                                                                      Comics.ComicsType.StartWffComics,
                                                                      GameLevelState.Start,
                                                                      0),

                                                     new GameLevelData(GameLevelId.GameWFF2,
                                                                      LevelId.GameLevel2WFF,
                                                                      Comics.ComicsType.StartWffComics,
                                                                      Comics.ComicsType.StartWffComics,
                                                                      GameLevelState.Locked,
                                                                      500),

                                                     new GameLevelData(GameLevelId.GameWFF3,
                                                                      LevelId.GameLevel3WFF,
                                                                      Comics.ComicsType.StartWffComics,
                                                                      Comics.ComicsType.StartWffComics,
                                                                      GameLevelState.Locked,
                                                                      2000),

                                                    new GameLevelData(GameLevelId.GameLevel1, 
                                                                      LevelId.GameLevel1, 
                                                                      Comics.ComicsType.StartGameLevel1Comics,
                                                                      Comics.ComicsType.EndGameLevel1Comics, 
                                                                      GameLevelState.Locked,
                                                                      5000),

                                                    new GameLevelData(GameLevelId.GameLevel2,
                                                                      LevelId.GameLevel2,
                                                                      Comics.ComicsType.StartGameLevel2Comics,
                                                                      Comics.ComicsType.EndGameLevel2Comics,
                                                                      GameLevelState.Locked,
                                                                      0),

                                                    new GameLevelData(GameLevelId.GameLevel3,
                                                                      LevelId.GameLevel3,
                                                                      Comics.ComicsType.StartGameLevel3Comics,
                                                                      Comics.ComicsType.EndGameLevel3Comics,
                                                                      GameLevelState.Locked,
                                                                      0),

                                                    new GameLevelData(GameLevelId.GameLevelNewYear,
                                                                      LevelId.GameLevelNewYear,
                                                                      Comics.ComicsType.StartGameLevelNewYearComics,
                                                                      Comics.ComicsType.StartGameLevelNewYearComics,
                                                                      GameLevelState.Start,
                                                                      0),
                                                 };


        /// <summary>
        /// Returns the first entry whose LevelId matches, so if an id appears twice only the
        /// earlier entry is ever found. On a miss it logs an exception to Unity's console without
        /// throwing and returns null, so callers have to check the result.
        /// </summary>
        public static GameLevelData GetGameLevelData(GameLevelId levelId)
        {
            GameLevelData data = _levelsData.FirstOrDefault(a => a.LevelId == levelId);

            if(data != null)
            {
                return data;
            }
            else
            {
                Debug.LogException(new Exception("Not found game level data for LevelId = " + levelId.ToString()));
                return null;
            }
        }


        /// <summary>
        /// The id has to be in the table, because the looked-up entry is dereferenced directly.
        /// Only a Locked entry changes, to Start; entries in Start, Continue or Complete keep their
        /// state, so repeated calls have no further effect.
        /// </summary>
        public static void UnlockGameLevel(GameLevelId levelId)
        {
            GameLevelData data = GetGameLevelData(levelId);

            if(data.LevelState == GameLevelState.Locked)
            {
                data.LevelState = GameLevelState.Start;
            }
        }

        public static void ResetGameLevels()
        {
            // Each entry restores itself through FullReset; the list keeps its seven entries in
            // the same order.
            _levelsData.ForEach(a => a.FullReset());
        }

    }
}
