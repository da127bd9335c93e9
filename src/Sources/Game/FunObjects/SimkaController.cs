/*
 * Drops a hanging object in from the top at a random x and runs its own countdown in Update. While
 * it waits, the rope animation repeats. A tap stops the countdown and the rope loop, raises the
 * rope and plays the fly-away animation. On timeout it slides back up unless it was already
 * tapped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game
{
	public class SimkaController : AbstractFunObject
	{
		[SerializeField] 
		private GameObject _ropePart;
		[SerializeField] 
		private GameObject _simka;
		[SerializeField] 
		private Animator _ropeAnimator;
		[SerializeField] 
		private Animator _simkaAnimator;

		[SerializeField] 
		private tk2dCamera _tkCamera;
		
		private bool _clicked;

		private float _timer = 0f;
		private float _timerValue = 10f;
		private bool _isTimer = false;
		/// <summary>
		/// Kept so StartShow can put the rope, which SimkaFly moved up, back in place.
		/// </summary>
		private Vector3 _startRopepartPos;

		private void Start()
		{
			_startRopepartPos = _ropePart.transform.localPosition;
			_timer = _timerValue;
		}

		/// <summary>
		/// Counts down only while _isTimer is set. When it reaches zero, it calls TimeOutHide once
		/// and clears the flag so the call isn't repeated.
		/// </summary>
		private void Update()
		{
			if(_timer > 0f && _isTimer)
			{
				_timer -= Time.deltaTime;
			}
			else if (_isTimer)
			{
				TimeOutHide();
				_isTimer = false;
			}
		}

		protected override void StartShow()
		{
			_ropePart.transform.localPosition = _startRopepartPos;
			_clicked = false;
			
			this.GetComponent<Collider>().enabled = true;
			// The x is kept 2 units inside the camera extents: with xMin -10 and xMax 10 it lands
			// in -8..8. It then drops from y 12 to 9.5.
			this.transform.position = new Vector3(Random.Range(_tkCamera.ScreenExtents.xMin+2f, _tkCamera.ScreenExtents.xMax-2f), 12f, this.transform.position.z);

			LeanTween.moveY(this.gameObject, 9.5f, .5f);
			
			_timer = _timerValue;
			_isTimer = true;
			
			StartCoroutine("RopeAnimate");
		}

		/// <summary>
		/// Restarts itself by string name, so StopCoroutine("RopeAnimate") can end the loop. Each
		/// cycle is 1 s plus 5 s, and the loop stops once the object is tapped or no longer shown.
		/// </summary>
		private IEnumerator RopeAnimate()
		{
			if (!_clicked && IsShown)
			{
				yield return new WaitForSeconds(1f);
				_ropeAnimator.SetTrigger("StartAnim");
				yield return new WaitForSeconds(5f);
				StartCoroutine("RopeAnimate");
			}
			else
			{
				yield break;
			}
			
		}

		protected override void StartHide()
		{
			StartCoroutine(SimkaFly());
		}

		private IEnumerator SimkaFly()
		{
			LeanTween.moveY(_ropePart, 12f, .5f).setEase(LeanTweenType.easeInBack);
			yield return new WaitForSeconds(0.5f);
			
			_simkaAnimator.SetTrigger("StartAnim");
			yield return new WaitForSeconds(4f);
			IsShown = false;
		}
		
		protected override void StartTimeOutHide()
		{
			this.GetComponent<Collider>().enabled = false;
			StopCoroutine("RopeAnimate");
			StartCoroutine(ForcedHide());
		}
		
		private IEnumerator ForcedHide()
		{
			// A tapped object is already flying away in SimkaFly, so it is not slid back.
			if (!_clicked)
			{
				LeanTween.moveY(this.gameObject, 12f, .5f).setEase(LeanTweenType.easeInBack);
				yield return new WaitForSeconds(0.5f);
				IsShown = false;
			}
		}

		protected override void Click()
		{
			AchievementDictionary.AchiveAction(AchievementId.GameInteractiveSimka);
			
			_clicked = true;
			_isTimer = false;
			this.GetComponent<Collider>().enabled = false;
			StopCoroutine("RopeAnimate");
			Hide();
		}
	}
}
