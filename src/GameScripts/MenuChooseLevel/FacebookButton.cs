/*
 * While enabled, EnableButton also runs on each level-menu scroll event; disabling unsubscribes
 * it.
 */
using UnityEngine;

namespace Com.MenuChooseLevel
{
	public class FacebookButton : OpenURLButton
	{
		protected override void OnEnable()
		{
			base.OnEnable();		
			MenuChooseLevelScroll.OnScroll += EnableButton;
		}

		protected override void OnDisable()
		{
			base.OnDisable();		
			MenuChooseLevelScroll.OnScroll -= EnableButton;
		}
	}
}
