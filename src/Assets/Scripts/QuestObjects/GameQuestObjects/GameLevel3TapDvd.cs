/*
 * EnterState calls WorldSetPosition with 22, 2 and true, and shows the riddle two seconds later;
 * LoadActive runs the same coroutine.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game
{
    public class GameLevel3TapDvd : TapQuestObject
    {
        protected override IEnumerator EnterState()
        {
            BaseQuestManager.WorldSetPosition(22, 2, true);
            yield return new WaitForSeconds(2);
            ShowRiddle();
        }

        protected override void LoadActive()
        {
            StartCoroutine(EnterState());
        }
    }
}
