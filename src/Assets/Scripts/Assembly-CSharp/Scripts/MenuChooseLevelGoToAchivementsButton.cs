/*
 * Scrolls the level-choice strip back to position 0 when pressed.
 */
using UnityEngine;

namespace Com.MenuChooseLevel
{
	public class MenuChooseLevelGoToAchivementsButton : AbstractButton 
	{
		[SerializeField] private SoftClosingScroll _scrollController;

		protected override void ButtonAction()
		{
			_scrollController.MoveToPos(0);
		}
	}
}
