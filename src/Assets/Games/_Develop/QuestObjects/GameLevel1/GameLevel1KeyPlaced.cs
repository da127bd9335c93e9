/*
 * Once the key is placed through the use panel, ExitState waits a frame and then calls Action on
 * every quest object listed in _drawer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Com.Game.Level1
{
	public class GameLevel1KeyPlaced: UsePanelPartQuestObject
	{
		[SerializeField] private List<AbstractQuestObject> _drawer = new List<AbstractQuestObject>();
		
		protected override IEnumerator ExitState()
		{
			yield return new WaitForSeconds(0f);
			
			_drawer.ForEach(a=>a.Action());
		}
	}
}
