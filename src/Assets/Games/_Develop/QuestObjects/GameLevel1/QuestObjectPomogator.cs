/*
 * Tap step that also fires when the inventory changes state. While enabled it listens to
 * InventoryManager.OnInventoryChangeState. LoadActive shows the lamp circuit and fixes the view at
 * 8 with scrolling locked.
 */
using UnityEngine;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectPomogator: TapQuestObject
    {
        [SerializeField] private tk2dSprite _lampCircuit;
        
        protected override void OnEnable()
        {
            base.OnEnable();
            // Subscribing here and unsubscribing in OnDisable keeps the type-level event from
            // calling this component while it is disabled or destroyed.
            InventoryManager.OnInventoryChangeState += OpenPomogator;            
        }

        protected override void OnDisable()
        {
            base.OnDisable();         
            InventoryManager.OnInventoryChangeState -= OpenPomogator;
        }

        private void OpenPomogator(bool state)
        {
            // Only a true argument while this object is Active calls OnAction; false, or any other
            // state, is ignored.
            if (State == QuestObjectState.Active && state) {
                OnAction();
            }
        }
        
        protected override void LoadActive()
        {
            _lampCircuit.SetAlpha(1f, 0f);
            BaseQuestManager.SetScrollState(false);
            BaseQuestManager.WorldSetPosition(8f);
        }
    }
}
