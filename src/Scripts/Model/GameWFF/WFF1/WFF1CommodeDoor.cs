/*
 * Slides three doors open or shut in a staggered sequence, one every 0.3 s, and keeps the collider
 * off until the last door stops.
 */
using UnityEngine;

namespace Com.GameWFF
{
    public class WFF1CommodeDoor : BrokenWFFItem
    {
        [SerializeField] private GameObject _doorFirst;
        [SerializeField] private GameObject _doorSec;
        [SerializeField] private GameObject _doorThird;

        private bool _isOpened;


        protected override void StartAnimation()
        {
            if(!_isOpened)
            {
                GetComponent<Collider>().enabled = false;
                _isOpened = true;
                // Opening moves the first, second and third door at delays of 0, 0.3 and 0.6 s,
                // each over 0.3 s, so the collider returns 0.9 s after the click.
                LeanTween.moveLocalX(_doorFirst, -0.4f, 0.3f);
                LeanTween.moveLocalX(_doorSec, -0.18f, 0.3f).setDelay(0.3f);
                LeanTween.moveLocalX(_doorThird, -1.18f, 0.3f).setDelay(0.6f).setOnComplete(() => GetComponent<Collider>().enabled = true);
            } else
            {
                GetComponent<Collider>().enabled = false;
                _isOpened = false;
                // Closing uses the same timing but moves the doors in reverse order.
                LeanTween.moveLocalX(_doorThird, -2.34f, 0.3f);
                LeanTween.moveLocalX(_doorSec, -3.17f, 0.3f).setDelay(0.3f);
                LeanTween.moveLocalX(_doorFirst, -3.07f, 0.3f).setDelay(0.6f).setOnComplete(() => GetComponent<Collider>().enabled = true);
            }
        }
    }
}
