/*
 * Push-permission popup that logs open and close events to statistics. When its object is
 * disabled, it runs the callback registered by SetDestroyAction once and then clears it.
 */
using UnityEngine;
using System;
using Com.Services.Statistics;

public class PopupPushRequest : PopupScreenWindow 
{
	private static Action onDestroy;

	public static void SetDestroyAction(Action newOnDestroyAction)
	{
		onDestroy = newOnDestroyAction;
	}

	#region Life cycle
	protected override void OnHide(Action callback)
	{
		StatisticController.Instance.LogEvent("Push", "close_window");
		
		base.OnHide(callback);
	}
	
	protected override void OnShow()
	{
		StatisticController.Instance.LogEvent("Push", "open_window");

		base.OnShow();
	}
	
	protected override void OnDisable()
	{
		base.OnDisable();
		
		if(onDestroy != null)
		{
			onDestroy();
			// Cleared so a later disable won't run it again.
			onDestroy = null;
		}
	}
	#endregion
}
