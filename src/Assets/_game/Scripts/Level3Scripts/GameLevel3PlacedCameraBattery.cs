/*
 * Swaps the camera's low battery for a full one. On exit the low sprite fades out over 0.2 s, and
 * after a 0.2 s wait the full sprite fades in.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3PlacedCameraBattery : UsePanelPartQuestObject
    {
        #region Serialize fields

        [SerializeField]
        private tk2dSprite _lowBattery;
        [SerializeField]
        private tk2dSprite _fullBattery;

        #endregion
        
        #region override methods

        protected override IEnumerator ExitState()
        {
            _lowBattery.HideToAlpha(0.2f);
            yield return new WaitForSeconds(0.2f);
            _fullBattery.ShowFromAlpha(0.2f);
        }

        protected override void LoadComplete()
        {
            // Loading as Complete applies the swap with no fades.
            _lowBattery.SetAlpha(0f, 0f);
            _fullBattery.SetAlpha(1f, 0f);
        }

        #endregion
    }
}
