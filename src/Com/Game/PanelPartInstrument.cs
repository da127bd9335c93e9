/*
 * Instrument that holds an inventory item and is matched against scene targets accepting the same
 * item type. When it is used on a match it either snaps back, waits for a popup to close, or
 * counts a use. Each use lowers a usage count kept separately for normal and non-normal
 * difficulty, and at zero the item leaves the inventory and shrinks into the target's waypoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game
{
    public class PanelPartInstrument : BasePanelPartInstrument<UsePanelPartSceneObject>
    {
        [SerializeField] private InventoryObjectType _panelPart;
        private InventoryObject _inventoryObject;
        private Transform _chacedPanelPartWpTransform;

        [SerializeField] private bool _isInstrument = false;
        [SerializeField] private string _soundID;
        [SerializeField] private int _usageCount = 1;

        /// <summary>
        /// Reads and writes _usageCount only on normal difficulty and _usageCountLigth otherwise,
        /// so the two counts run down independently. E.g. with 2 on ligth, two uses there empty it
        /// while the normal count is untouched.
        /// </summary>
        [SerializeField] public int UsageCount
        {
            get
            {
                return (BaseQuestManager.Instance.CurrentDifficulty == Com.Game.Serialization.GameLevelsDifficulty.normal)
                    ? _usageCount
                    : _usageCountLigth;
            }
            set
            {
                if (BaseQuestManager.Instance.CurrentDifficulty == Com.Game.Serialization.GameLevelsDifficulty.normal)
                {
                    _usageCount = value;
                }
                else
                {
                    _usageCountLigth = value;
                }
            }
        }

        [SerializeField] private int _usageCountLigth = 1;

        protected override void OnAwake()
        {
            base.OnAwake();

            // Resolved once on wake; GetInventoryObject returns this cached object.
            _inventoryObject = InventoryDictionary.GetInventoryObject(_panelPart);
        }

        public InventoryObject GetInventoryObject()
        {
            return _inventoryObject;
        }

        protected override void OnFaultAction()
        {
            BaseQuestManager.ShowFaultActionMessage(QuestGuidCommonPhrases.GetFaultUsagePanelPart());

            base.OnFaultAction();
        }

        protected override List<UsePanelPartSceneObject> GetComparedSceneObjects(List<UsePanelPartSceneObject> sceneObjects)
        {
            // Keeps only targets that accept this item type; an empty result means no valid
            // target.
            var comparedItems = sceneObjects.Where(a => a.ComparePanelPart(_panelPart)).ToList();
            if (comparedItems.Count > 0)
            {
                return comparedItems;
            }
            return new List<UsePanelPartSceneObject>();
        }

        protected override void InstrumentAction(UsePanelPartSceneObject comparedItem)
        {
            // Cached now because EndUsePanelPart may run later, after a popup closes.
            _chacedPanelPartWpTransform = comparedItem.GetPanelPartWp();

            // Targets marked IsNotUsed consume nothing: the item snaps back, yet the target still
            // receives Action.
            if (!comparedItem.IsNotUsed)
            {
                DragEnabled = false;

                if (comparedItem.IsOpenGamePopup)
                {
                    // The use waits for the next popup to hide; CheckPopupUsedItem unsubscribes on
                    // that first event.
                    PopupManager.OnPopupHide += CheckPopupUsedItem;
                }
                else
                {
                    EndUsePanelPart();
                }
            }
            else
            {
                GoToStartPos(true);
                PanelPartDragEvent(PanelPartState.endDragUse);
            }

            // The target acts after the instrument has set up its own outcome.
            comparedItem.Action();
        }

        private void CheckPopupUsedItem(PopupId id)
        {
            PopupManager.OnPopupHide -= CheckPopupUsedItem;

            // If the inventory popup was the one that closed, the item returns unused; any other
            // popup counts as a use.
            if (id == PopupId.INVENTORY)
            {
                GoToStartPos(true);
                PanelPartDragEvent(PanelPartState.endDragUse);
            }
            else
            {
                EndUsePanelPart();
            }
        }

        protected override void EndUsePanelPart()
        {
            // Uses the difficulty-specific count: from 1 it reaches 0 and the item is consumed,
            // and from 3 it drops to 2 and the item returns to its start.
            UsageCount--;

            if (UsageCount == 0)
            {
                BaseInventoryManager<InventoryManager>.Instance.RemoveFromInventory(_inventoryObject);
                // Reparenting under the target waypoint and tweening the local position to zero
                // puts the item on the target; it then scales to zero over 0.2 s and is
                // deactivated.
                _instanceTransform.parent = _chacedPanelPartWpTransform;
                LeanTween.moveLocal(gameObject, Vector3.zero, 0.2f);
                LeanTween.scale(gameObject, Vector3.zero, 0.2f).setOnComplete(() => { gameObject.SetActive(false); });
            }
            else
            {
                GoToStartPos(true);
            }

            PanelPartDragEvent(PanelPartState.endDragUse);
        }

        protected override void CheckWorldBorderMove()
        {
            if (BaseQuestManager.IsScrollActive)
            {
                // While the room scrolls, an item whose x lies beyond 7.5 either side of the world
                // origin asks the scroll area to move toward that side.
                if (Mathf.Abs(_instanceTransform.position.x) > 7.5f)
                {
                    RoomScrollableArea.Instance.MoveFromItemBorder(Mathf.Sign(_instanceTransform.position.x));
                }
            }
        }
    }
}
