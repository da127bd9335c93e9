/*
 * Tracks the inventory objects created for repair steps and delegates adding and removing their
 * panel items to the inventory panel.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.GameWFF
{
	public class WorkForAlmevexInventoryController : BaseInventoryManager <WorkForAlmevexInventoryController>
	{
		List<WorkForAlmevexInventoryObject> _inventory = new List<WorkForAlmevexInventoryObject>();

		#region int InventoryCount

		public override int InventoryCount
		{
			get
			{
				// Reads through the singleton Instance rather than this object.
				return Instance._inventory.Count;
			}
		}
		#endregion

		#region bool IsInventoryEmpty

		public override bool IsInventoryEmpty
		{
			get
			{
				return Instance._inventory.Count == 0;
			}
		}
		#endregion

		public void AddToInventory(WorkForAlmevexBreakingInnerStep breakingInnerStep)
		{
			PomogatorAnim ();
			// The helper moves into position only while the panel is shown.
			if(Instance._panel.IsShowed)
				Instance.MovePomogatorToPos();
			_inventory.Add (((WorkForAlmevexInventoryPanel)_panel).AddObject (breakingInnerStep));
		}

		public void RemoveFromInventory(WorkForAlmevexBreakingInnerStep breakingInnerStep)
		{
			// Finds the entry through the step's panel object, so PanelGO must still exist here.
			_inventory.Remove (breakingInnerStep.PanelGO.GetComponent<WorkForAlmevexInventoryObject> ());
			((WorkForAlmevexInventoryPanel)_panel).RemoveObject(breakingInnerStep);
		}
	}
}
