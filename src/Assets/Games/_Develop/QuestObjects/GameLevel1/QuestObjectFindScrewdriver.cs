/*
 * Scripted pick-up scene. EnterState blocks scene interaction and moves the world to 32. After 2.5
 * s it turns on the smoke and shows the riddle. After another 3 s it restores interaction and
 * moves the world to 10.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Module.Ui.Popup;
using Com.Game.Module.Metrica.Level1;

namespace Com.Game.Level1
{
    public class QuestObjectFindScrewdriver : PickUpObject
    {
    	[SerializeField] private GameObject _smoke;
    
        protected override IEnumerator EnterState()
        {
        	SetStateSceneObject(false);
        	BaseQuestManager.WorldSetPosition(32f, 2f);
            yield return new WaitForSeconds(2.5f);
            _smoke.SetActive(true);
            ShowRiddle();
            yield return new WaitForSeconds(3f);
            SetStateSceneObject(true);
            BaseQuestManager.WorldSetPosition(10f, 2f);
        }
        
        protected override void LoadActive()
        {
            BaseQuestManager.SetScrollState(false);
            // LoadActive sets up the active scene directly: scrolling locked, the world at 8
            // rather than EnterState's final 10, and the smoke on.
            BaseQuestManager.WorldSetPosition(8f);
            _smoke.SetActive(true);
        }
    }
}
