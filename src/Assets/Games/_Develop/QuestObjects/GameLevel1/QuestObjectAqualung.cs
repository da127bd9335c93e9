/*
 * Finishes level one on exit: it records the level-complete achievement and completes the quest,
 * then waits 1.5 seconds before showing the common level-complete popup.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Module.Ui.Popup;
using Com.Game.Module.Metrica;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectAqualung : PickUpObject
    {
        protected override IEnumerator ExitState()
        {
            AchievementDictionary.AchiveAction(AchievementId.GameLevel1Complete);
            
            BaseQuestManager.CompleteQuest();
            
            yield return new WaitForSeconds(1.5f);
            
            PopupManager.Instance.ShowPopup(PopupId.CommonGameLevelComplete);
        }
    }
}
