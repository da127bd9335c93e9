/*
 * Shows a character sprite group as a congratulation: it fades in, holds for HideDelayTime, then
 * fades out. Start plays this once while an extra object is shown, and ShowDedus repeats the fade
 * cycle on demand through Invoke.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace Com.GameWFF
{
	public class DedusCongratulations : SceneManager<DedusCongratulations>
	{
		/// <summary>
		/// Seconds the sprites stay visible before fading out.
		/// </summary>
		private const float HideDelayTime = 2.15f;

		[SerializeField]
		private List<tk2dSprite> _dedusSprites = new List<tk2dSprite> ();

		[SerializeField]
		private GameObject _dedusObject;

		[SerializeField]
		private Transform _showWp;

		[SerializeField]
		private Transform _hideWp;

		[SerializeField]
		private GameObject _drytsTyts;

		private bool _isShowed;

		protected override void OnAwake ()
		{
			// Sprites start fully transparent, so the first fade-in begins from zero.
			_dedusObject.transform.position = _showWp.position;
			_dedusSprites.ForEach (a => a.SetAlpha (0f));
		}

		IEnumerator Start()
		{
			_drytsTyts.SetActive (true);

			_dedusSprites.ForEach (a => a.ShowFromAlpha (0.2f));
			yield return new WaitForSeconds (HideDelayTime);
			_dedusSprites.ForEach (a => a.HideToAlpha (0.2f));
			yield return new WaitForSeconds (0.2f);
			_drytsTyts.SetActive (false);
		}

		public void ShowDedus()
		{
			_dedusSprites.ForEach (a => a.ShowFromAlpha (0.2f));
			// Invoke looks HideDedus up by name, so renaming that method stops the hide without a
			// compile error.
			Invoke ("HideDedus", HideDelayTime);
		}

		void HideDedus()
		{
			_dedusSprites.ForEach (a => a.HideToAlpha (0.2f));
				
		}
	}
}
