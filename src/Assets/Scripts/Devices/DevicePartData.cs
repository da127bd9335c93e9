/*
 * Per-part save record serialized to JSON; a new record starts locked with a price of 0.
 */
using System;

namespace Com.Device
{
    [Serializable]
    public class DevicePartData
    {
        public int PartId;
        public bool IsUnlocked;
        public int PriceToUnlock;

        public DevicePartData(int partId)
        {
            PartId = partId;
            IsUnlocked = false;
        }
    }
}
