/*
 * Inventory instrument that the player drags onto a broken item. When the item accepts its usage
 * id, the instrument applies itself to that item. It then returns to its slot, or leaves the
 * inventory and attaches to the item. Init must supply the inner step first, because every
 * comparison and action reads its UsageId.
 */
using System;
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace Com.GameWFF
{
	public class WorkForAlmevexInventoryObject : BasePanelPartInstrument<BrokenWFFItem>
	{
		[SerializeField]
		private bool _isAchievementObj;

		[SerializeField]
		private AchievementId _achievement;

		[SerializeField]
		private string _soundID;

		#region WorkForAlmevexBreakingInnerStep BreakingInnerStep

		private WorkForAlmevexBreakingInnerStep _breakingInnerStep;

		#endregion

		#region Transform CachedPanelPartWpTransform

		private Transform _cachedPanelPartWpTransform;

		#endregion

		public void Init(WorkForAlmevexBreakingInnerStep breakingInnerStep)
		{
			_breakingInnerStep = breakingInnerStep;
		}

		#region string SoundID

		public string SoundID
		{
			get
			{
				return _soundID;
			}
		}
		#endregion

		protected override List<BrokenWFFItem> GetComparedSceneObjects (List<BrokenWFFItem> sceneObjects)
		{
			// Only items whose ComparePanelPart accepts this step's UsageId count as matches for
			// the dragged instrument.
			return sceneObjects.Where (a => a.ComparePanelPart (_breakingInnerStep.UsageId)).ToList ();
		}

		protected override void OnFaultAction ()
		{
			// The guide phrase for a wrong use plays only when the instrument is not on the panel.
			if (!_onPanel) 
			{
				SoundItemManager.PlayLocalizedSound (QuestGuidCommonPhrases.GetFaultUsagePanelPart (), "guide");
			}

			base.OnFaultAction ();
		}

		protected override void InstrumentAction (BrokenWFFItem comparedItem)
		{
			if (_isAchievementObj) 
			{
				AchievementDictionary.AchiveAction(_achievement);
			}

			comparedItem.Action (_breakingInnerStep.UsageId);
			// The item's transform is cached before EndUsePanelPart, which may reparent the
			// instrument to it.
			_cachedPanelPartWpTransform = comparedItem.transform;

			// Praise plays only if the item still reports IsBroken after Action has run.
			if (comparedItem.IsBroken)
				SoundItemManager.PlayLocalizedSound (QuestGuidCommonPhrases.GetPraise (), "guide");
			DragEnabled = false;
			EndUsePanelPart ();
		}

		protected override void EndUsePanelPart()
		{
			// While the controller still needs this usage id, the instrument goes back to its
			// start position. Otherwise it is removed from the inventory, parented to the item,
			// tweened to local zero over 0.2s and destroyed. The end-drag event fires in both
			// cases.
			if (SceneManager<WorkForAlmevexGameController>.Instance.IsNecessaryPanelPart (_breakingInnerStep.UsageId))
				GoToStartPos (true);
			else {
				BaseInventoryManager<WorkForAlmevexInventoryController>.Instance.RemoveFromInventory (_breakingInnerStep);
				_instanceTransform.parent = _cachedPanelPartWpTransform;
				LeanTween.moveLocal (gameObject, Vector3.zero, 0.2f);
				DestroyInstrument ();
			}

			PanelPartDragEvent (PanelPartState.endDragUse);
		}
	}
}
