/*
 * Pairs an instant transition applied at startup with one played as a 0.5 s fade on repair.
 */
using System;
using UnityEngine;

namespace Com.GameWFF
{
	[Serializable]
	public class BrokenItemState
	{
		public BrokenItemStateTransition _startCondition;
		public BrokenItemStateTransition _onRepairCondition;

		public void Init()
		{
			_startCondition.Transition (0f);
		}

		public void Repair()
		{
			_onRepairCondition.Transition (0.5f);
		}
	}
}
