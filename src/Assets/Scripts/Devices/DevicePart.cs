/*
 * Purchasable device part whose lock state lives in the shared record from
 * SerializatorDeviceParts. While locked it keeps its collider on, hides its sprites and opens the
 * buy button on a press; Unlock flips the flag, shows the part, saves every part and raises the
 * base unlock event.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Assertions;

namespace Com.Device
{

    public class DevicePart : AbstractDevicePart
    {
        public DevicePartData PartData;

        private List<tk2dSprite> _sprites = new List<tk2dSprite>();

        public override bool IsUnlocked
        {
            get
            {
                return PartData.IsUnlocked;
            }
            set
            {
                PartData.IsUnlocked = value;
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // Background sprites tagged DeviceItemBG are left out, so they stay visible while the
            // part is locked.
            _sprites = GetComponentsInChildren<tk2dSprite>().Where(a => !a.CompareTag("DeviceItemBG")).ToList();
            // Only the inspector PartId is kept; the shared record replaces the serialized one, so
            // IsUnlocked edits the same object that Save writes.
            PartData = SerializatorDeviceParts.GetPartData(PartData.PartId);
            RefreshUnlockedState();
        }

        private void RefreshUnlockedState()
        {
            GetComponent<Collider>().enabled = !IsUnlocked;
            _sprites.ForEach(a => a.SetAlpha(IsUnlocked ? 1 : 0));
        }

        protected override void ButtonAction()
        {
            if (!IsUnlocked)
            {
                SceneManager<DevicePartBuyManager>.Instance.Show(this);
            }
        }

        public void Unlock()
        {
            IsUnlocked = true;
            RefreshUnlockedState();
            SerializatorDeviceParts.Save();
            PartUnlockedEvent();
        }

        protected override void StartItemAnimation()
        {
            GetComponentsInChildren<BaseDeviceItemAnim>().ToList().ForEach(a => a.StartAnim());
        }
    }
}
