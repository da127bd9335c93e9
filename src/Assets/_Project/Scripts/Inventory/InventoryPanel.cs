/*
 * Panel view of the inventory. For each added item it spawns a panel part from a prefab found
 * through a JSON config and places it on a waypoint slot. When an item is removed it frees the
 * slot and refreshes the slots that follow. Waypoints live in _inctrumentsWPs, and each one
 * records the item it holds and whether it is empty. A new waypoint is created only when the
 * manager holds more items than there are waypoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.GameWFF;
using Newtonsoft.Json;
using UnityEngine;

namespace Com.Game
{
    public class InventoryPanel : BaseInventoryPanel
    { 
        [SerializeField]
        private TextAsset _panelPartsConfig;

        /// <summary>
        /// Filled from _panelPartsConfig on the first prefab lookup, then kept for the panel's
        /// lifetime.
        /// </summary>
        private List<InventoryPanelPartData> _panelPartsData = new List<InventoryPanelPartData>(); 
		private List<InventoryObject> _currentInventory = new List<InventoryObject>();

        public GameObject GetPanelPartPrefab(InventoryObjectType objectType)
        {
            // Parsing is triggered by an empty list, so a config that parses to zero entries is
            // read again on every call.
            if (_panelPartsData.Count == 0)
            {
                _panelPartsData = JsonConvert.DeserializeObject<List<InventoryPanelPartData>>(_panelPartsConfig.text);
            }

            var panelPartData = _panelPartsData.Find(a => a.InventoryObject == objectType);

            // The prefab is loaded from the Resources path given in the matching config entry each
            // time this method runs.
            var prefab = Resources.Load(panelPartData.PanelPartResourcesPath) as GameObject;

            if (prefab != null)
            {
                return prefab;
            }
            Debug.LogException(new System.Exception("Missing panel part with type: " + objectType));
            return null;
        }

        public void AddObject(InventoryObject inventoryObject, int usageCount = -1)
        {
            // Items are compared by reference, so adding the same shared instance twice spawns
            // only one part.
            if (!IsExistOnPanel(inventoryObject))
			{
				// GetInventoryWp claims a slot for this item first, and the part is then spawned
				// under that slot's transform.
				var panelObject = SpawnIntrument(GetPanelPartPrefab(inventoryObject.ObjectType), GetInventoryWp(inventoryObject).Wp);
				inventoryObject.PanelGO = panelObject.gameObject;
				_currentInventory.Add(inventoryObject);
                // Only positive counts override the part's own UsageCount; the default of -1 keeps
                // it.
                if (usageCount > 0)
                {
                    (panelObject as PanelPartInstrument).UsageCount = usageCount;
                }
            }
        }

		public void RemoveObject(InventoryObject inventoryObject)
		{
			var panelObject = inventoryObject.PanelGO.GetComponent<BasePanelObject>();
			if (panelObject != null)
			{
				_panelObjects.Remove(panelObject);
				_currentInventory.Remove(inventoryObject);
				// The freed slot keeps its Object reference, which is why FindIndex on the next
				// line can still locate it. For example, removing the item in the slot at index 1
				// refreshes positions from index 2.
				_inctrumentsWPs.FirstOrDefault(a => a.Object == inventoryObject).IsEmpty = true;
			    var startedRefreshIndex = _inctrumentsWPs.FindIndex(a => a.Object == inventoryObject) + 1;
				RefreshPos(startedRefreshIndex);
			}
		}

		private bool IsExistOnPanel(InventoryObject inventoryObject)
		{
            if (_currentInventory.FirstOrDefault(a => a == inventoryObject) != null)
            {
                return true;
            }
            return false;
		}

		private InventoryWp GetInventoryWp(InventoryObject inventoryObject)
		{
            // Example: the manager adds the item to its list before calling the panel, so with 3
            // items held and 2 waypoints a third waypoint, named wp3, is created for the new item.
            // Otherwise the first empty waypoint is reused.
            if (InventoryManager.Instance.InventoryCount > _inctrumentsWPs.Count)
            {
                var wp = new InventoryWp(new GameObject("wp" + (_inctrumentsWPs.Count + 1).ToString()).transform);
                wp.Object = inventoryObject;
                wp.IsEmpty = false;
                _inctrumentsWPs.Add(wp);
				return wp;
			}
			var emptyWp = _inctrumentsWPs.FirstOrDefault(a => a.IsEmpty);
			emptyWp.Object = inventoryObject;
			emptyWp.IsEmpty = false;
			return emptyWp;
		}
    }

    [Serializable]
    public class InventoryWp
    {
        public Transform Wp;
        [HideInInspector]
        public InventoryObject Object;
        [HideInInspector]
        public WorkForAlmevexBreakingInnerStep BreakingInnerStep;
        public bool IsEmpty = true;

        public InventoryWp(Transform wp)
        {
            Wp = wp;
            Object = null;
            BreakingInnerStep = null;
            IsEmpty = true;
        }
    }
}
