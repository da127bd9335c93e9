/*
 * Door tap object. Entering moves the world to position 0 and shows the riddle after 3 seconds.
 * Loading an active state turns scrolling off and jumps straight to that position.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Module.Ui.Popup;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1 {
    public class QuestObjectDoor: TapQuestObject {
		protected override IEnumerator EnterState() {
			
			BaseQuestManager.WorldSetPosition(0f, 3f);
			yield return new WaitForSeconds(3f);
			ShowRiddle();
		}
		
		protected override void LoadActive() {
			BaseQuestManager.SetScrollState(false);
			BaseQuestManager.WorldSetPosition(0f);
		}
    }
}
