/*
 * Places inventory instruments into waypoint slots kept in _inctrumentsWPs. AddObject loads the
 * step's prefab from Resources, spawns it at a slot and calls Init on it. It then registers the
 * object with the game controller and the panel list. RemoveObject frees the step's slot for reuse
 * and shifts the later slots.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

namespace Com.GameWFF
{
	public class WorkForAlmevexInventoryPanel : BaseInventoryPanel
	{
		#region public WorkForAlmevexInventoryObject AddObject(WorkForAlmevexBreakingInnerStep breakingInnerStep)

		public WorkForAlmevexInventoryObject AddObject(WorkForAlmevexBreakingInnerStep breakingInnerStep)
		{
			var panelPartObject = SpawnIntrument(Resources.Load(breakingInnerStep.PanelPartResourcesPath) as GameObject, GetInventoryWp(breakingInnerStep).Wp);

			var panelPartScript = panelPartObject.GetComponent<WorkForAlmevexInventoryObject> ();
			panelPartScript.Init (breakingInnerStep);

			SceneManager<WorkForAlmevexGameController>.Instance.SetPanelGO (breakingInnerStep.UsageId, panelPartObject);
			_panelObjects.Add (panelPartObject);

			return panelPartScript;
		}

		#endregion

		public void RemoveObject(WorkForAlmevexBreakingInnerStep breakingInnerStep)
		{
			_panelObjects.Remove (breakingInnerStep.PanelGO.GetComponent<BasePanelObject>());

			// The slot is marked empty rather than deleted, so GetInventoryWp can give it to the
			// next step.
			_inctrumentsWPs.FirstOrDefault(a => a.BreakingInnerStep == breakingInnerStep).IsEmpty = true;

			// Repositioning starts after the freed slot. A step in slot index 2 calls
			// RefreshPos(3).
			var index = _inctrumentsWPs.FindIndex (a => a.BreakingInnerStep == breakingInnerStep) + 1;
			RefreshPos (index);
		}

		Com.Game.InventoryWp GetInventoryWp(WorkForAlmevexBreakingInnerStep breakingInnerStep)
		{
			// A new slot is created while the inventory count is at least the slot count. It is
			// named from the new count: with 3 slots the new one is "wp4". Otherwise the first
			// empty slot is reused.
			if(BaseInventoryManager<WorkForAlmevexInventoryController>.Instance.InventoryCount >= _inctrumentsWPs.Count)
			{
				var wpGO = new GameObject (string.Format("wp{0}", (_inctrumentsWPs.Count + 1).ToString()));
				var inventoryWp = new Com.Game.InventoryWp (wpGO.transform);
				inventoryWp.BreakingInnerStep = breakingInnerStep;
				inventoryWp.IsEmpty = false;
				_inctrumentsWPs.Add (inventoryWp);
				return inventoryWp;
			}
			else
			{
				var inventoryWp =_inctrumentsWPs.FirstOrDefault (a => a.IsEmpty == true);
				inventoryWp.BreakingInnerStep = breakingInnerStep;
				inventoryWp.IsEmpty = false;
				return inventoryWp;
			}
		}
	}
}
