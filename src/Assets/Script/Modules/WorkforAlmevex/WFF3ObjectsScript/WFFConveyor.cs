/*
 * A broken conveyor that toggles a particle effect, fades a treasure sprite and cycles which
 * collider is active. All colliders are on while broken, and only the first is on after repair.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.GameWFF
{
	public class WFFConveyor : BrokenWFFItem
	{
		[SerializeField]
		private ParticleSystem _sandWater;
		[SerializeField]
		private List<BoxCollider> _colliders = new List<BoxCollider>();
		[SerializeField]
		private tk2dSprite _treasure;

		private int _colNumber;
		private bool _isParticlePlay;

		void ChangeCollider()
		{
			// Enables the collider after the one last disabled, wrapping to the start: with 3
			// colliders and _colNumber 2, index 0 is enabled.
			_colliders[_colNumber+1 > _colliders.Count - 1 ? 0 : _colNumber + 1].enabled = true;
		}

		void DisableCollider()
		{
			// Records the first enabled collider so ChangeCollider can enable its successor.
			// FindIndex returns -1 when none is enabled.
			_colNumber = _colliders.FindIndex(a => a.enabled == true);
			_colliders[_colNumber].enabled = false;
		}

		void ParticleControl()
		{
			// Each call flips between playing and stopped.
			if(!_isParticlePlay)
			{
				_isParticlePlay = true;
				_sandWater.Play();
			}
			else
			{
				_sandWater.Stop();
				_isParticlePlay = false;
			}
		}

		void ShowTreasure()
		{
			_treasure.ShowFromAlpha(0.2f);
		}

		void HideTreasure()
		{
			_treasure.HideToAlpha(0.2f);
		}

		protected override void LoadBrokenState ()
		{
			_colliders.ForEach((BoxCollider a) => a.enabled = true);
		}

		protected override void OnCompleteRepair ()
		{
			_colliders.ForEach((BoxCollider a) => a.enabled = false);
			_colliders[0].enabled = true;
		}
	}
}
