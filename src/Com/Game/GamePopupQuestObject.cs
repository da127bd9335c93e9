/*
 * Opens its popup on action and completes when the popup manager reports that popup's mini game
 * finished, then triggers Action on each drawer object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game
{
	public class GamePopupQuestObject : AbstractQuestObject
	{
		[SerializeField] private PopupId _popupId;
		[SerializeField] private List<AbstractQuestObject> _drawer = new List<AbstractQuestObject>();

		protected override void OnEnable()
		{
			base.OnEnable();
			PopupManager.OnMiniGameComplete += OnMiniGameComplete;
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			PopupManager.OnMiniGameComplete -= OnMiniGameComplete;
		}

		protected override void OnAction()
		{
			SingletonMonoBehaviour<PopupManager>.Instance.ShowPopup(_popupId);
		}

		private void OnMiniGameComplete(PopupId id)
		{
			if (id == _popupId)
			{
				State = QuestObjectState.Complete;
				// Action calls the drawer objects' OnAction directly, bypassing their state and
				// availability checks, after this object's completion notices.
				_drawer.ForEach(a => a.Action());
			}
		}
	}
}
