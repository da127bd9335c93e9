/*
 * Yes button: the difficulty manager reports the cached difficulty, then closes the popup.
 */
using UnityEngine;

namespace Com
{
    public class ChooseDifficultyPopupDialogYes : AbstractButton
    {
        [SerializeField] private ChooseDifficultyPopupManager _manager;

        protected override void ButtonAction()
        {
            _manager.DialogResultYes();
        }
    }
}
