/*
 * No button: the difficulty manager hides the popup without reporting any choice.
 */
using UnityEngine;

namespace Com
{
    public class ChooseDifficultyPopupDialogNo : AbstractButton
    {
        [SerializeField] private ChooseDifficultyPopupManager _manager;

        protected override void ButtonAction()
        {
            _manager.DialogResultNo();
        }
    }
}
