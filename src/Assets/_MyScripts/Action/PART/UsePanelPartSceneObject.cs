using System;
using UnityEngine;

namespace Com.Game
{
    [RequireComponent(typeof(BoxCollider))]
    public class UsePanelPartSceneObject : AbstractSceneObject
    {
        /// <summary>Открыть игровой попап</summary>
        [SerializeField]
        public bool IsOpenGamePopup;
        /// <summary>Элемент автоматически не используется</summary>
        [SerializeField]
        public bool IsNotUsed;
        /// <summary>Вид элемента панели(ПАНЕЛЬ, ВИННТ)</summary>
        [SerializeField]
        protected InventoryObjectType _panelPartToUse;
        /// <summary>Трансформация элемента панели</summary>
        [SerializeField]
        private Transform _panelPartWp;

        /// <summary>
        /// Сравнить требуемый элемент панели с текущим
        /// </summary>
        /// <param name="panelPartType">Тип элемента панели</param>
        /// <returns>Результат сравнения</returns>
        public bool ComparePanelPart(InventoryObjectType panelPartType)
        {
            if ((panelPartType == _panelPartToUse) && IsActive)
                return true;
            return false;
        }

        /// <summary>
        /// Получить трансформацию элемента панели
        /// </summary>
        /// <returns>Трансформация элемента панели</returns>
        public Transform GetPanelPartWp()
        {
            return _panelPartWp;
        }

        /// <summary>
        /// Использовать элемент панели
        /// </summary>
        public virtual void Action()
        {
            OnActionEvent();
        }
    }
}
