/*
 * Timed step that marks itself Complete four seconds after entering; LoadActive completes it
 * without the wait. ExitState shows the help button after a frame.
 */
using UnityEngine;
using System.Collections;

namespace Com.Game.Level1
{
    public class QuestObjectShowCallToPhone: AbstractQuestObject
    {
        [SerializeField] private GameLevelHelpButton _helpButton;

        protected override IEnumerator EnterState()
        {
            yield return new WaitForSeconds(4f);
            State = QuestObjectState.Complete;
        }

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            _helpButton.Show();
        }

        protected override void LoadActive()
        {
            State = QuestObjectState.Complete;
        }
    }
}
