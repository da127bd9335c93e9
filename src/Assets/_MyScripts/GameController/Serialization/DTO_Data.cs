/*
 * Serializable records for level saves. GameLevelDataLevel groups one level's quest-object,
 * add-object and inventory records in lists. GameLevelSavesConfig holds a level's save version and
 * current difficulty. The data sits in public fields, and each constructor only copies its
 * arguments into them, with no checks.
 */
using System;
using System.Collections.Generic;

namespace Com.Game.Serialization
{
    [Serializable]
    public class GameLevelDataAddObject
    {
        /// <summary>Id</summary>
        public string Id;
        /// <summary>Состояния</summary>
        public int Condition;

        /// <summary>
        /// Any id, null included, and any condition are accepted. The condition is a plain int with
        /// no range limit.
        /// </summary>
        public GameLevelDataAddObject(string id, int condition)
        {
            Id = id;
            Condition = condition;
        }
    }

    [Serializable]
    public class GameLevelDataInventory
    {
        /// <summary>Тип объекта инвентаря</summary>
        public InventoryObjectType ObjectType;
        /// <summary>Количество подсказок использовано для объекта</summary>
        public int ObjectUsageCount;

        /// <summary>
        /// ObjectUsageCount is stored as given, so a caller must add to it and build a new record
        /// or set the field itself.
        /// </summary>
        public GameLevelDataInventory(InventoryObjectType objectType, int objectUsageCount)
        {
            ObjectType = objectType;
            ObjectUsageCount = objectUsageCount;
        }
    }

    [Serializable]
    public class GameLevelDataLevel
    {
        /// <summary>Индекс уровня</summary>
        public GameLevelId LevelId;
        /// <summary>Название уровня</summary>
        public string LevelName;
        /// <summary>Список квест-объектов Индекс/Состояние</summary>
        public List<GameLevelDataQuestObject> QuestObjects;
        /// <summary>Список дополнительных объектов Id/Состояние</summary>
        public List<GameLevelDataAddObject> AddObjects;
        /// <summary>Список инвентаря Тип/Количество использований</summary>
        public List<GameLevelDataInventory> Inventory;

        /// <summary>
        /// The lists are assigned, not copied, so later changes to the caller's lists show up in
        /// this record. A null list is stored as null.
        /// </summary>
        public GameLevelDataLevel(GameLevelId levelId, string levelName, List<GameLevelDataQuestObject> questObjects, List<GameLevelDataAddObject> addObjects, List<GameLevelDataInventory> inventory)
        {
            LevelId = levelId;
            LevelName = levelName;
            QuestObjects = questObjects;
            AddObjects = addObjects;
            Inventory = inventory;
        }
    }

    [Serializable]
    public class GameLevelDataQuestObject
    {
        /// <summary>Индекс</summary>
        public string Index;
        /// <summary>Состояний</summary>
        public QuestObjectState State;

        /// <summary>
        /// Index is a string key, which differs from GameLevelDataAddObject, where the key is
        /// called Id.
        /// </summary>
        public GameLevelDataQuestObject(string index, QuestObjectState state)
        {
            Index = index;
            State = state;
        }
    }

    [Serializable]
    public class GameLevelSavesConfig
    {
        /// <summary>Id уровня</summary>
        public GameLevelId GameLevelId;
        /// <summary>Название уровня</summary>
        public string GameLevelName;
        /// <summary>Версия соханения уровня</summary>
        public GameLevelSavesVersion SavesVersion;
        /// <summary>Текущая сложность</summary>
        public GameLevelsDifficulty CurrentDifficulty;

        /// <summary>
        /// The saves version sits beside the level id, so a reader can compare it before it uses
        /// the level data.
        /// </summary>
        public GameLevelSavesConfig(GameLevelId gameLevel, string gameLevelName, GameLevelSavesVersion savesVersion, GameLevelsDifficulty currentDifficulty)
        {
            GameLevelId = gameLevel;
            GameLevelName = gameLevelName;
            SavesVersion = savesVersion;
            CurrentDifficulty = currentDifficulty;
        }
    }
}
