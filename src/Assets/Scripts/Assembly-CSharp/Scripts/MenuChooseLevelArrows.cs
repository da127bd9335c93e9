/*
 * Pulses three arrow sprites in a staggered wave, repeating it about every 3.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using Com.ExtensionMethods;
using UnityEngine;

namespace Com.MenuChooseLevel
{
	public class MenuChooseLevelArrows : MonoBehaviour 
	{
		[SerializeField] private List<tk2dSprite> _arrows = new List<tk2dSprite>();

		private void Start()
		{
			// The loop count is fixed at 3, so _arrows needs at least three entries. Delays are 0,
			// 0.2 and 0.4 seconds.
			for (int i = 0; i < 3; i++) 
			{
				StartCoroutine(ArrowsAnimation(i, _arrows[i]));
			}
		}

		private IEnumerator ArrowsAnimation(int delay, tk2dSprite arrow)
		{
			yield return new WaitForSeconds(delay * 0.2f);
			arrow.SetAlpha(0.5f, 0.4f);
			yield return new WaitForSeconds(0.5f);
			arrow.SetAlpha(0.5f, 1f);
			yield return new WaitForSeconds(3);
			// Later cycles pass a delay of 0, so the stagger from the first cycle keeps the arrows
			// offset.
			StartCoroutine(ArrowsAnimation(0, arrow));
		}
	}
}
