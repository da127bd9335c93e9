/*
 * In ExitState fades out every sprite in _grim; LoadComplete sets their alpha to 0 at once, giving
 * the same end look without the fade.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2ClearingAquarium : UsePanelPartQuestObject
    {
        [SerializeField]
        private System.Collections.Generic.List<tk2dSprite> _grim;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _grim.ForEach(a => a.HideToAlpha());
        }

        protected override void LoadComplete()
        {
            _grim.ForEach(a => a.SetAlpha(0));
        }
    }
}
