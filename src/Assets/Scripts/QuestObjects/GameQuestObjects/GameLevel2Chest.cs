/*
 * On tap exit, fades out _objToHide and fades in _objToShow, passing 0.1 to each fade call;
 * LoadComplete sets the end alphas, 0 and 1, directly.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2Chest : TapQuestObject
    {
        [SerializeField]
        private System.Collections.Generic.List<tk2dSprite> _objToHide;
        [SerializeField]
        private System.Collections.Generic.List<tk2dSprite> _objToShow;

        protected override IEnumerator ExitState()
        {
            // Yields once so the method runs as a coroutine; the visual changes start after this
            // yield.
            yield return new WaitForSeconds(0);
            _objToHide.ForEach(a => a.HideToAlpha(0.1f));
            _objToShow.ForEach(a => a.ShowFromAlpha(0.1f));
        }

        protected override void LoadComplete()
        {
            _objToHide.ForEach(a => a.SetAlpha(0f));
            _objToShow.ForEach(a => a.SetAlpha(1f));
        }
    }
}
