/*
 * Marks the linked level as complete on the third tap.
 */
using UnityEngine;

namespace Com.MenuChooseLevel
{
	public class UnlockWFFButton : AbstractButton 
	{
		[SerializeField] private MenuChooseLevelPreview _level;
		
		private int _countTap;
		
		protected override void ButtonAction()
		{
			_countTap++;
			
			// The check is for equality, so only the third tap sets IsComplete; later taps change
			// nothing.
			if (_countTap == 3)
			{
				_level.LevelData.IsComplete = true;
			}
		}
	}
}
