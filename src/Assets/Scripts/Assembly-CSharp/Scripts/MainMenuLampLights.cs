/*
 * TurningLight fades the sprites in after a random 1 to 5 seconds, fades them out after another 3
 * to 5 seconds, and repeats indefinitely by starting a fresh coroutine. It only starts when
 * another component calls StartCoroutine on it.
 */
using System.Collections;
using System.Collections.Generic;
using Com.ExtensionMethods;
using UnityEngine;

namespace Com.MainMenu
{
	public class MainMenuLampLights : MonoBehaviour 
	{
		[SerializeField] private List<tk2dSprite> _sprites = new List<tk2dSprite>();

		public IEnumerator TurningLight()
		{
			yield return new WaitForSeconds(Random.Range(1, 5f));

			_sprites.ForEach(a => a.ShowFromAlpha(2));

			yield return new WaitForSeconds(Random.Range(3, 5f));

			_sprites.ForEach(a => a.HideToAlpha(2));

			StartCoroutine(TurningLight());
		}
	}
}
