/*
 * In ExitState fades in every arrow sprite; LoadComplete sets them fully opaque at once, giving
 * the same end state without the fade.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level2
{
    public class GameLevel2ArrowsToClocks : UsePanelPartQuestObject
    {
        [SerializeField]
        private System.Collections.Generic.List<tk2dSprite> _arrows;

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0);
            _arrows.ForEach(a => a.ShowFromAlpha());
        }

        protected override void LoadComplete()
        {
            _arrows.ForEach(a => a.SetAlpha(1));
        }
    }
}
