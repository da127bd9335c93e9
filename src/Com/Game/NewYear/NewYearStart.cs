/*
 * Runs the opening step of the New Year level. On first entry it stores the level start time and
 * snaps the room to 0. It then scrolls to 20 over 2 s with scrolling left off, shows the riddle,
 * turns scrolling back on and marks itself complete.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Com.Game.NewYear
{
    public class NewYearStart : AbstractQuestObject
    {
		#region Private Fields

		private bool _isStarted;

		#endregion

		#region Overrides of AbstractQuestObject

		protected override IEnumerator EnterState()
		{
			if (!_isStarted)
			{
				BaseQuestManager.Instance.CurrentLevelStartedTime = DateTime.Now;
				_isStarted = true;

				BaseQuestManager.WorldSetPosition(0);
				BaseQuestManager.WorldSetPosition(20, 2, false);

				// The 3 s wait outlasts the 2 s scroll, so the riddle appears after the room has
				// stopped moving.
				yield return new WaitForSeconds(3);

				ShowRiddle();
				yield return new WaitForSeconds(4);

				RoomScrollableArea.IsActive = true;

				State = QuestObjectState.Complete;
			}
		}

		protected override void LoadActive()
		{
			// A saved active state replays the whole intro. _isStarted stops a second run only
			// within this object's lifetime.
			StartCoroutine(EnterState());
		}

		#endregion
	}
}
