/*
 * A scene object that runs the callback given to Init when clicked. Before Init, a click does
 * nothing.
 */
using System;
using UnityEngine;

namespace Com.GameWFF
{
	public class DrytsTytsSceneObject : BaseWFFSceneObject
	{
		private Action _onClick;
		
		public void Init(Action onClick)
		{
			_onClick = onClick;
		}

		protected override void OnClick ()
		{
			if (_onClick != null)
				_onClick ();
		}
	}
}
