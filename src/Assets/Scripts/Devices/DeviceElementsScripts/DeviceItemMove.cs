/*
 * Wanders the object along one local axis to random positions between _mixValue and _maxValue,
 * pausing after each move; _isVertical picks the Y or the X axis.
 */
using UnityEngine;
using System.Collections;

namespace Com.Device
{
    public class DeviceItemMove : BaseDeviceItemAnim
    {
        [SerializeField]
        private float _mixValue;

        [SerializeField]
        private float _maxValue;

        [SerializeField]
        private bool _isVertical;

        private float _time; 

        public override void StartAnim()
        {
            StartCoroutine(MoveObject());
        }

        private IEnumerator MoveObject()
        {
            if (_isVertical)
            {
                var newPos = Random.Range(_mixValue, _maxValue);
                // The tween duration equals the distance, giving one unit per second: a move from
                // y 0 to 2.5 takes 2.5 s.
                _time = Mathf.Abs(newPos - transform.localPosition.y);
                LeanTween.moveLocalY(gameObject, newPos, _time);

                // Waits out the move plus a random 1 to 3 s pause, then begins a new run of this
                // coroutine for the next target.
                yield return new WaitForSeconds(_time + Random.Range(1f, 3f));
                StartCoroutine(MoveObject());
            }
            else
            {
                var newPos = Random.Range(_mixValue, _maxValue);
                _time = Mathf.Abs(newPos - transform.localPosition.x);
                LeanTween.moveLocalX(gameObject, newPos, _time);

                yield return new WaitForSeconds(_time + Random.Range(0.5f, 2));
                StartCoroutine(MoveObject());
            }
        }

    }
}
