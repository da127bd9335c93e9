/*
 * Root part that counts as unlocked and connected from its first frame and starts the base
 * connection check from there.
 */
using Com;

namespace Com.Device
{
    public class RootDevicePart : AbstractDevicePart
    {
        private int _clickCount;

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

        private void Start()
        {
            _isConnected = true;
            RefreshState(null);      
        }

        protected override void RefreshState(AbstractDevicePart unlockedPart)
        {
            StartCheckConnection();
        }

        protected override void ButtonAction()
        {
            _clickCount++;
            // The check is more than 100, so the 101st press and each later one unlock all
            // achievements.
            if (_clickCount > 100)
            {
                AchievementDictionary.UnlockAllAchievements();
            }
        }

    }
}
