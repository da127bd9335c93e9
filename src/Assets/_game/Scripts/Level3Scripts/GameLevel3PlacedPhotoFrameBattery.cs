/*
 * Places a battery in the photo frame. On exit it shows the battery sprite if the flash drive
 * object is not yet Complete, and otherwise shows the code image instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3PlacedPhotoFrameBattery : UsePanelPartQuestObject
    {
        #region Serialize fields

        [SerializeField]
        private AbstractQuestObject _flashDrive;
        [SerializeField]
        private tk2dSprite _batteryImage;
        [SerializeField]
        private tk2dSprite _codeImage;

        #endregion

        #region override methods

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            if (_flashDrive.State != QuestObjectState.Complete)
                _batteryImage.ShowFromAlpha(0.2f);
            else
                _codeImage.ShowFromAlpha(0.2f);
        }

        protected override void LoadComplete()
        {
            // Load as Complete restores only the battery sprite, and only while the flash drive is
            // not Complete. The code image is not touched here.
            if (_flashDrive.State != QuestObjectState.Complete)
                _batteryImage.SetAlpha(1f, 0f);
        }

        #endregion
    }
}
