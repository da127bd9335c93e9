/*
 * Phone tap step. EnterState shows the riddle after 1 s. One second later it blocks scene
 * interaction and moves the world to 25, then restores interaction 3 s after that. ExitState
 * re-enables the scrolling that LoadActive locks.
 */
using System.Collections;
using UnityEngine;
using Com.Game.Module.Ui.Popup;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectPhoneTap : TapQuestObject
    {
        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(1f);
            ShowRiddle();
            yield return new WaitForSeconds(1f);
            SetStateSceneObject(false);
            BaseQuestManager.WorldSetPosition(25f, 3f);

            yield return new WaitForSeconds(3f);
            SetStateSceneObject(true);
        }

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            BaseQuestManager.SetScrollState(true);
        }

        protected override void LoadActive()
        {
            BaseQuestManager.WorldSetPosition(25f);
            BaseQuestManager.SetScrollState(false);
        }
    }
}
