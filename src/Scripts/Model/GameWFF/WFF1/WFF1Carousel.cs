/*
 * Each start call toggles an endlessly turning wheel on or off, and every frame the seat
 * transforms are held at a fixed rotation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Com.GameWFF
{
    public class WFF1Carousel : BrokenWFFItem
    {
        [SerializeField] private GameObject _wheel;
        [SerializeField] private List<Transform> _seatplaces = new List<Transform>();
        [SerializeField] private List<Transform> _wps = new List<Transform>();

        private bool _isPlaying;

        private void Update()
        {
            // Runs every frame and sets each seat's world rotation back to identity, whatever
            // angle the wheel has reached.
            _seatplaces.ForEach(a => a.rotation = Quaternion.Euler(Vector3.zero));
        }

        protected override void StartAnimation()
        {
            if(!_isPlaying)
            {
                _isPlaying = true;
                StartCoroutine(CarouselAnim());
            } else
            {
                // Stopping cancels the loop coroutine and the wheel tween, so the wheel stays at
                // whatever angle it had reached.
                StopAllCoroutines();
                LeanTween.cancel(_wheel);
                _isPlaying = false;
            }
        }

        private IEnumerator CarouselAnim()
        {
            // Each pass queues one full -360 degree turn over 5 s, waits those 5 s and then starts
            // a fresh pass, which gives a continuous spin.
            LeanTween.cancel(_wheel);
            LeanTween.rotateAroundLocal(_wheel, Vector3.forward, -360, 5f);
            yield return new WaitForSeconds(5f);
            StartCoroutine(CarouselAnim());
        }
    }
}
