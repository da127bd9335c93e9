/*
 * Base for scene objects whose integer condition is stored in the level save under their Id.
 * Assigning Condition writes the save at once. After a load finishes, each enabled object reads
 * its saved condition once and lets the subclass apply it through LoadObjectCondition.
 */
using UnityEngine;

namespace Com.Game
{
    public abstract class AbstractAddObject : MonoBehaviour
    {
        /// <summary>Идентификатор</summary>
        public string Id;

        protected int _condition;
        public int Condition
        {
            get { return _condition; }
            set
            {
                _condition = value;
                Save();
            }
        }
        
        protected virtual void OnEnable()
        {
            //Подписаться на событие инициализации загрузки
            GameSceneSerializationController.OnLoadEnd += OnLoadComplete;
        }

        protected virtual void OnDisable()
        {
            GameSceneSerializationController.OnLoadEnd -= OnLoadComplete;
        }

        /// <summary>
        /// Событие завершения загрузки - загузить состояние
        /// </summary>
        private void OnLoadComplete()
        {
            // Unsubscribes first so the handler runs only once per enable, even if OnLoadEnd fires
            // again.
            GameSceneSerializationController.OnLoadEnd -= OnLoadComplete;
            // Assigning through the property also writes the value straight back to the save.
            Condition = GameSceneSerializationController.Instance.GetAddObjectSavedData(Id).Condition;
            LoadObjectCondition();
        }

        protected abstract void LoadObjectCondition();

        public virtual void SetCondition(int condition)
        {
            Condition = condition;
        }

        /// <summary>
        /// Произвести сохранение состояния квеста
        /// </summary>
        private void Save()
        {
            GameSceneSerializationController.Instance.SaveAddObjectData(this);
        }
    }
}
