using System;
using UnityEngine;

namespace Com.Game
{
    /// <summary>
    /// Serializable pairing of an inventory item type with a resources path.
    /// </summary>
    [Serializable]
    public class InventoryPanelPartData
    {
        public InventoryObjectType InventoryObject;
        public string PanelPartResourcesPath;
    }
}
