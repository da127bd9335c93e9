/*
 * Depends on the antenna quest object. If the antenna is not Complete on entry, the riddle shows
 * and the step waits 15 s. In either case the step then marks itself Complete, and LoadActive does
 * so at once.
 */
using UnityEngine;
using System.Collections;
using Com.Game.Module.Metrica;

namespace Com.Game.Level1
{
    public class QuestObjectAfterRepaierRouter: AbstractQuestObject
    {
        [SerializeField] private AbstractQuestObject _antenn;
        
        protected override IEnumerator EnterState()
        {
			if (_antenn.State != QuestObjectState.Complete)
			{
				ShowRiddle();
				yield return new WaitForSeconds(15f);
			}
			
            State = QuestObjectState.Complete;
        }

        protected override void LoadActive()
        {
            State = QuestObjectState.Complete;
        }
    }
}
