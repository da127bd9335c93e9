/*
 * Acts as a timed pause: EnterState marks the object Complete 16 seconds after starting, and
 * LoadActive starts that same coroutine again.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2AfterLigthing : AbstractQuestObject
    {
        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(16);
            State = QuestObjectState.Complete;
        }

        protected override void LoadActive()
        {
            StartCoroutine(EnterState());
        }
    }
}
