/*
 * Accept button of the push request popup: logs the tap, marks push as available, has
 * PushController create its pushes, then hides the popup.
 */
using UnityEngine;
using Com.Services.Statistics;

public class PopupPushRequestYesButton : AbstractButton 
{
	#region BaseButton

	protected override void ButtonAction()
	{
		StatisticController.Instance.LogEvent("Push", "tap_ok_button");

		PushController.Instance.IsAvailibale = true;
		PushController.Instance.Create();
		PushController.Instance.CreatePushes();

        PopupManager.Instance.HidePopup();
	}

	#endregion
}
