/*
 * EnterState activates the chest loot after a zero-second yield, and LoadActive does the same
 * without waiting. ExitState ends the level: it records the level 2 achievement, completes the
 * quest, and shows the level-complete popup 1.5 seconds later.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2MetalDetactor : PickUpObject
    {
        [SerializeField]
        private GameObject _chestLoot;

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0);
            _chestLoot.SetActive(true);
        }

        protected override IEnumerator ExitState()
        {
            AchievementDictionary.AchiveAction(AchievementId.GameLevel2Complete);
            BaseQuestManager.CompleteQuest();
            yield return new WaitForSeconds(1.5f);
            SingletonMonoBehaviour<PopupManager>.Instance.ShowPopup(PopupId.CommonGameLevelComplete);
        }

        protected override void LoadActive()
        {
            _chestLoot.SetActive(true);
        }
    }
}
