/*
 * Loads the set level, showing an ad only when IsRewarded is false and the button allows ads.
 */
using Com.Scenes;

namespace Com.GameWFF
{
    public class WorkForAlmevexBackButton : LevelChangerButton
    {
        public static bool IsRewarded = false;

        protected override void StartLoadLevel()
        {
            SingletonMonoBehaviour<LevelChanger>.Instance.StartLoadLevel(_levelId, true, !IsRewarded && _isLoadwithAd);
        }
    }
}
