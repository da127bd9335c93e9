/*
 * Unlock button of a locked level preview. It shows the store price of its in-app product and
 * refreshes the label whenever the product list arrives while it is enabled. A tap starts the
 * purchase only while the level is still Locked; in any other state the button switches itself
 * off.
 */
using UnityEngine;
using Store;
using Com.Game.Serialization;

namespace Com.MenuChooseLevel
{
	public class LevelPreviewUnlockLevelButton : LevelPreviewBaseButton
	{
		[SerializeField] tk2dTextMesh _priceLabel;
		[SerializeField] InAppProduct _productType;
		
		#region Life cycle
		protected override void OnEnable()
		{
			base.OnEnable();
			
			InAppController.OnProductListReceived += PriceLabelRefresh;
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			
			InAppController.OnProductListReceived -= PriceLabelRefresh;
		}

		void PriceLabelRefresh()
		{
			var productData = InAppController.InAppDic.GetObject(_productType);
			_priceLabel.text = productData.FormattedPrice;
		}
		#endregion

		protected override void RefreshState(GameLevelState levelState)
		{
			switch(levelState)
			{
			case GameLevelState.Locked:
				PriceLabelRefresh();
				SetState(true);
				break;
			default:
				GetComponent<Collider>().enabled = false;
				SetState(false);
				// Deactivating also triggers OnDisable, which unsubscribes from the product list
				// event.
				gameObject.SetActive(false);
				break;
			}
		}
		
		protected override void StartLevel()
		{
			if(_levelPreview.LevelData.LevelState != GameLevelState.Locked)
				return;

			InAppController.PurchaseProduct(_productType);
		}
	}
}
