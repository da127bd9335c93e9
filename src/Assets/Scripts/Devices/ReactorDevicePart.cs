/*
 * Reactor part that is always unlocked and ignores writes to IsUnlocked. Its connection step
 * reports the ReactorConnected achievement, and its animation starts every child
 * BaseDeviceItemAnim.
 */
using System.Linq;

namespace Com.Device
{
    public class ReactorDevicePart : AbstractDevicePart
    {
        public override bool IsUnlocked
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        protected override void SetConnectionState()
        {
            AchievementDictionary.AchiveAction(AchievementId.ReactorConnected);
        }

        protected override void StartItemAnimation()
        {
            GetComponentsInChildren<BaseDeviceItemAnim>().ToList().ForEach(a => a.StartAnim());
        }
    }
}
