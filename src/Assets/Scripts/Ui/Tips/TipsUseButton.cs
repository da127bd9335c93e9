/*
 * On press, tells TipsManager to use one tip.
 */
using UnityEngine;
using Com;
using Com.Popups;

namespace Com.Popups.Tips
{
	public class TipsUseButton : AbstractButton
	{
		protected override void ButtonAction ()
		{
			TipsManager.UseTip();
		}
	}
}
