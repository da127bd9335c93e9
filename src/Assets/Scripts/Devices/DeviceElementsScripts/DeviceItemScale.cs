/*
 * Pulses the object's X and Y scale up and back down to one, then rests for _delay before
 * repeating.
 */
using UnityEngine;
using System.Collections;

namespace Com.Device
{
    public class DeviceItemScale : BaseDeviceItemAnim
    {
        [SerializeField]
        private float _delay;

        [SerializeField]
        private float _scaleX = 1.05f;

        [SerializeField]
        private float _scaleY = 1.05f;

        [SerializeField]
        private float _time = 0.5f;
      
        public override void StartAnim()
        {
            StartCoroutine(ItemScale());
        }

        private IEnumerator ItemScale()
        {
            LeanTween.scale(gameObject, new Vector3(_scaleX, _scaleY, gameObject.transform.localScale.z), _time);
            yield return new WaitForSeconds(_time);
            // Returns to Vector3.one, so the Z scale also ends at 1 whatever it was before; with
            // the defaults a pulse takes 1 s plus _delay.
            LeanTween.scale(gameObject, Vector3.one, _time);
            yield return new WaitForSeconds(_time + _delay);
            StartCoroutine(ItemScale());
        }
    }
}
