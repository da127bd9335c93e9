/*
 * Makes a garland blink by setting lamps alternately on and off, then flipping every lamp's state
 * every 1.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.MainMenu
{
	public class MainMenuGarlandController : MonoBehaviour 
	{
		[SerializeField] private List<MainMenuGarland> _lamps = new List<MainMenuGarland>();

		private void Start()
		{
			for (int i = 0; i < _lamps.Count; i++) 
			{
				// Even indices start true and odd ones false; with each later flip, neighbours
				// always show opposite states.
				_lamps[i].Init( i%2 == 0 );
			}

			StartCoroutine(LampAnimation());
		}

		private IEnumerator LampAnimation()
		{
			for (int i = 0; i < _lamps.Count; i++) 
			{
				_lamps[i].GlowState(!_lamps[i].State);
			}

			yield return new WaitForSeconds(1.5f);

			// Each cycle starts a new coroutine rather than looping in place.
			StartCoroutine(LampAnimation());
		}
	}
}
