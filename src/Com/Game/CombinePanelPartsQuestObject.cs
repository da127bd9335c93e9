/*
 * Completes once the configured inventory item is held: on entering Active it checks the inventory
 * after a zero delay, and while Active it also completes when an add notice for that type arrives.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Com.Game
{
    public class CombinePanelPartsQuestObject : AbstractQuestObject
    {
        [SerializeField] private InventoryObjectType _inventoryObjectType;

        protected override void OnEnable()
        {
            base.OnEnable();
            // Stays subscribed while enabled; CheckComplete filters by state, type and whether the
            // item was added.
            InventoryManager.OnItemsInventory += CheckComplete;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            InventoryManager.OnItemsInventory -= CheckComplete;
        }

        protected override IEnumerator EnterState()
        {
            // The zero wait moves the check out of the State change that started this coroutine,
            // so completion does not happen inside that setter.
            yield return new WaitForSeconds(0f);
            if (BaseInventoryManager<InventoryManager>.Instance.IsExistsInInventory(_inventoryObjectType))
            {
                State = QuestObjectState.Complete;
            }
        }

        private void CheckComplete(InventoryObject inventoryObject, bool isAdded)
        {
            if (_state == QuestObjectState.Active && inventoryObject.ObjectType == _inventoryObjectType && isAdded)
            {
                State = QuestObjectState.Complete;
            }
        }

        protected override List<QuestObjectSound> GetDefaultSounds()
        {
            return new List<QuestObjectSound>()
            {
                new QuestObjectSound(QuestObjectSoundType.onComplete, "DefaultСombinePanelParts")
            };
        }
    }
}
