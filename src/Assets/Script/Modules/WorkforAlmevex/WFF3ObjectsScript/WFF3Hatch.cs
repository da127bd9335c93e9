/*
 * A broken hatch whose box colliders are all enabled while broken. After repair, only the first
 * one is re-enabled.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.GameWFF
{
	public class WFF3Hatch : BrokenWFFItem
	{
		[SerializeField]
		private List<BoxCollider> _colliders = new List<BoxCollider>();

		void EnableCollider(int colId)
		{
			// colId indexes _colliders directly and must lie in 0..Count-1.
			_colliders[colId].enabled = true;
		}

		void DisableCollider()
		{
			_colliders.ForEach((BoxCollider a) => a.enabled = false);
		}

		protected override void LoadBrokenState ()
		{
			_colliders.ForEach((BoxCollider a) => a.enabled = true);
		}

		protected override void OnCompleteRepair ()
		{
			_colliders[0].enabled = true;
		}
	}
}
