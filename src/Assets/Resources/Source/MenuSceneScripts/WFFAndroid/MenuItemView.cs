/*
 * Presents one level entry on the menu. It holds one visual state object per GameLevelState, an
 * optional offer button and an object to shake, and it turns button callbacks into events for
 * MenuItemController. OnCreate disables every state and hides the offer. From then on SetState
 * keeps at most one state enabled by disabling the previous one before enabling the match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.GUISystem.MenuChooseAndroid
{
    public class MenuItemView : UIView
    {
        [SerializeField]
        private List<MenuItemState> _viewStates;

        [SerializeField]
        private GameObject _objToIndicate;

        [SerializeField]
        private MenuItemOfferButton _offerButton;

        public event Action OnBtnClickEvent;
        public event Action OnBtnRestartClickEvent;
        public event Action OnBtnBuyEvent;

        protected override void OnCreate()
        {
            base.OnCreate();
            foreach (var state in _viewStates)
            {
                state.DisableState();
            }

            if (_offerButton != null)
            {
                _offerButton.gameObject.SetActive(false);
            }
        }

        private MenuItemState _activeState;

        public void SetState(GameLevelState state)
        {
            // Takes the first state that matches. If none matches, the current state stays active.
            MenuItemState foundState = _viewStates.Find(a => { return a.State == state; });

            if (foundState != null)
            {
                if (_activeState != null)
                {
                    _activeState.DisableState();
                }
                _activeState = foundState;
                _activeState.EnableState();
            }
        }

        /// <summary>
        /// Writes the price first, then activates the button. All the offer methods return early
        /// when no button is assigned.
        /// </summary>
        public void ShowOfferButton(GameLevelData data)
        {
            if (_offerButton == null)
            {
                return;
            }

            _offerButton.SetVisual(data.PriceToUnlock);
            ShowOfferButton(true);
        }

        /// <summary>
        /// Sets the auto-disabling mode before showing, so MenuItemOfferButton's next LateUpdate
        /// already uses it.
        /// </summary>
        public void ShowOfferButton(GameLevelData data, bool isActiveAutoDisabling)
        {
            if (_offerButton == null)
            {
                return;
            }

            _offerButton.SetAutoDisabling(isActiveAutoDisabling);
            ShowOfferButton(data);
        }

        /// <summary>
        /// Hides the button and stores the auto-disabling mode, which then applies the next time
        /// the button is shown.
        /// </summary>
        public void HideOfferButton(bool isActiveAutoDisabling)
        {
            if (_offerButton == null)
            {
                return;
            }

            _offerButton.SetAutoDisabling(isActiveAutoDisabling);
            ShowOfferButton(false);
        }

        public void ShowOfferButton(bool isActive)
        {
            if (_offerButton == null)
            {
                return;
            }

            _offerButton.gameObject.SetActive(isActive);
        }

        public void ShowLockedAnimation()
        {
            if (_objToIndicate == null)
            {
                return;
            }

            // Stops any running tweens on the object and resets scale and rotation, so repeated
            // taps start the shake from rest.
            LeanTween.cancel(_objToIndicate, true);

            _objToIndicate.transform.localScale = Vector3.one;
            _objToIndicate.transform.localRotation = Quaternion.identity;
            // Swings between +15 and −15 degrees in 0.1 s legs, ping-ponging 3 times, then snaps
            // the rotation back. At the same time the scale pulses to 1.2x and back twice over 0.3
            // s legs.
            LeanTween.rotateZ(_objToIndicate, -15, .1f).setFrom(15).setLoopPingPong(3).setOnComplete(() =>
                {
                    _objToIndicate.transform.localRotation = Quaternion.identity;
                });
            LeanTween.scale(_objToIndicate, Vector3.one * 1.2f, .3f).setLoopPingPong(2);
        }

        /// <summary>
        /// Raises the event only when there is a subscriber. The other two button callbacks below
        /// work the same way.
        /// </summary>
        public void OnBtnClick()
        {
            if (OnBtnClickEvent != null)
            {
                OnBtnClickEvent();
            }
        }

        public void OnBtnRestartClick()
        {
            if (OnBtnRestartClickEvent != null)
            {
                OnBtnRestartClickEvent();
            }
        }

        public void OnBtnBuy()
        {
            if (OnBtnBuyEvent != null)
            {
                OnBtnBuyEvent();
            }
        }
    }
}
