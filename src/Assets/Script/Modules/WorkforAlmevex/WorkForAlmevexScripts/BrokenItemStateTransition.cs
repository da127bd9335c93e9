/*
 * Applies one visual change by fading or snapping sprites in and out and switching objects on or
 * off.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Com.GameWFF
{
	[Serializable]
	public class BrokenItemStateTransition
	{
		public List<tk2dSprite> _toShow = new List<tk2dSprite> ();
		public List<tk2dSprite> _toHide = new List<tk2dSprite> ();
		public List<GameObject> _toActive = new List<GameObject> ();
		public List<GameObject> _toUnactive = new List<GameObject> ();

		public void Transition(float time)
		{
			// A time of zero or less sets alpha straight to 1 or 0, giving an immediate state with
			// no tween.
			if (time > 0f) {
				_toShow.ForEach (a => a.ShowFromAlpha (time));
				_toHide.ForEach (a => a.HideToAlpha (time));
			} else {
				_toShow.ForEach (a => a.SetAlpha (1f));
				_toHide.ForEach (a => a.SetAlpha (0f));
			}

			// Activation changes are immediate whatever the time.
			_toActive.ForEach (a => a.SetActive (true));
			_toUnactive.ForEach (a => a.SetActive (false));
		}
	}
}
