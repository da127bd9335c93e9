/*
 * Acts as the world camera of a quest room. Input is processed only while the camera is active and
 * unlocked, and no panel part is being dragged away from the panel. Input is checked only while
 * room scrolling is active. On a tap, InputAction gathers the active TapSceneObject components on
 * every hit collider and clicks the one with the highest Priority. If there are none and some hit
 * carries an active UsePanelPartSceneObject, it shows the common guide phrase from
 * QuestGuidCommonPhrases.GetTapUsableItem.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Com.Game
{
	public class GameQuestCamera : BaseGameCamera
	{
		#region Private Enums

		private PanelPartState _state;

		#endregion

		#region Private Properties

		private bool IsNotDragPanelPart
		{
			// True unless the last reported drag state was awayFromPanel. Before any drag event,
			// _state holds the enum's default value.
			get { return _state != PanelPartState.awayFromPanel; }
		}

		#endregion

		#region MonoBehaviour

		private void OnEnable()
		{
			BasePanelObject.OnPanelPartDrag += OnPanelPartDragHandle;
		}

		private void OnDisable()
		{
			BasePanelObject.OnPanelPartDrag -= OnPanelPartDragHandle;
		}

		private void OnPanelPartDragHandle(PanelPartState state)
		{
			_state = state;
		}

		#endregion

		#region Overrides of BaseGameCamera

		protected override void ProcessingInput()
		{
			if (_isActive && !_isLocked && IsNotDragPanelPart)
			{
				CastInputMetod();
			}
		}

		protected override void CheckInput()
		{
			if (RoomScrollableArea.IsActive)
			{
				CheckInputMetod();
			}
			else
			{
				// With scrolling inactive, the input check is skipped and _isLocked is cleared, so
				// a lock set earlier does not block ProcessingInput afterwards.
				_isLocked = false;
			}
		}

		protected override void InputAction(List<RaycastHit> hits, Vector3 castPoint)
		{
			var tapObjectList = new List<TapSceneObject>();
			foreach (var hit in hits)
			{
				var tapObjects =
					hit.collider.GetComponents<TapSceneObject>().Where(a => a != null && a.IsActive).ToList();
				if (tapObjects.Count > 0)
				{
					tapObjectList.AddRange(tapObjects);
				}
			}

			if (tapObjectList.Count > 0)
			{
				var target = tapObjectList[0];
				foreach (var tapSceneObject in tapObjectList)
				{
					// Uses a strict comparison, so the earliest object in hit order wins ties. For
					// priorities 2, 5, 5, the first 5 is clicked.
					if (tapSceneObject.Priority > target.Priority)
					{
						target = tapSceneObject;
					}
				}

				target.OnClick();
			}
			else
			{
				var usableObjectList = new List<UsePanelPartSceneObject>();
				foreach (var hit in hits)
				{
					var usableObjects =
						hit.collider.GetComponents<UsePanelPartSceneObject>().Where(a => a != null && a.IsActive).ToList();
					if (usableObjects.Count > 0)
					{
						usableObjectList.AddRange(usableObjects);
					}
				}

				if (usableObjectList.Count > 0)
				{
					BaseQuestManager.ShowFaultActionMessage(QuestGuidCommonPhrases.GetTapUsableItem());
				}
			}
		}

		#endregion
	}
}
