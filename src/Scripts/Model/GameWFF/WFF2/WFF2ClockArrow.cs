/*
 * Drives clock hands that show the device's real time. GetTimeForClock sets both hands from
 * DateTime.Now, then two coroutines that restart themselves move the second hand every second and
 * the minute hand every minute, 6 degrees per tick. _isPlaying stops the loops from being launched
 * twice.
 */
using UnityEngine;
using System;
using System.Collections;

namespace Com.GameWFF
{
    public class WFF2ClockArrow : BrokenWFFItem
    {
        [SerializeField] private GameObject _minuteArrow;
        [SerializeField] private GameObject _secondArrow;

        [SerializeField] private tk2dSprite _minuteArSprite;
        [SerializeField] private tk2dSprite _secondArSprite;

        /// <summary>
        /// Guards against starting a second pair of tick loops; nothing in this class sets it back
        /// to false.
        /// </summary>
        private bool _isPlaying;

        private int _minute;
        private int _second;

        protected override void StartAnimation()
        {
            base.StartAnimation();

            if (!_isPlaying)
            {
                _isPlaying = true;
                StartCoroutine(StartSecArrow());
                StartCoroutine(StartMinArrow());
            }
        }

        /// <summary>
        /// Waits 1 s, queues a 0.5 s tween to the current local z minus 6 degrees and then starts a
        /// new copy of itself, so the hand turns 6 degrees per second and 360 per minute.
        /// </summary>
        private IEnumerator StartSecArrow()
        {
            yield return new WaitForSeconds(1);
            LeanTween.rotateLocal(_secondArrow, new Vector3(_secondArrow.transform.localRotation.eulerAngles.x,
                                                           _secondArrow.transform.localRotation.eulerAngles.y,
                                                           _secondArrow.transform.localRotation.eulerAngles.z - 6f), 0.5f);
            StartCoroutine(StartSecArrow());
        }

        private IEnumerator StartMinArrow()
        {
            // The first minute tick comes 60 s after the loop starts, whatever the current second
            // is.
            yield return new WaitForSeconds(60);
            LeanTween.rotateLocal(_minuteArrow, new Vector3(_minuteArrow.transform.localRotation.eulerAngles.x,
                                                           _minuteArrow.transform.localRotation.eulerAngles.y,
                                                           _minuteArrow.transform.localRotation.eulerAngles.z - 6f), 0.3f);
            StartCoroutine(StartMinArrow());
        }

        protected override void LoadNotBrokenState()
        {
            GetTimeForClock();
            _isPlaying = true;
            StartCoroutine(StartSecArrow());
            StartCoroutine(StartMinArrow());
        }

        protected override void OnCompleteRepair()
        {
            GetTimeForClock();
            _secondArSprite.ShowFromAlpha(0.2f);
            _minuteArSprite.ShowFromAlpha(0.2f);
        }

        /// <summary>
        /// Each minute or second is worth 6 degrees on a negative z: at 15 minutes 40 seconds, the
        /// minute hand is set to -90 and the second hand to -240.
        /// </summary>
        private void GetTimeForClock()
        {
            _minute = DateTime.Now.Minute;
            _second = DateTime.Now.Second;
            _minuteArrow.transform.eulerAngles = new Vector3(_minuteArrow.transform.eulerAngles.x,
                                                            _minuteArrow.transform.eulerAngles.y,
                                                            _minute * -6);
            _secondArrow.transform.eulerAngles = new Vector3(_secondArrow.transform.eulerAngles.x,
                                                            _secondArrow.transform.eulerAngles.y,
                                                            _second * -6);
        }
    }
}
