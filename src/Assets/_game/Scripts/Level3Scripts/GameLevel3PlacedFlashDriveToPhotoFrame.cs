/*
 * Inserts a flash drive into the photo frame: the drive sprites fade in on exit. The code image
 * appears only if the battery quest object is already Complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3PlacedFlashDriveToPhotoFrame : UsePanelPartQuestObject
    {
        #region Serialize fields

        [SerializeField]
        private AbstractQuestObject _battery;
        [SerializeField]
        private List<tk2dSprite> _flashDriveSprites = new List<tk2dSprite>();
        [SerializeField]
        private tk2dSprite _codeImage;

        #endregion

        #region override methods

        protected override IEnumerator ExitState()
        {
            _flashDriveSprites.ForEach(a =>
            {
                a.ShowFromAlpha(0.2f);
            });
            // The battery check and the code image fade happen 0.5 s after the drive sprites start
            // fading.
            yield return new WaitForSeconds(0.5f);
            if (_battery.State == QuestObjectState.Complete)
                _codeImage.ShowFromAlpha(0.2f);
        }

        protected override void LoadComplete()
        {
            _flashDriveSprites.ForEach(a =>
            {
                a.SetAlpha(1f, 0f);
            });
            // Load follows the exit path without fades: the drive is always shown, and the code
            // image only when the battery is Complete.
            if (_battery.State == QuestObjectState.Complete)
                _codeImage.SetAlpha(1f, 0f);
        }

        #endregion
    }
}
