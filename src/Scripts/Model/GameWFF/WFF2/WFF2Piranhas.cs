/*
 * When repair finishes, hides the fish, moves them onto their waypoints and shows them again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Com.GameWFF
{
    public class WFF2Piranhas : BrokenWFFItem
    {
        [SerializeField] private Transform _piranhaOne;
        [SerializeField] private Transform _piranhaTwo;

        [SerializeField] private Transform _piranhaOneWp;
        [SerializeField] private Transform _piranhaTwoWp;

        [SerializeField] private List<tk2dSprite> _piranhasSprites = new List<tk2dSprite>();


        protected override void OnCompleteRepair()
        {
            StartCoroutine(MoveFish());
        }


        private IEnumerator MoveFish()
        {
            _piranhasSprites.ForEach(a => a.HideToAlpha(0.2f));
            // The 0.2 s wait matches the fade-out, so the fish jump while invisible and then fade
            // back in over 0.2 s.
            yield return new WaitForSeconds(0.2f);

            _piranhaOne.position = _piranhaOneWp.position;
            _piranhaTwo.position = _piranhaTwoWp.position;

            _piranhasSprites.ForEach(a => a.ShowFromAlpha(0.2f));
        }
    }
}
