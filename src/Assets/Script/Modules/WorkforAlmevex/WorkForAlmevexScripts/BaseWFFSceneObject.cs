/*
 * Base for clickable scene objects: Click forwards to an overridable OnClick hook.
 */
using UnityEngine;

namespace Com.GameWFF
{
	public class BaseWFFSceneObject : MonoBehaviour
	{
		public int Priority;

		public void Click()
		{
			OnClick ();
		}

		protected virtual void OnClick()
		{
		}
	}
}
