/*
 * Opens the serialized _url through InternetConnection, so an offline device gets the transition
 * dialog instead. While _isScrollActive is set the action is skipped; only EnableButton(true) sets
 * it, and ButtonPressed clears it.
 */
using Com.Services;
using UnityEngine;

namespace Com.MenuChooseLevel
{
	public class OpenURLButton : AbstractButton
	{
		[SerializeField] private string _url;

		private bool _isScrollActive;

		protected override void ButtonPressed()
		{
			_isScrollActive = false;
		}

		protected override void ButtonAction()
		{
			if (_isScrollActive)
			{
				return;
			}

			InternetConnection.CheckConnection(() => Application.OpenURL(_url), null, InternetConnection.InternetFailedMessageType.transition);
		}

		protected void EnableButton(bool state)
		{
			if (state)
			{
				_isScrollActive = state;
			}
		}
	}
}
