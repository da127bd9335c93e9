/*
 * Pulling the rope moves it to local y -2 over 1 s and back once, while the door slides to local x
 * -5 after a 1 s delay.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.NewYear
{
    public class NewYearRope : TapQuestObject
    {
        #region Serialize fields

        [SerializeField]
        private GameObject _rope;
        [SerializeField]
        private GameObject _door;

        #endregion
        
        #region override methods

        protected override IEnumerator ExitState()
        {
            yield return new WaitForSeconds(0f);
            LeanTween.moveLocalY(_rope, -2f, 1f).setLoopPingPong(1);
            LeanTween.moveLocalX(_door, -5f, 1f).setDelay(1f);
        }

        protected override void LoadComplete()
        {
            // On load as Complete the door is deactivated instead of moved.
            _door.SetActive(false);
        }
        #endregion

        
    }
}
