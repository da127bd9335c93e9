/*
 * Opens the shelf by rotating the lock -20 degrees about the z axis over 1 s. It then sets the
 * _hide sprites to alpha 0.2 at once and the shadow to 0.2 over 0.4 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.NewYear
{
    public class NewYearOpenShelf : UsePanelPartQuestObject
    {
        #region Serialize fields

        [SerializeField]
        private GameObject _lock;
        [SerializeField]
        private tk2dSprite _shadow;
        [SerializeField]
        private List<tk2dSprite> _hide = new List<tk2dSprite>();
        
        #endregion
        
        #region override methods

        protected override IEnumerator ExitState()
        {
            LeanTween.rotateAround(_lock , Vector3.forward, -20f, 1f);
            yield return new WaitForSeconds(1f);
            _hide.ForEach(a => a.SetAlpha(0.2f, 0f));
            _shadow.SetAlpha(0.2f, 0.4f);
        }

        protected override void LoadComplete()
        {
            // Load as Complete hides the _hide sprites fully, unlike the exit, which leaves them
            // at 0.2. The lock is not rotated here.
            _hide.ForEach(a => a.SetAlpha(0f, 0f));
            _shadow.SetAlpha(0.2f, 0.4f);
        }

        #endregion
        
    }
}
