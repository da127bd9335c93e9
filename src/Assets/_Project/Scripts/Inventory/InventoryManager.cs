/*
 * Singleton-style manager for the items the player carries. It mirrors each add or remove into the
 * InventoryPanel and into the scene save, and raises static events when an item changes or the
 * inventory opens or closes. After a scene load it replays the saved type and usage-count pairs
 * through AddToInventory, looking each type up in InventoryDictionary. Every add or remove writes
 * the whole current list back through GameSceneSerializationController. Starting a pick-up closes
 * the panel if it is showing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Game.Serialization;
using UnityEngine;

namespace Com.Game
{
    public class InventoryManager : BaseInventoryManager<InventoryManager>
    {
        private List<InventoryObject> _inventory = new List<InventoryObject>();
        public static event Action<bool> OnInventoryChangeState;
        public static event Action<InventoryObject, bool> OnItemsInventory;

        public override int InventoryCount
        {
            get
            {
                return _inventory.Count;
            }
        }

        public override bool IsInventoryEmpty
        {
            get
            {
                return _inventory.Count == 0;
            }
        }

        void Start()
        {
            // The panel is hidden when the scene starts, whatever state its prefab was saved in.
            Instance._panel.SetState(false);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // These subscriptions are undone in OnDisable, so a disabled manager gets no pick-up
            // or load callbacks.
            PickUpObject.OnStartPickUp += StartPickUp;
            GameSceneSerializationController.OnLoadEnd += LoadInventory;
        }

        protected override void OnDisable()
        {
            base.OnDisable();

            PickUpObject.OnStartPickUp -= StartPickUp;
            GameSceneSerializationController.OnLoadEnd -= LoadInventory;
        }

        /// <summary>
        /// Matches by type, not by instance: true if any held item has this ObjectType.
        /// </summary>
        public bool IsExistsInInventory(InventoryObjectType objectType)
        {
            if (Instance._inventory.FirstOrDefault(a => a.ObjectType == objectType) != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A usageCount of -1 keeps the instrument's own count; only a value above 0 is written to
        /// the panel part. The item joins _inventory before the panel call, so InventoryCount
        /// already includes it when InventoryPanel.GetInventoryWp compares the count with its
        /// waypoint count.
        /// </summary>
        public void AddToInventory(InventoryObject inventoryObject, int usageCount = -1)
        {
            PomogatorAnim();

			Instance._inventory.Add(inventoryObject);
            if (OnItemsInventory != null)
            {
                OnItemsInventory(inventoryObject, true);
            }
			if (Instance._panel.IsShowed)
			{
				Instance.MovePomogatorToPos();
			}
            (_panel as InventoryPanel).AddObject(inventoryObject, usageCount);
            // Saving comes after AddObject, so the saved entry carries the usage count just set on
            // the new panel part.
            SaveInventory();
        }

		public void RemoveFromInventory(InventoryObject inventoryObject)
		{
            Instance._inventory.Remove(inventoryObject);
			if (OnItemsInventory != null)
			{
				OnItemsInventory(inventoryObject, false);
			}
			if (Instance._panel.IsShowed)
			{
				Instance.MovePomogatorToPos();
			}
            // The item is already out of _inventory, so this save leaves it out even though the
            // panel has not yet removed its part.
            SaveInventory();
            (_panel as InventoryPanel).RemoveObject(inventoryObject);
        }

        protected override void InventoryChangeState(bool state)
        {
            if (OnInventoryChangeState != null)
            {
                OnInventoryChangeState(state);
            }
        }

        /// <summary>
        /// Each item is stored as its type plus the usage count read from its panel part, or 1 when
        /// it has none. An empty list is returned, never null, when nothing is held.
        /// </summary>
        private List<GameLevelDataInventory> GetInventory()
        {
            if (Instance != null && _inventory.Count > 0)
            {
                var inventory = new List<GameLevelDataInventory>();
                _inventory.ForEach(a => inventory.Add(new GameLevelDataInventory(a.ObjectType, a.UsageCount)));
                return inventory;
            }
            return new List<GameLevelDataInventory>();
        }

        private void SaveInventory()
        {
            GameSceneSerializationController.Instance.SaveInventory(GetInventory());
        }

        private void LoadInventory()
        {
            // Saved entries are replayed in order. Each AddToInventory call saves again, so once
            // the loop ends the save holds the same list it was loaded from.
            var items = GameSceneSerializationController.Instance.GetInventory();
            foreach (var item in items)
            {
                AddToInventory(InventoryDictionary.GetInventoryObject(item.ObjectType), item.ObjectUsageCount);
            }
        }

        private void StartPickUp()
        {
            // ShowHideInventory is called only while the panel is shown, so a pick-up never opens
            // the inventory.
            if (_panel.IsShowed)
            {
                ShowHideInventory();
            }
        }
    }

    /// <summary>
    /// A held item: its type, plus the panel GameObject that stands for it once the panel has
    /// spawned one. Instances come from InventoryDictionary and are shared, so PanelGO points to
    /// whatever part was assigned last.
    /// </summary>
    [Serializable]
    public class InventoryObject
    {
        public InventoryObjectType ObjectType;
        public GameObject PanelGO;

        public InventoryObject(InventoryObjectType objectType)
        {
            ObjectType = objectType;
        }

        /// <summary>
        /// Read from the PanelPartInstrument on the panel part; an item with no panel part counts
        /// as 1.
        /// </summary>
        public int UsageCount
        {
            get
            {
                if (PanelGO != null)
                {
                    return PanelGO.GetComponent<PanelPartInstrument>().UsageCount;
                }
                else
                {
                    return 1;
                }
            }
        }

        /// <summary>
        /// Reparents the panel part under the waypoint and tweens it to the waypoint's origin over
        /// 0.2 s; does nothing if the item has no panel part.
        /// </summary>
        public void GoToNewWp(Transform wp)
        {
            if (PanelGO != null)
            {
                PanelGO.transform.parent = wp;
                LeanTween.moveLocal(PanelGO, Vector3.zero, 0.2f);
            }
        }
    }
}
