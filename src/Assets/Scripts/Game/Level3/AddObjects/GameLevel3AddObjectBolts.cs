/*
 * Counts bolts picked up on the level by storing the count as its saved condition. Each
 * OnBoltAdded event from GameLevel3BoltQuestObject increments Condition, which saves at once. The
 * static BoltsCount exposes the count of the most recently enabled instance to other code.
 */
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3AddObjectBolts : AbstractAddObject
    {
        /// <summary>Количество подобранных болтов</summary>
        [HideInInspector]
        public int BoltsPickedUpCount;

        static GameLevel3AddObjectBolts _instance;
        /// <summary>
        /// Returns -1 while no instance has been enabled yet.
        /// </summary>
        public static int BoltsCount
        {
            get
            {
                if (_instance != null)
                    return _instance.Condition;
                else
                    return -1;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            _instance = this;
            //Увеличим счетчик поднятия болта
            GameLevel3BoltQuestObject.OnBoltAdded += AddedBolt;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            //Уменьшим счетчик поднятия болта
            GameLevel3BoltQuestObject.OnBoltAdded -= AddedBolt;
        }

        private void AddedBolt()
        {
            Condition++;
        }

        protected override void LoadObjectCondition()
        {
            // Conditions 0 to 3 map to 1 to 4; any other value, e.g. 5, falls to default and gives
            // 1.
            switch (Condition)
            {
            default:
                BoltsPickedUpCount = 1;
                break;
            case 1:
                BoltsPickedUpCount = 2;
                break;
            case 2:
                BoltsPickedUpCount = 3;
                break;
            case 3:
                BoltsPickedUpCount = 4;
                break;
            }
        }
    }
}
