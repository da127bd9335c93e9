/*
 * Plays the level's opening once: stores the start time, calls WorldSetPosition twice, shows the
 * riddle at 3 s, and at 13 s enables room scrolling and marks itself Complete.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3StartCameraTransition : AbstractQuestObject
    {
        private bool _isStarted;

        protected override IEnumerator EnterState()
        {
            // _isStarted turns any later EnterState call, including the one from LoadActive, into
            // a no-op.
            if(!_isStarted)
            {
                BaseQuestManager.Instance.CurrentLevelStartedTime = System.DateTime.Now;
                _isStarted = true;
                BaseQuestManager.WorldSetPosition(0);
                BaseQuestManager.WorldSetPosition(47, 3, false);
                yield return new WaitForSeconds(3);
                ShowRiddle();
                yield return new WaitForSeconds(10);
                RoomScrollableArea.IsActive = true;
                State = QuestObjectState.Complete;
            }
        }

        protected override void LoadActive()
        {
            StartCoroutine(EnterState());
        }
    }
}
