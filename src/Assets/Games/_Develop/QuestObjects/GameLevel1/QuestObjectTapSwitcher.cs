/*
 * Tap step that locks scrolling and fixes the world at 38. EnterState shows the riddle one second
 * later. LoadActive instead hides the helper and applies the same view without the riddle.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    public class QuestObjectTapSwitcher : TapQuestObject
    {
        protected override IEnumerator EnterState()
        {
            BaseQuestManager.SetScrollState(false);
            BaseQuestManager.WorldSetPosition(38f);
            yield return new WaitForSeconds(1f);
            ShowRiddle();
        }

        protected override void LoadActive()
        {
            BaseInventoryManager<InventoryManager>.Instance.HidePomogator();
            BaseQuestManager.SetScrollState(false);
            BaseQuestManager.WorldSetPosition(38f);
        }
    }
}
