/*
 * Screwdriver-use quest object. Entering disables scene objects, moves the world to position 32,
 * waits 2.5 seconds, then re-enables them and shows the smoke and the riddle. Exiting hides the
 * smoke and changes the glowing lamp's alpha.
 */
using System.Collections;
using UnityEngine;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectUseScrewdriver : UsePanelPartQuestObject
    {
    	[SerializeField] private GameObject _smoke;
    	[SerializeField] private AbstractQuestObject _obj;
    	
        [SerializeField] private tk2dSprite _lampGlowing;

        protected override IEnumerator EnterState()
        {
        	SetStateSceneObject(false);
            BaseQuestManager.WorldSetPosition(32f, 2f);
            yield return new WaitForSeconds(2.5f);
        	SetStateSceneObject(true);
            _smoke.SetActive(true);
            ShowRiddle();
        }

        protected override IEnumerator ExitState()
        {
            _smoke.SetActive(false);
            _lampGlowing.SetAlpha(1f, 0.2f);
            yield return new WaitForSeconds(0);
        }

        /// <summary>
        /// Loading an active state reproduces the end of EnterState without waiting: scrolling off,
        /// position 32, smoke shown.
        /// </summary>
        protected override void LoadActive()
        {
            BaseQuestManager.SetScrollState(false);
            BaseQuestManager.WorldSetPosition(32f);
            _smoke.SetActive(true);
        }

        /// <summary>
        /// Loading a completed state sets the lamp alpha that ExitState sets, with 0 in place of
        /// 0.2 as the second argument.
        /// </summary>
        protected override void LoadComplete()
        {
            _lampGlowing.SetAlpha(1f, 0);
        }
    }
}
