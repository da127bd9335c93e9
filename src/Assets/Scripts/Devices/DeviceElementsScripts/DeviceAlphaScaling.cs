/*
 * Fades all listed lamp sprites together between full and half alpha, taking one second each way
 * and repeating back and forth indefinitely once started.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Device
{
    public class DeviceAlphaScaling : BaseDeviceItemAnim
    {
        [SerializeField]
        private List<tk2dSprite> _glowingLamps = new List<tk2dSprite>();

        public override void StartAnim()
        {
            LeanTween.value(gameObject, 1f, 0.5f, 1).setLoopPingPong().setOnUpdate(
                (float alpha) =>
            {
                _glowingLamps.ForEach(a => a.SetAlpha(alpha));
            });
        }
    }
}
