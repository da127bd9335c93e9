/*
 * A tap quest object that shows a button when its state is entered and marks another quest object
 * Complete when its state is exited. Each step first yields a zero-second wait.
 */
using Common.States;
using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    public class QuestObjectOpenDrawer2 : TapQuestObject
    {
        [SerializeField]
        private GameObject _button;
        [SerializeField]
        private AbstractQuestObject _popupShower;

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(0f);
            _button.SetActive(true);
        }

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            _popupShower.State = QuestObjectState.Complete;
        }
    }
}
