/*
 * Hides every object in allBought once everything is unlocked, checking on enable and after each
 * purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using Store;

public class StorePopupManager : PopupScreenWindow
{
	[SerializeField]
	private List<GameObject> allBought;

	#region PopupScreenWindow implementation

	protected override void OnEnable ()
	{
		base.OnEnable ();
		InAppController.OnPurchaseSuccesses += OnPurchaseSuccess;
		// Called directly so the objects match the unlock state on opening; the product argument
		// is ignored.
		OnPurchaseSuccess(InAppProduct.unlockAll);
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		InAppController.OnPurchaseSuccesses -= OnPurchaseSuccess;
	}

	#endregion

	private void OnPurchaseSuccess(InAppProduct product) {
		allBought.ForEach(obj => {
			// Each object ends up active exactly when not all is unlocked.
			if(obj.activeSelf == InAppController.Instance.IsUnlockedAll) {
				obj.SetActive(! InAppController.Instance.IsUnlockedAll);
			}
		});
	}
}
