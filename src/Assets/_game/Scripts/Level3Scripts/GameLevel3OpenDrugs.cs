/*
 * A tap object that removes a drugs cap: on exit the cap fades to alpha 0 over 0.2 s.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3OpenDrugs : TapQuestObject
    {
        #region Serialize fields

        [SerializeField]
        private tk2dSprite _drugsCap;

        #endregion
        
        #region override methods

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            _drugsCap.SetAlpha(0f, 0.2f);
        }

        protected override void LoadComplete()
        {
            // Loading as Complete hides the cap at once, with no fade.
            _drugsCap.SetAlpha(0f, 0f);
        }

        #endregion
    }
}
