/*
 * Screwing the bolts moves the cover to the _onCompleteCoverWp waypoint and then spins the bolts
 * one full turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level3
{
    public class GameLevel3ScrewBolts : UsePanelPartQuestObject
    {
        #region Serialize fields
               
        [SerializeField]
        private GameObject _cover;
        [SerializeField]
        private Transform _onCompleteCoverWp;
        [SerializeField]
        private List<Transform> _bolts;

        #endregion

       #region override methods

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            // The position and rotation tweens run together over 0.2 s, and the 0.2 s wait after
            // them lets them finish before the bolts turn.
            LeanTween.move(_cover, _onCompleteCoverWp.position, 0.2f);
            LeanTween.rotate(_cover, _onCompleteCoverWp.rotation.eulerAngles, 0.2f);
            yield return new WaitForSeconds(0.2f);
            // The angle tweens from 0 to -360 over 0.2 s. Each step sets every bolt's world
            // rotation to that z angle, so any earlier tilt on a bolt is replaced.
            LeanTween.value(gameObject, 0f, -360f, 0.2f).setOnUpdate(angle =>
            {
                _bolts.ForEach(a => a.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle)));
            });
        }

        protected override void LoadComplete()
        {
            _cover.transform.position = _onCompleteCoverWp.position;
            // Load as Complete snaps the cover to the waypoint and leaves the bolts untouched.
            _cover.transform.rotation = Quaternion.Euler(_onCompleteCoverWp.rotation.eulerAngles);
        }

        #endregion
    }
}
