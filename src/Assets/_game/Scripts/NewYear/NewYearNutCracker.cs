/*
 * Plays the nut-cracking sequence. The nut fades in, and both teeth move toward each other and
 * back once. Mid-bite the nut fades out while the key sprite fades in, and the key then flies to
 * its waypoint while spinning two full turns. LoadComplete places the key at that end position,
 * already visible, without any of the timed steps.
 */
using System.Collections;
using UnityEngine;

namespace Com.Game.NewYear
{
    public class NewYearNutCracker : UsePanelPartQuestObject
    {
        #region Serialize fields

        [SerializeField]
        private tk2dSprite _nut;
        [SerializeField]
        private GameObject _topTeeth;
        [SerializeField]
        private GameObject _bottomTeeth;
        [SerializeField]
        private GameObject _key;
        [SerializeField]
        private tk2dSprite _keySprite;
        [SerializeField]
        private Transform _keyWp;
        
        #endregion
        
        #region override methods

        protected override IEnumerator ExitState()
        {
            _nut.SetAlpha(1f, 0.2f);
            yield return new WaitForSeconds(0.2f);
            LeanTween.moveLocalY(_topTeeth, 0.44f, 0.3f).setLoopPingPong(1);
            LeanTween.moveLocalY(_bottomTeeth, -0.41f, 0.3f).setLoopPingPong(1);
            yield return new WaitForSeconds(0.2f);
            _nut.SetAlpha(0f, 0.2f);
            _keySprite.SetAlpha(1f, 0.2f);
            yield return new WaitForSeconds(0.2f);
            // SetParent keeps the key's world position, so it is the tween to local zero that
            // actually moves the key onto _keyWp.
            _key.transform.SetParent(_keyWp);
            LeanTween.moveLocal(_key, Vector3.zero, 0.7f);
            LeanTween.rotateAroundLocal(_key, Vector3.forward, 720f, 0.7f);
        }

        protected override void LoadComplete()
        {
            _keySprite.SetAlpha(1f, 0f);
            _key.transform.SetParent(_keyWp);
            _key.transform.localPosition = Vector3.zero;
        }

        #endregion
    }
}
