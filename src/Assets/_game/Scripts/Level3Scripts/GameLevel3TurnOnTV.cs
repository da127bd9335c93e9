/*
 * Turns on the TV by fading in every screen sprite over 0.2 s on exit. Loading as Complete shows
 * them at full alpha at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3TurnOnTV : UsePanelPartQuestObject
    {
        #region Serialize fields
               
        [SerializeField]
        private List<tk2dSprite> _tvScreenSprites;

        #endregion

        #region override methods

        protected override IEnumerator ExitState()
        {
            // The zero wait comes first, so the fades start after the coroutine's first yield, not
            // when it is called.
            yield return new WaitForSeconds(0f);
            _tvScreenSprites.ForEach(a =>
            {
                a.ShowFromAlpha(0.2f);
            });
        }

        protected override void LoadComplete()
        {
            _tvScreenSprites.ForEach(a =>
            {
                a.SetAlpha(1f, 0f);
            });
        }

        #endregion
    }
}
