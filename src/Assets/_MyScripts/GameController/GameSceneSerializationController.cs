/*
 * Loads and saves one level's progress as a JSON document shared by its quest objects, add-on
 * objects and inventory. Quest objects subscribe before Load. Load reads the level file from the
 * cache folder, or a bundled default from Resources, deserializes it, notifies each subscriber and
 * then raises OnLoadEnd so add-on objects can read their conditions. Each later save call patches
 * the in-memory data, rewrites the whole file and refreshes the level's entry in
 * GameLevelsSavesConfig.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;
using Newtonsoft.Json;

using Com.Game.Serialization;

namespace Com.Game
{
    public class GameSceneSerializationController : MonoBehaviour
    {
        #region Consts Attributes

        /// <summary>
        /// Cache file path built from the cache folder and level name, e.g. level name A gives
        /// &lt;cache&gt;/Level_A.txt.
        /// </summary>
        private const string PathToSerialize = "{0}/Level_{1}.txt";

        /// <summary>
        /// Resources path of the bundled default; the third slot takes a difficulty suffix.
        /// </summary>
        private const string DefaultPathToSerialize = "Game/{0}/Level_{1}{2}";

        #endregion

        #region Private Attributes

        private GameLevelSavesConfig _levelSavesConfig;
        private GameLevelDataLevel _levelData;

        #endregion

        #region Static Attributes

        public static GameSceneSerializationController Instance;
        //Notification Action
        public static event System.Action OnLoadEnd;

        #endregion

        #region Unity's Methods

        /// <summary>
        /// Keeps the first controller; any later copy destroys its own game object, so Instance
        /// keeps pointing at the first.
        /// </summary>
        private void Awake ()
        {
            if (Instance != null)
                GameObject.Destroy(gameObject);
            else
                Instance = this;
        }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Начала нового уровня(включается на главном меню)
        /// </summary>
        public void RefreshLevelData()
        {
            _levelData = null;
            _levelSavesConfig = null;

            // Also forgets pending quest object subscriptions, so a new level starts with none.
            _questObjects.Clear();
        }

        #endregion

        #region Load/Save Methods

        /// <summary>Список квест-объектов, которые включаются на уровне</summary>
        [HideInInspector]
        public List<AbstractQuestObject> _questObjects = new List<AbstractQuestObject>();

        /// <summary>
        /// Подпишем квест-объект на получение информации об загрузке/сохранении
        /// </summary>
        /// <param name="questObject">Квест-объект</param>
        public void SubscriptionQuestObject(AbstractQuestObject questObject)
        {
            _questObjects.Add(questObject);
        }
        
        /// <summary>
        /// Произвести загрузку информации о квестах и инвентаре
        /// </summary>
        public void Load()
        {
            _levelSavesConfig = GameLevelsSavesConfig.GetLevelSavesConfig(BaseQuestManager.Instance.GameLevelId);
            string jsonLoad = LoadJson(_levelSavesConfig);
            // An empty or null text skips loading, so _levelData keeps its previous value and
            // OnLoadEnd is not raised.
            if (!string.IsNullOrEmpty(jsonLoad))
            {
                _levelData = JsonConvert.DeserializeObject<GameLevelDataLevel>(jsonLoad);
                // Quest objects restore first; OnLoadEnd then lets add-on objects read their
                // conditions from the same data.
                _questObjects.ForEach(a => a.OnLoadState());
                if(OnLoadEnd != null)
                    OnLoadEnd();
            }
            // The subscription list is emptied whether or not data was loaded, so quest objects
            // must subscribe again before the next Load.
            _questObjects.Clear();
        }

        private string LoadJson(GameLevelSavesConfig savesConfig)
        {
            string returnString;
            string path = GetPathToSerialize(savesConfig);
            // A saved file in the cache folder wins over the bundled default.
            if (File.Exists(path))
            {
                StreamReader sr = new StreamReader(path);
                returnString = sr.ReadToEnd();
                sr.Close();
                return returnString;
            }
            return (Resources.Load(GetDefaultPathToSerialize(savesConfig)) as TextAsset).text;
        }

        /// <summary>
        /// Получим данные загрузки квест-объекта
        /// </summary>
        /// <param name="index">Индекс квест-объекта</param>
        public GameLevelDataQuestObject GetQuestObjectSavedData(string index)
        {
            // Returns null when no entry has this index; needs Load to have filled _levelData.
            return _levelData.QuestObjects.FirstOrDefault(a => a.Index == index);
        }

        /// <summary>
        /// Получим данные загрузки дополнительного объекта
        /// </summary>
        /// <param name="id">Id дополнительного объекта</param>
        public GameLevelDataAddObject GetAddObjectSavedData(string id)
        {
            return _levelData.AddObjects.FirstOrDefault(a => a.Id == id);
        }

        /// <summary>
        /// Получим данные загрузки инвентаря
        /// </summary>
        public List<GameLevelDataInventory> GetInventory()
        {
            return _levelData.Inventory;
        }

        /// <summary>
        /// Произвести сохранение информции о состоянии квеста
        /// </summary>
        /// <param name="questObject">Квест-объект</param>
        public void SaveQuestObjectData(AbstractQuestObject questObject)
        {
            // Expects an entry with the quest object's index in the loaded data; only its State is
            // copied before the whole level is written.
            _levelData.QuestObjects.FirstOrDefault(a => a.Index == questObject.Index).State = questObject.State;
            Save(_levelSavesConfig);
        }

        /// <summary>
        /// Произвести сохранение информции об состоянии дополнительного объекта квеста
        /// </summary>
        /// <param name="addObject">Дополнительный объект</param>
        public void SaveAddObjectData(AbstractAddObject addObject)
        {
            // Same pattern keyed by Id: only Condition is copied, then the whole level is written.
            _levelData.AddObjects.FirstOrDefault(a => a.Id == addObject.Id).Condition = addObject.Condition;
            Save(_levelSavesConfig);
        }

        /// <summary>
        /// Произвести сохранение информции об инвентаре
        /// </summary>
        /// <param name="inventory">Инвентарь</param>
        public void SaveInventory(List<GameLevelDataInventory> inventory)
        {
            _levelData.Inventory = inventory;
            Save(_levelSavesConfig);
        }

        private void Save(GameLevelSavesConfig savesConfig)
        {
            // Each save writes the full level data as indented JSON, then marks the level's config
            // with the current saves version and writes the config file too.
            string jsonSave = JsonConvert.SerializeObject(_levelData, Formatting.Indented);
            SaveJson(jsonSave, savesConfig);
            GameLevelsSavesConfig.SaveRefreshLevelConfig(savesConfig);
        }
        
        private static void SaveJson(String json, GameLevelSavesConfig savesConfig)
        {
            string path = GetPathToSerialize(savesConfig);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            StreamWriter sw = new StreamWriter(path);
            sw.Write(json);
            sw.Close();
        }

        #endregion

        #region Reset Methods

        public static void ResetLevel(GameLevelId gameLevelId)
        {
            // Deleting the cache file makes the next Load fall back to the bundled default; an
            // unknown level id returns without doing anything.
            var savesConfig = GameLevelsSavesConfig.GetLevelSavesConfig(gameLevelId);
            if (savesConfig == null)
                return;

            var path = GetPathToSerialize(savesConfig);
            if (File.Exists(path))
                File.Delete(path);
        }

        public static void ResetLevelByID(GameLevelId gameLevelId)
        {
            var savesConfig = GameLevelsSavesConfig.GetLevelSavesConfig(gameLevelId);
            if (savesConfig == null)
                return;

            var path = GetPathToSerialize(savesConfig);
            if (File.Exists(path))
                File.Delete(path);
        }
        #endregion

        #region Path Methods

        private static string GetPathToSerialize(GameLevelSavesConfig savesConfig, string postFix = "")
        {
            return string.Format(PathToSerialize, FileManager.CacheFolderPath, savesConfig.GameLevelName + postFix);
        }

        private static string GetDefaultPathToSerialize(GameLevelSavesConfig savesConfig)
        {
            // The suffix is empty when the current difficulty is ligth and _ligth otherwise, so
            // level name A gives Game/A/Level_A or Game/A/Level_A_ligth.
            return string.Format(DefaultPathToSerialize, savesConfig.GameLevelName, savesConfig.GameLevelName, (BaseQuestManager.Instance.CurrentDifficulty == GameLevelsDifficulty.ligth) ? string.Empty : @"_ligth");
        }

        #endregion
    }
}
