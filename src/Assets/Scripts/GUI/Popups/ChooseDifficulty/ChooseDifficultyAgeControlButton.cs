/*
 * Answer button for the age question: pressing it hands itself to the manager, which compares it
 * by reference against the correct button.
 */
using UnityEngine;

namespace Com
{
    public class ChooseDifficultyAgeControlButton : AbstractButton
    {
        [SerializeField] private ChooseDifficultyPopupManager _manager;

        public tk2dTextMesh Label;

        protected override void ButtonAction()
        {
            _manager.CompareAnswer(this);
        }
    }
}
