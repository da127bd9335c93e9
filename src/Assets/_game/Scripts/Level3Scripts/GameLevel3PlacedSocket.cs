/*
 * A tap object that swaps two sprite sets and a mask. On exit the mask is switched off, _objToShow
 * fades in and _objToHide fades out over 0.1 s. LoadActive and LoadComplete set the before and
 * after looks at once, so the object looks right in whichever state it is restored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3PlacedSocket : TapQuestObject
    {
        #region Serialize fields

        [SerializeField]
        private List<tk2dSprite> _objToShow;
        [SerializeField]
        private List<tk2dSprite> _objToHide;
        [SerializeField]
        private GameObject _mask;

        #endregion

        #region override methods

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            _mask.SetActive(false);
            _objToShow.ForEach(a =>
            {
                a.ShowFromAlpha(0.1f);
            });
            _objToHide.ForEach(a =>
            {
                a.HideToAlpha(0.1f);
            });
        }

        protected override void LoadActive()
        {
            // The before look: mask on, the show set invisible, the hide set fully visible.
            _mask.SetActive(true);
            _objToShow.ForEach(a =>
            {
                a.SetAlpha(0f, 0f);
            });
            _objToHide.ForEach(a =>
            {
                a.SetAlpha(1f, 0f);
            });
        }

        protected override void LoadComplete()
        {
            // The after look, the exact inverse of LoadActive.
            _mask.SetActive(false);
            _objToShow.ForEach(a =>
            {
                a.SetAlpha(1f, 0f);
            });
            _objToHide.ForEach(a =>
            {
                a.SetAlpha(0f, 0f);
            });
        }

        #endregion
        
    }
}
