/*
 * On press, asks TipsManager to buy one tip.
 */
using UnityEngine;
using Com;
using Com.Popups;

namespace Com.Popups.Tips
{
	public class TipsBuyButton : AbstractButton
	{
		protected override void ButtonAction ()
		{
			TipsManager.OnBuyTips(1);
		}
	}
}
