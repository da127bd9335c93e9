/*
 * On tap exit, fades out every sprite in _toHide and fades in every sprite in _toShow;
 * LoadComplete sets the same final alphas, 0 and 1, directly without fading.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3OpenBox : TapQuestObject
    {
        [SerializeField]
        private System.Collections.Generic.List<tk2dSprite> _toHide;
        [SerializeField]
        private System.Collections.Generic.List<tk2dSprite> _toShow;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _toHide.ForEach(a => a.HideToAlpha());
            _toShow.ForEach(a => a.ShowFromAlpha());
        }

        protected override void LoadComplete()
        {
            _toHide.ForEach(a => a.SetAlpha(0));
            _toShow.ForEach(a => a.SetAlpha(1));
        }
    }
}
