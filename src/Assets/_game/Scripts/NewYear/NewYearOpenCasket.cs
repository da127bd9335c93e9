/*
 * Opens the casket by fading the rope out, waiting 0.7 seconds, and then fading in the opened
 * cover and the power sprite. LoadComplete sets the same three alphas at once, using zero where
 * ExitState uses 0.2.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.NewYear
{
    public class NewYearOpenCasket : UsePanelPartQuestObject
    {
        #region Serialize fields

        [SerializeField]
        private tk2dSprite _rope;
        [SerializeField]
        private tk2dSprite _openedCover;
        [SerializeField]
        private tk2dSprite _power;

        #endregion
        
        #region override methods

        protected override IEnumerator ExitState()
        {
           _rope.SetAlpha(0f, 0.2f);
           yield return new WaitForSeconds(0.7f);
           _openedCover.SetAlpha(1f, 0.2f);
           _power.SetAlpha(1f, 0.2f);
        }

        protected override void LoadComplete()
        {
            _rope.SetAlpha(0f, 0f);
            _openedCover.SetAlpha(1f, 0f);
            _power.SetAlpha(1f, 0f);
        }

        #endregion
    }
}
