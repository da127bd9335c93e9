/*
 * Difficulty button that passes its serialized difficulty to the manager, which either finishes at
 * once or moves on to another block.
 */
using Com.Game.Serialization;
using UnityEngine;

namespace Com
{
    public class ChooseDifficultyPopupButton : AbstractButton
    {
        [SerializeField] private GameLevelsDifficulty _difficulty;

        [SerializeField] private ChooseDifficultyPopupManager _manager;

        protected override void ButtonAction()
        {
            _manager.ChooseDifficulty(_difficulty);
        }
    }
}
