/*
 * Picking up this flash plays a two-second charging popup, and then the lamp sprite fades out.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3PickUpFullFlash : PickUpObject
    {
        #region Serialize fields

        [SerializeField]
        private tk2dSprite _flashLamp;
        [SerializeField]
        private GameObject _popup;
        [SerializeField]
        private tk2dUIProgressBar _progressBar;
        [SerializeField]
        private GameObject _popupFrames;

        #endregion
        
        #region override methods

        protected override IEnumerator EnterState()
        {
            // SetStateSceneObject(false) and (true) bracket the popup. The progress bar tweens
            // from 0 to 1 over 2 s. The frames strip moves to x 4.12 three times at 2/3 s each,
            // which is also 2 s. After the 2 s wait the popup closes and the lamp fades out.
            SetStateSceneObject(false);
            _popup.SetActive(true);
            LeanTween.value(gameObject, 0f, 1f, 2f).setOnUpdate(value =>
            {
                _progressBar.Value = value;
            });
            LeanTween.moveLocalX(_popupFrames, 4.12f, 2f / 3f).setLoopType(LeanTweenType.clamp).setLoopCount(3);
            yield return new WaitForSeconds(2f);
            _popup.SetActive(false);
            _flashLamp.SetAlpha(0f, 0.2f);
            SetStateSceneObject(true);
        }

        protected override void LoadActive()
        {
            // Loading as Active hides the lamp at once.
            _flashLamp.SetAlpha(0f, 0f);
        }

        #endregion
        
    }
}
