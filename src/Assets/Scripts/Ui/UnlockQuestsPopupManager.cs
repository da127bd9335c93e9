/*
 * Hides itself when unlockAll is bought; its button hides the popup and then runs the static
 * BuyCallback.
 */
using System;
using UnityEngine;
using Store;

namespace Com {
	public class UnlockQuestsPopupManager : PopupScreenWindow {
		public static Action BuyCallback;

		private void OnEnable() {
			InAppController.OnPurchaseSuccesses += PurchaseSuccesses;
		}

		private void OnDisable() {
			InAppController.OnPurchaseSuccesses -= PurchaseSuccesses;
		}

		private void PurchaseSuccesses(InAppProduct productType) {
			if (productType == InAppProduct.unlockAll) {
				PopupManager.Instance.HidePopup();
			}
		}

		public void UnlockByScreewBtnClick() {
			// With no BuyCallback set, the click does nothing, not even hiding the popup.
			if (BuyCallback != null) {
				PopupManager.Instance.HidePopup();
				BuyCallback();
			}
		}
	}
}
