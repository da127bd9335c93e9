/*
 * Rotates the object about its local Z axis, either swinging by _rotateDegree and back or turning
 * by the same step again and again, as chosen by _isFullRotation. Each cycle ends by starting a
 * new run of its own coroutine.
 */
using UnityEngine;
using System.Collections;

namespace Com.Device
{
    public class DeviceItemRotation : BaseDeviceItemAnim
    {
        [SerializeField]
        private float _time;

        [SerializeField]
        private float _rotateDegree;

        [SerializeField]
        private float _delay;

        [SerializeField]
        private bool _isFullRotation;

        public override void StartAnim()
        {
            if (_isFullRotation)
            {
                StartCoroutine(ItemFullRotation());
            }
            else
            {
                StartCoroutine(ItemRotation());
            }
        }

        private IEnumerator ItemRotation()
        {
            LeanTween.rotateAroundLocal(gameObject, Vector3.forward, _rotateDegree, _time);
            // Example with _time 1 and 30 degrees: turn 30 in 1 s, hold 1.5 s, turn back in 1 s,
            // then hold 3 s, giving a 6.5 s cycle.
            yield return new WaitForSeconds(_time + 1.5f);
            LeanTween.rotateAroundLocal(gameObject, Vector3.forward, _rotateDegree * -1, _time);
            yield return new WaitForSeconds(_time + 3);
            StartCoroutine(ItemRotation());

        }

        private IEnumerator ItemFullRotation()
        {
            LeanTween.rotateAroundLocal(gameObject, Vector3.forward, _rotateDegree, _time);
            // The turns add up, so with _delay 0 the object spins without pausing.
            yield return new WaitForSeconds(_time + _delay);
            StartCoroutine(ItemFullRotation());
        }
    }
}
