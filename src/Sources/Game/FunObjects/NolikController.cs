/*
 * Makes a clickable character appear at a random waypoint and vanish again, with a smoke effect
 * each time. The base class calls StartShow, StartHide, StartTimeOutHide and Click. A click leads
 * to a timed catch sequence that reveals and fades a screw. A timeout hides the character at once
 * and shows it again a second later. The _clicked flag keeps the timeout path from cutting into a
 * catch in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game
{
	public class NolikController : AbstractFunObject
	{
		[SerializeField]
		private GameObject _nolik;
		[SerializeField] 
		private tk2dSprite _screw;
		[SerializeField]
		private GameObject _smoke;
		[SerializeField]
		private Animator _nolikAnimator;
		[SerializeField]
		private Animator _screwAnimator;

		/// <summary>
		/// Set on click and cleared at show time and at the end of the catch sequence.
		/// </summary>
		private bool _clicked;

		[SerializeField]
		private List<Transform> _wps = new List<Transform>();

		protected override void StartShow()
		{
			_clicked = false;
			
			this.GetComponent<Collider>().enabled = true;
			this.transform.position = _wps.GetRandomItem().position;
			GameObject effectEnter = Instantiate(_smoke, this.transform.position, Quaternion.identity);
			effectEnter.transform.parent = this.transform;
			StartCoroutine(ShowNolik());
			
			// Smoke objects are parented to this object and destroyed after 0.7 s so they don't
			// pile up.
			Destroy(effectEnter, 0.7f);
		}

		private IEnumerator ShowNolik()
		{
			// The character becomes visible 0.3 s after the entry smoke spawns.
			yield return new WaitForSeconds(0.3f);
			_nolik.SetActive(true);
		}

		protected override void StartHide()
		{
			this.GetComponent<Collider>().enabled = false;
			StartCoroutine(HideNolik());
		}

		private IEnumerator HideNolik()
		{
			_nolikAnimator.SetTrigger("StartAnimCatched");
			// The catch runs for about 2 s: 0.67 s of animation, 0.1 s, 1 s for the screw, then a
			// 0.2 s fade.
			yield return new WaitForSeconds(0.67f);
			_nolik.SetActive(false);
			GameObject effectExit = Instantiate(_smoke, this.transform.position, Quaternion.identity);
			effectExit.transform.parent = this.transform;
			Destroy(effectExit, 0.7f);
			yield return new WaitForSeconds(0.1f);
			_screw.SetAlpha(100f, 0f);
			_screwAnimator.SetTrigger("StartAnim");
			yield return new WaitForSeconds(1);
			_screw.HideToAlpha(.2f);
			yield return new WaitForSeconds(0.2f);
			_clicked = false;
			// IsShown is cleared only after the whole sequence has finished.
			IsShown = false;
		}
		
		protected override void StartTimeOutHide()
		{
			// Skipped after a click, because HideNolik already handles the hide.
			if (!_clicked)
			{
				this.GetComponent<Collider>().enabled = false;
				GameObject effectExit = Instantiate(_smoke, this.transform.position, Quaternion.identity);
				effectExit.transform.parent = this.transform;
				_nolik.SetActive(false);
				Destroy(effectExit, 0.7f);
				IsShown = false;
				// Unity's Invoke finds the method by its name string, so renaming Show would
				// silently break the respawn.
				Invoke("Show", 1f);
			}
		}
		
		protected override void Click()
		{
			// The flag is set before Hide so that a timeout during the catch animation is ignored.
			_clicked = true;
			this.GetComponent<Collider>().enabled = false;
			Hide();
		}
	}
}
