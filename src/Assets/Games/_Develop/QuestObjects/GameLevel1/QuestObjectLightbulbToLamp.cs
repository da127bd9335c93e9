/*
 * Use-panel step on the lamp. EnterState shows the riddle after 0.5 s. ExitState sets the lamp
 * alpha to 1, drops the circuit sprite to 0.2, releases scrolling and calls ClearGiud. LoadActive
 * shows the circuit and locks the view at 8; LoadComplete only restores the lamp.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1 {
    public class QuestObjectLightbulbToLamp: UsePanelPartQuestObject {
        [SerializeField] private tk2dSprite _lampCircuit;
        [SerializeField] private tk2dSprite _lamp;
		
		protected override IEnumerator EnterState() {
			yield return new WaitForSeconds(0.5f);
            ShowRiddle();
        }
		
		protected override IEnumerator ExitState() {
			_lamp.SetAlpha(1f, 1f);
			_lampCircuit.SetAlpha(0.2f, 0f);
			yield return new WaitForSeconds(0f);
			// Releases the scroll lock that LoadActive and QuestObjectTapSwitcher set, once the
			// lamp step ends.
			BaseQuestManager.SetScrollState(true);
			BaseQuestManager.ClearGiud();
		}
		
		protected override void LoadActive() {
			_lampCircuit.SetAlpha(1f, 0f);
			BaseQuestManager.SetScrollState(false);
			BaseQuestManager.WorldSetPosition(8f);
		}
		
		protected override void LoadComplete() {
			_lamp.SetAlpha(1f, 0f);
		}
    }
}
