/*
 * Overrides the base controller's wide-iPhone layout step to reposition and enlarge the two menu
 * titles and scale every anchor to 1.2 on x and y.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.MainMenu
{
	public class MainMenuPlatformController : AbstractPlatformController 
	{
		[SerializeField] private Transform _questTitle;
		[SerializeField] private Transform _fixikiTitle;
		[SerializeField] private List<Transform> _anchors = new List<Transform>();

		protected override void SetIPhoneWide()
		{
			// Only x and y are replaced. z is copied from the current position, so depth ordering
			// stays as it was set in the scene.
			_questTitle.localPosition = new Vector3(1.1f, 1.3f, _questTitle.localPosition.z);
			_questTitle.localScale = new Vector3(1.3f, 1.3f, 1f);
			_fixikiTitle.localPosition = new Vector3(-0.09f, -2.52f, _fixikiTitle.localPosition.z);
			_fixikiTitle.localScale = new Vector3(1.1f, 1.1f, 1f);
			_anchors.ForEach(a => a.localScale = new Vector3(1.2f, 1.2f, 1f));
		}
	}
}
