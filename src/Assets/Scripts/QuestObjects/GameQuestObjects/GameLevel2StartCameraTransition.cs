/*
 * Plays the level's opening: stores the start time, hides the scene object, calls WorldSetPosition
 * twice, shows the riddle after 3 s, and after 7 more enables room scrolling and marks itself
 * Complete. LoadActive starts the same coroutine.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2StartCameraTransition : AbstractQuestObject
    {
        protected override IEnumerator EnterState()
        {
            BaseQuestManager.Instance.CurrentLevelStartedTime = System.DateTime.Now;
            SetStateSceneObject(false);
            BaseQuestManager.WorldSetPosition(0);
            BaseQuestManager.WorldSetPosition(37, 3, false);
            yield return new WaitForSeconds(3);
            ShowRiddle();
            yield return new WaitForSeconds(7);
            RoomScrollableArea.IsActive = true;
            State = QuestObjectState.Complete;
        }

        protected override void LoadActive()
        {
            StartCoroutine(EnterState());
        }
    }
}
