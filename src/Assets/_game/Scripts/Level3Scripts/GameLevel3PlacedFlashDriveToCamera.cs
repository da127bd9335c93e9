/*
 * Shows the flash drive inserted into the camera. Its sprites fade in on exit and are set fully
 * visible when loaded as Complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3PlacedFlashDriveToCamera : UsePanelPartQuestObject
    {
        #region Serialize fields

        [SerializeField]
        private List<tk2dSprite> _flashDriveSprites;
        [SerializeField]
        private AbstractQuestObject _pickUppedFlash;

        #endregion

        #region override methods

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            _flashDriveSprites.ForEach(a =>
            {
                a.ShowFromAlpha(0.2f);
            });
        }

        protected override void LoadComplete()
        {
            // If the picked-up flash object is already Complete, the sprites are left as they are
            // on load, whereas the exit path always fades them in.
            if (_pickUppedFlash.State != QuestObjectState.Complete)
                _flashDriveSprites.ForEach(a =>
                {
                    a.SetAlpha(1f, 0f);
                });
        }

        #endregion
    }
}
