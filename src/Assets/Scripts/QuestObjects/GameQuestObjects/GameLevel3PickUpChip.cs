/*
 * ExitState ends level 3: it records its achievement, completes the quest and, after 1.5 seconds,
 * shows the level-complete popup.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3PickUpChip : PickUpObject
    {
        protected override IEnumerator ExitState()
        {
            AchievementDictionary.AchiveAction(AchievementId.GameLevel3Complete);
            BaseQuestManager.CompleteQuest();
            yield return new WaitForSeconds(1.5f);
            SingletonMonoBehaviour<PopupManager>.Instance.ShowPopup(PopupId.CommonGameLevelComplete);
        }
    }
}
