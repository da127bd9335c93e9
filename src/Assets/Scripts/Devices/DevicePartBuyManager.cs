/*
 * Shows one shared buy button for whichever locked part was pressed, and hides it again through
 * the callback the button calls on purchase or close.
 */
using UnityEngine;

namespace Com.Device
{
    public class DevicePartBuyManager : SceneManager<DevicePartBuyManager>
    {
        [SerializeField]
        private DevicePartBuyButton _buyButton;

        public void Show(DevicePart devicePart)
        {
            _buyButton.gameObject.SetActive(true);
            _buyButton.Init(devicePart, Hide);
        }

        private void Hide()
        {
            _buyButton.gameObject.SetActive(false);
        }
    }
}
