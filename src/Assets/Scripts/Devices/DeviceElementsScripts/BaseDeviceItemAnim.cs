/*
 * Base type for device-part decorations; owners call StartAnim to start them.
 */
using UnityEngine;

namespace Com.Device
{
    public abstract class BaseDeviceItemAnim : MonoBehaviour
    {
        public abstract void StartAnim();
    }
}
