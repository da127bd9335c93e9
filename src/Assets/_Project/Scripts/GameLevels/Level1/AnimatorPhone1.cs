/*
 * Blinks the battery fragment sprite, fades both battery sprites out and closes the popup. After
 * each of the first four SetAlpha calls it waits _pulseTime, so with 0.5 the blinking takes 2
 * seconds.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level1
{
    public class AnimatorPhone1 : BaseAnimatorBigObjects
    {
        [SerializeField]
        private tk2dSprite _battary;
        [SerializeField]
        private tk2dSprite _battaryFragnent;

        [SerializeField]
        private float _pulseTime = 0.5f;

        protected override IEnumerator Anim()
        {
            _battaryFragnent.SetAlpha(0, _pulseTime);
            yield return new WaitForSeconds(_pulseTime);
            _battaryFragnent.SetAlpha(1, _pulseTime);
            yield return new WaitForSeconds(_pulseTime);
            _battaryFragnent.SetAlpha(0, _pulseTime);
            yield return new WaitForSeconds(_pulseTime);
            _battaryFragnent.SetAlpha(1, _pulseTime);
            yield return new WaitForSeconds(_pulseTime);
            _battaryFragnent.SetAlpha(0, _pulseTime);
            _battary.SetAlpha(0, _pulseTime);
            // The four-second wait does not depend on _pulseTime, so with 0.5 the popup closes 6
            // seconds after the coroutine starts.
            yield return new WaitForSeconds(4);
            PopupManager.Instance.HidePopup();
        }
    }
}
