/*
 * Combination-lock popup. Each time any drum stops scrolling, the digits of all drums are joined
 * in list order and compared with _codeToOpen. A match disables the drums' colliders and hides the
 * popup. When the popup is destroyed, an opened lock reports the mini game as complete.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.Level1
{
    public class GameLevel1LockerController : PopupScreenWindow
    {
        [SerializeField]
        private string _codeToOpen;
        [SerializeField]
        private List<GameLevel1LockerDrumScroll> _drums;

        private bool _isOpened;

        private void OnEnable()
        {
            // The scroll event is static and shared by all drums, so it is subscribed to only
            // while this popup is enabled.
            GameLevel1LockerDrumScroll.OnScrollEnd += OnDrumScrollEnd;
        }

        private void OnDisable()
        {
            GameLevel1LockerDrumScroll.OnScrollEnd -= OnDrumScrollEnd;
        }


        private void OnDrumScrollEnd()
        {
            if (GetCurrentCode() == _codeToOpen)
            {
                _isOpened = true;
                // Disabling the colliders stops further drum input while the popup hides.
                _drums.ForEach(a => a.GetComponent<Collider>().enabled = false);
                PopupManager.Instance.HidePopup();
            }
        }

        protected override void OnDestroy()
        {
            if (_isOpened)
            {
                // Completion is reported on destruction and only after a match, so closing the
                // popup any other way reports nothing.
                PopupManager.Instance.OnPopupMiniGameComplete(PopuData.PopupId);
            }
            base.OnDestroy();
        }

        private string GetCurrentCode()
        {
            string result = string.Empty;
            // Example: drums showing 3, 0 and 7, in that list order, give "307".
            _drums.ForEach(a => result += a.GetNumber());
            return result;
        }
    }
}
