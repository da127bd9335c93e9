/*
 * Keeps the per-level save configuration (saves version and difficulty per level id) in a static
 * list filled when the class is initialized. The list merges the config file in the cache folder
 * with the bundled default from Resources, and every change rewrites the whole list to the cache
 * file. GameSceneSerializationController reads a level's entry to build its paths and refreshes it
 * after each save.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using Newtonsoft.Json;

namespace Com.Game.Serialization
{
    public static class GameLevelsSavesConfig
    {
        #region Consts Attributes

        /// <summary>Актуальная версия серилиализации данных уровней</summary>
        public static readonly GameLevelSavesVersion CurrentSavesVersion = GameLevelSavesVersion.SAVES_VERSION_1;

        /// <summary>
        /// Recomputed on every access, so it follows the current cache folder path.
        /// </summary>
        private static string _pathToSerialize { get { return string.Format(PathToSerialize, FileManager.CacheFolderPath); }}
        private const string PathToSerialize = "{0}/GameLevelsSavesVersions.txt";

        private const string DefaultPathToSerialize = "Game/GameLevelsSavesVersions";

        #endregion
        
        #region Private Attributes

        private static List<GameLevelSavesConfig> _levelsConfig = LoadLevelsConfig();

        #endregion

        #region Public Methods

        /// <summary>
        /// Получить данные о сохранении уровня
        /// </summary>
        public static GameLevelSavesConfig GetLevelSavesConfig(GameLevelId levelId)
        {
            var levelConfig = _levelsConfig.FirstOrDefault(a => a.GameLevelId == levelId);
            if (levelConfig != null)
                return levelConfig;
            // The exception is only logged, not thrown; callers receive null.
            Debug.Log(new Exception("<color=red>Not found level saves config for LevelId = " + levelId + "</color>"));
            return null;
        }

        /// <summary>
        /// Актуализировать конфиг сохранений
        /// </summary>
        /// <param name="levelConfig">Конфиг сохранений</param>
        public static void SaveRefreshLevelConfig(GameLevelSavesConfig levelConfig)
        {
            // The version is set on the passed object; it reaches the file only when that object
            // is an element of _levelsConfig, as entries from GetLevelSavesConfig are.
            levelConfig.SavesVersion = CurrentSavesVersion;
            Save(JsonConvert.SerializeObject(_levelsConfig, Formatting.Indented));
        }

        /// <summary>
        /// Сохранить указанную сложность уровня
        /// </summary>
        /// <param name="gameLevelId">Уровень</param>
        /// <param name="difficulty">Сложность</param>
        public static void SetLevelDifficulty(GameLevelId gameLevelId, GameLevelsDifficulty difficulty)
        {
            // Requires a config for the level; for an unknown id GetLevelSavesConfig returns null
            // and this line throws.
            GetLevelSavesConfig(gameLevelId).CurrentDifficulty = difficulty;
            Save(JsonConvert.SerializeObject(_levelsConfig, Formatting.Indented));
        }

        private static List<GameLevelSavesConfig> LoadLevelsConfig()
        {
            //Актуальная информация
            List<GameLevelSavesConfig> actualSavesConfig = new List<GameLevelSavesConfig>();
            if (File.Exists(_pathToSerialize))
            {
                StreamReader sr = new StreamReader(_pathToSerialize);
                string jsonLoad = sr.ReadToEnd();
                sr.Close();
                actualSavesConfig = JsonConvert.DeserializeObject<List<GameLevelSavesConfig>>(jsonLoad);
            }

            //Дефолтная информация
            var defaultSavesConfig = JsonConvert.DeserializeObject<List<GameLevelSavesConfig>>((Resources.Load(DefaultPathToSerialize) as TextAsset).text);
            foreach (var savesConfig in defaultSavesConfig) 
            {
                // Saved entries win over defaults with the same level id; defaults only fill in
                // levels missing from the saved file, e.g. a level id present only in the bundled
                // list.
                if(!actualSavesConfig.Exists(a => a.GameLevelId == savesConfig.GameLevelId))
                    actualSavesConfig.Add(savesConfig);
            }
            return actualSavesConfig;
        }

        #endregion

        #region Save/ Load methods
        
        private static void Save(string json)
        {
            StreamWriter sw = new StreamWriter(_pathToSerialize);
            sw.Write(json);
            sw.Close();
        }

        #endregion
    }
}
