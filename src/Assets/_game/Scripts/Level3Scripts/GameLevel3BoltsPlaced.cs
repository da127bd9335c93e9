/*
 * Fades in the placed bolt sprites when this panel-part quest object leaves its state, and shows
 * them fully at once when it is loaded as complete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3BoltsPlaced : UsePanelPartQuestObject
    {
        #region Serialize fields
               
        [SerializeField]
        private List<tk2dSprite> _bolts;

        #endregion

        #region override methods

        protected override IEnumerator ExitState()
        {
            _bolts.ForEach(a =>
            {
                a.ShowFromAlpha(0.2f);
            });
            yield return new WaitForSeconds(0f);
        }

        protected override void LoadComplete()
        {
            _bolts.ForEach(a =>
            {
                // Alpha 1 with a duration of 0 restores the finished look at once on load.
                a.SetAlpha(1f, 0f);
            });
        }

        #endregion
    }
}
