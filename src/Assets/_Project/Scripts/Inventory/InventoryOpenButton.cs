/*
 * Toggles the inventory, preferring InventoryManager and falling back to
 * WorkForAlmevexInventoryController only when there is no InventoryManager instance. If neither
 * exists, the press does nothing.
 */
using Com.Game;
using Com.GameWFF;
using UnityEngine;

namespace Com
{
	public class InventoryOpenButton : AbstractButton
	{
		protected override void ButtonAction()
		{
            if (InventoryManager.Instance != null)
            {
                InventoryManager.Instance.ShowHideInventory();
            }
	        else if (WorkForAlmevexInventoryController.Instance != null)
            {
                WorkForAlmevexInventoryController.Instance.ShowHideInventory();
            }
            
		}
	}
}
