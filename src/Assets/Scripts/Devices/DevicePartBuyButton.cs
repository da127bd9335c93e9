/*
 * Floating price button shown over a locked part by DevicePartBuyManager. Pressing it with enough
 * premium currency unlocks the part, charges the price and closes through the callback. Without
 * enough currency it plays a hint sound and opens the store. Any touch or mouse release anywhere
 * schedules a close half a second later.
 */
using System;
using UnityEngine;

namespace Com.Device
{
    public class DevicePartBuyButton : AbstractButton
    {
        [SerializeField]
        private tk2dTextMesh _priceLabel;

        private DevicePart _devicePart;

        private Action _callback;

        private bool _isInvoking { get { return IsInvoking("Close"); } }

        public void Init(DevicePart devicePart, Action callback)
        {
            // Drops a close left pending from an earlier showing, so reopening does not hide the
            // button straight away.
            CloseCancelInvoke();
   
            _devicePart = devicePart;
            _callback = callback;
            _priceLabel.text = _devicePart.PartData.PriceToUnlock.ToString();
            transform.position = new Vector3(_devicePart.transform.position.x, _devicePart.transform.position.y, _devicePart.transform.position.z - 5);
        }

        protected override void ButtonAction()
        {
            if (SingletonMonoBehaviour<PremiumCurrencyController>.Instance.CurrencyCount >= _devicePart.PartData.PriceToUnlock)
            {
                // Guards against charging twice for a part that is already unlocked.
                if (!_devicePart.IsUnlocked)
                {
                    _devicePart.Unlock();
                    SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(-_devicePart.PartData.PriceToUnlock, GameObject.FindGameObjectWithTag("CurrencyVeiw").transform, _devicePart.transform);
                    SoundItemManager.PlaySound("PositiveSound", string.Empty);
                }
                CloseCancelInvoke();
                _callback();
            }
            else
            {
                SoundItemManager.StopSound(SoundItemManager.SoundKeyType.tag, "dedus");
                SoundItemManager.PlayLocalizedSound("Com.NeedMoreScrews", "dedus");
                SingletonMonoBehaviour<PopupManager>.Instance.ShowPopup(PopupId.CommonStore);
            }
        }

        private void Update()
        {
            if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
            {
                if (!_isInvoking)
                {
                    // Only one close is queued at a time; later releases within the half second do
                    // not push it back.
                    Invoke("Close", 0.5f);
                }
            }
        }

        private void CloseCancelInvoke()
        {
            if (_isInvoking)
            {
                CancelInvoke("Close");
            }
        }

        private void Close()
        {
            _callback();
        }
    }
}
