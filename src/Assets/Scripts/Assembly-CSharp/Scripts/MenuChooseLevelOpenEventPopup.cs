/*
 * Opens its popup automatically the first time this button starts in an app run and keeps pulsing
 * the button.
 */
using System.Collections;
using UnityEngine;

namespace Com
{
	public class MenuChooseLevelOpenEventPopup : PopupOpenButton 
	{
		/// <summary>
		/// Static, so the automatic open happens once per app run, not once per scene load.
		/// </summary>
		private static bool _isShowed = false;

		private void Start ()
		{
			if (!_isShowed)
			{
				_isShowed = true;
				ButtonAction();
			}

			StartCoroutine(Anim());
		}

		private IEnumerator Anim()
		{
			while (true)
			{
				// Each pulse grows the button and shrinks it back over about 0.6 seconds, then
				// waits 1.6 seconds before the next one.
				LeanTween.scale(gameObject, new Vector3(1.2f, 1.2f, 1f), 0.3f).setLoopPingPong(1);
				yield return new WaitForSeconds(1.6f);
			}
		}
	}
}
