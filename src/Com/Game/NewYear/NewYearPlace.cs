/*
 * A placement spot whose sprites get SetAlpha(0.2f, 1) when its state is exited and SetAlpha(1, 0)
 * when a completed state is loaded. ExitState yields once before finishing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.NewYear
{
    public class NewYearPlace : UsePanelPartQuestObject
    {
		#region Private Models

		[SerializeField]
		private List<tk2dSprite> _sprites = new List<tk2dSprite>();

		#endregion

		#region Overrides of UsePanelPartQuestObject

		protected override IEnumerator ExitState()
		{
			_sprites.ForEach(a => a.SetAlpha(0.2f, 1, null));
			yield return new WaitForSeconds(0);
		}

		protected override void LoadComplete()
		{
			_sprites.ForEach(a => a.SetAlpha(1, 0, null));
		}

		#endregion
	}
}
