/*
 * Relays metal-detector drags to listeners on each instance and keeps the inventory from getting a
 * second copy of this item type. The subscription to the static detector event follows OnEnable
 * and OnDisable, so a disabled object gets no drags.
 */
using System;

namespace Com.Game.Level3
{
    public class GameLevel3BoltQuestObject : PickUpObject
    {
        #region Public events

        public static event Action OnBoltAdded;
        
        public event Action<bool> OnDragMetalDetector;

        #endregion

        #region Override

        protected override void OnEnable()
        {
            base.OnEnable();
            MetalDetectorInstrument.OnDragMetalDetector += DragMetalDetector;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MetalDetectorInstrument.OnDragMetalDetector -= DragMetalDetector;
        }

        /// <summary>
        /// Passes the drag state on only when _isLigthDifficulty is set and this object is still
        /// Active; otherwise it is dropped.
        /// </summary>
        private void DragMetalDetector(bool state)
        {
            if (_isLigthDifficulty)
            {
                if (State == QuestObjectState.Active && OnDragMetalDetector != null)
                    OnDragMetalDetector(state);
            }
        }

        protected override void AddToInventory(InventoryObject inventoryObject)
        {
            if (!InventoryManager.Instance.IsExistsInInventory(inventoryObject.ObjectType))
            {
                base.AddToInventory(inventoryObject);
            }
            else
            {
                // When the item type is already held, no second copy is added. The static
                // OnBoltAdded fires instead, and it is shared by every instance.
                if (OnBoltAdded != null)
                    OnBoltAdded();
            }
        }

        #endregion
    }
}
