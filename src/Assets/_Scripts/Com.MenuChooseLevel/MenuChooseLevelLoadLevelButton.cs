/*
 * Records this button's scroll position before loading, so the level-choice strip reopens there
 * afterwards.
 */
using Com.Comics;
using Map;
using UnityEngine;

namespace Com.MenuChooseLevel
{
	public class MenuChooseLevelLoadLevelButton : ComicsLoadButton
	{
		[SerializeField] private int _pos; 

		protected override void StartLoadLevel()
		{
			// This must happen before base.StartLoadLevel, so the value is set before the scene
			// changes.
			MenuChooseLevelScroll.CachedPos = _pos;

			base.StartLoadLevel();
		}
	}
}
