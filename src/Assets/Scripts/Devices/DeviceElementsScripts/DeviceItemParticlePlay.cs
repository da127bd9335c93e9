/*
 * Plays every listed particle system at once when the device part starts its animations.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Com.Device
{
    public class DeviceItemParticlePlay : BaseDeviceItemAnim
    {
        [SerializeField]
        private List<ParticleSystem> _particles = new List<ParticleSystem>();

        public override void StartAnim()
        {
            _particles.ForEach(a => a.Play());
        }
    }
}
