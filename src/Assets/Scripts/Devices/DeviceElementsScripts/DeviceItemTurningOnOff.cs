/*
 * Blinks each listed renderer on and off on its own period, picked once between 2 and 4 s, so the
 * renderers drift out of step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Com.Device
{
    public class DeviceItemTurningOnOff : BaseDeviceItemAnim
    {
        [SerializeField]
        private List<MeshRenderer> _turnObjects = new List<MeshRenderer>();

        public override void StartAnim()
        {
            _turnObjects.ForEach(a => StartCoroutine(ObjectTurning(a, UnityEngine.Random.Range(2f, 4f))));
        }

        private IEnumerator ObjectTurning(MeshRenderer turnObject, float time)
        {
            // Flips from whatever state the renderer already has, so one that starts hidden shows
            // first.
            turnObject.enabled = !turnObject.enabled;
            yield return new WaitForSeconds(time);
            turnObject.enabled = !turnObject.enabled;
            yield return new WaitForSeconds(time);
            StartCoroutine(ObjectTurning(turnObject, time));
        }

    }
}
