/*
 * A base MonoBehaviour whose Awake runs OnAwake and then exactly one device hook chosen by
 * ScreenResolutionController.Device; subclasses override the hooks. A device value not among the
 * three cases runs no hook.
 */
using UnityEngine;

namespace Com
{
    public abstract class AbstractPlatformController : MonoBehaviour
    {
        void Awake()
        {
            // OnAwake runs before the device hook, so any setup it does is ready there.
            OnAwake();

            switch (ScreenResolutionController.Device)
            {
                case ScreenResolutionController.DeviceResolution.iPad:
                    SetIPad();
                    break;
                case ScreenResolutionController.DeviceResolution.iPhone:
                    SetIPhone();
                    break;
                case ScreenResolutionController.DeviceResolution.iPhoneWide:
                    SetIPhoneWide();
                    break;
            }
        }

        protected virtual void OnAwake()
        {
        }

        protected virtual void SetIPad()
        {
        }

        protected virtual void SetIPhone()
        {
        }

        protected virtual void SetIPhoneWide()
        {
        }
    }
}
