/*
 * Offers unlocking by ad. Every two seconds it enables its buttons and swaps the sprite, depending
 * on whether a rewarded or interstitial ad is available. A click tries a rewarded ad first and
 * falls back to an interstitial. A matching reward or the interstitial closing invokes the static
 * RewardCallback. Buying unlockAll hides the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Advertisment;
using Store;

namespace Com
{
	public class UnlockByAdsPopupManager : PopupScreenWindow {
		/// <summary>
		/// Set by the caller before the popup is used; it is not cleared here.
		/// </summary>
		public static Action RewardCallback;

		[SerializeField]
		private List<Collider> _adsButtonCollider;
		[SerializeField]
		private tk2dBaseSprite _adsButtonSprite;

		private void OnEnable() {
			InAppController.OnPurchaseSuccesses += PurchaseSuccesses;
			AdvertismentController.Instance.OnRewardRecieved += RewardRecieved;
		}

		private void OnDisable() {
			InAppController.OnPurchaseSuccesses -= PurchaseSuccesses;
			AdvertismentController.Instance.OnRewardRecieved -= RewardRecieved;
		}

		private void Start() {
			InvokeRepeating("CheckAds", 0.1f, 2);
		}

		private void CheckAds() {
			bool isAdsAvailable = AdvertismentController.Instance.IsAvailable(AdType.Rewarded)
				|| AdvertismentController.Instance.IsAvailable(AdType.Interstitial);

			_adsButtonCollider.ForEach(obj => obj.enabled = isAdsAvailable);
			_adsButtonSprite.SetSprite(isAdsAvailable ? 13 : 15);
		}

		private void PurchaseSuccesses(InAppProduct productType) {
			if (productType == InAppProduct.unlockAll) {
				PopupManager.Instance.HidePopup();
			}
		}

		private void RewardRecieved(int amount, string name) {
			// Only rewards tagged "unlock_wff", the tag used when showing the ad, trigger the
			// callback.
			if ("unlock_wff" == name && RewardCallback != null) {
				RewardCallback();
			}
		}

		public void UnlockByAdsBtnClick() {
			if (!AdvertismentController.Instance.Show(AdType.Rewarded, "unlock_wff")) {
				if (AdvertismentController.Instance.Show(AdType.Interstitial)) {
					// The close handler is attached only if the interstitial started, and it
					// detaches on the first close of any ad type.
					AdvertismentController.Instance.OnClosed += InterstitialClosed;
				}
			}
		}

		private void InterstitialClosed(AdType adType) {
			AdvertismentController.Instance.OnClosed -= InterstitialClosed;
			if (RewardCallback != null) {
				RewardCallback();
			}
		}
	}
}
