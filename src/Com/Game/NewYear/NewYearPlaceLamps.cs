/*
 * A placement spot for the garland's lamps. Exiting its state calls the garland's Show with 0.2,
 * taking each lamp's positive-time branch. Loading a completed state calls Show(0), taking the
 * other branch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game.NewYear
{
    public class NewYearPlaceLamps : UsePanelPartQuestObject
    {
		#region Serialize Fields

		[SerializeField]
		private NewYearGarland _garland;

		#endregion


		#region Overrides of UsePanelPartQuestObject

		protected override IEnumerator ExitState()
		{
			_garland.Show(0.2f);
			yield return new WaitForSeconds(0);
		}

		protected override void LoadComplete()
		{
			_garland.Show(0);
		}

		#endregion
	}
}
