/*
 * Sets up the device scene platform: widens the scroll area for narrow screens and starts a random
 * one of four level music tracks.
 */
using UnityEngine;
using System.Linq;

namespace Com.Device
{
    public class DevicePlatformController : AbstractPlatformController
    {
        [SerializeField]
        private tk2dCamera _mainCamera;

        [SerializeField]
        private tk2dUIScrollableArea _scrollableArea;

        private const float DefaultScreenExtentsWidth = 20.48f;

        protected override void OnAwake()
        {
            // A camera width of 17.0 adds 3.48 to the content length, while a screen wider than
            // 20.48 shortens it.
            _scrollableArea.ContentLength += DefaultScreenExtentsWidth - _mainCamera.ScreenExtents.width;
        }

        private void Start()
        {
            SoundItemManager.PlaySound(new string[] { "Music.GameLevel.1", "Music.GameLevel.2", "Music.GameLevel.3", "Music.GameLevel.4" }.ToList().GetRandomItem(), string.Empty);
        }
    }
}
