/*
 * Runs one static close action when its configured ad type closes, when that ad cannot be shown,
 * or when unlockAll is bought. The action is set with SetOnCloseADCallback and is shared by every
 * instance. Handlers are attached only while the popup is enabled.
 */
using System;

using UnityEngine;
using Store;
using Advertisment;

namespace Com.Popups.WatchAD
{
    /// <summary>
    /// Watch ad popup.
    /// </summary>
    public class WatchADpopup : PopupScreenWindow
    {
        [SerializeField]
        private Advertisment.AdType _adType;

		/// <summary>
		/// Being static, each call to SetOnCloseADCallback replaces the action for all instances;
		/// it is never cleared here.
		/// </summary>
		private static Action _onCloseAdAction;
		
		/// <summary>
		/// Sets the OnClose AD callback.
		/// </summary>
		/// <param name="callback">Callback on close ad</param>
		public static void SetOnCloseADCallback(Action callback)
		{
			_onCloseAdAction = callback;
		}
		
		#region PopupScreenWindow functions
		
		private void Awake()
		{
		}
		
		private void OnEnable()
		{
			AdvertismentController.Instance.OnClosed += OnAdClosedHandler;
			InAppController.OnPurchaseSuccesses += OnPurchaseSuccessHandler;
		}
		
		private void OnDisable()
		{
			AdvertismentController.Instance.OnClosed -= OnAdClosedHandler;
			InAppController.OnPurchaseSuccesses -= OnPurchaseSuccessHandler;
		}
		
		#endregion
		
		private void OnAdClosedHandler(AdType adType)
		{
			// Closes of other ad types are ignored.
			if (adType != _adType)
			{
				return;
			}
			
			if (_onCloseAdAction != null)
			{
				_onCloseAdAction();
			}
		}
		
		private void OnPurchaseSuccessHandler(InAppProduct product)
		{
			if (product == InAppProduct.unlockAll && _onCloseAdAction != null)
			{
				_onCloseAdAction();
			}
		}

        private void ShowAd()
        {
            // If the ad is unavailable or Show returns false, the close action runs at once, as if
            // the ad had finished.
            if (!AdvertismentController.Instance.IsAvailable(_adType))
            {
                if (_onCloseAdAction != null)
                {
                    _onCloseAdAction();
                }
                return;
            }
		
            if (!AdvertismentController.Instance.Show(_adType) && _onCloseAdAction != null)
            {
                _onCloseAdAction();
            }
        }
        
        private void BuyFullVersion()
        {
            // Success arrives through OnPurchaseSuccesses, whose handler runs the close action for
            // unlockAll.
            InAppController.PurchaseProduct(InAppProduct.unlockAll);
        }
    }
}
