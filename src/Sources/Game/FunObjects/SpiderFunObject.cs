/*
 * Moves a spider through the states in State. On show it resets, picks a local x from 6 to 60,
 * drops to y 7.4 and becomes tappable. The first tap turns it upright and drops it to screen
 * centre. The second tap starts the tap hide, where the spider falls with a random drift and the
 * web pulls up. A timeout in either idle state flips the spider, lifts it to y 10 and calls Show
 * again. The collider is off during moves, so taps only count in idle states.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game
{
	public class SpiderFunObject : AbstractFunObject
	{
		[SerializeField] 
		private GameObject _spider;
		[SerializeField] 
		private GameObject _web;
		[SerializeField]
		private Animator _spiderLegAnimator;
		
		/// <summary>
		/// Guards every entry point. StartHide acts only in moveHidingByTap, and StartTimeOutHide
		/// only in the two idle-on-screen states.
		/// </summary>
		private State _spiderState;

		private Vector3 _startSpiderPos;
		private Vector3 _startSpiderRot;
		private Vector3 _startWebPos;
		private Vector3 _startObjPos;
		
		[SerializeField]
		private List<Transform> _legs = new List<Transform>();

		private void Start()
		{
			_startSpiderPos = _spider.transform.localPosition;
			_startWebPos = _web.transform.localPosition;
			_startObjPos = this.transform.position;
			_startSpiderRot = _spider.transform.rotation.eulerAngles;
		}

		private void GetTogether()
		{
			_spider.transform.localPosition = _startSpiderPos;
			_web.transform.localPosition = _startWebPos;
			this.transform.position = _startObjPos;
			// Keeps the recorded x and y angles but sets z to 180, so the spider starts each show
			// upside down.
			_spider.transform.rotation = Quaternion.Euler(_startSpiderRot.x,_startSpiderRot.y, 180);
		}

		protected override void StartShow()
		{
			_spiderState = State.moveToTop;
			StartCoroutine(ShowSpider());
		}

		private IEnumerator ShowSpider()
		{
			GetTogether();
			float xPos = Random.Range(6f, 60f);
			this.transform.localPosition = new Vector3(xPos, this.transform.localPosition.y,
				this.transform.localPosition.z);
			
			LeanTween.moveY(this.gameObject, 7.4f, .5f);
			yield return new WaitForSeconds(0.5f);
			_spiderState = State.idleOnScreenTop;
			this.GetComponent<Collider>().enabled = true;
		}
		
		protected override void StartHide()
		{
			if(_spiderState == State.moveHidingByTap)
				StartCoroutine(StartTapHide());
		}

		private IEnumerator StartTapHide()
		{
			_spiderLegAnimator.SetTrigger("StartAnim");
			// The target x drifts up to 5 units from the current one. From local x 2 the target
			// lies in -3..7, and it falls to y -10 over 0.8 s.
			LeanTween.moveLocal(_spider, new Vector3(_spider.transform.localPosition.x + Random.Range(-5f, 5f), -10f, _spider.transform.localPosition.z), .8f).setEase(LeanTweenType.easeInQuart);
			LeanTween.moveLocalY(_web, 15f, 0.5f).setEase(LeanTweenType.easeInQuart);
			
			yield return new WaitForSeconds(0.8f);
			_spiderState = State.idleHided;
			IsShown = false;
		}
		
		protected override void StartTimeOutHide()
		{
			if(_spiderState == State.idleOnScreenTop || _spiderState == State.idleInScreenCenter)
			{
				_spiderState = State.moveHidingByTimeout;
				StartCoroutine(ForcedHide());
			}
		}

		private IEnumerator ForcedHide()
		{
			this.GetComponent<Collider>().enabled = false;
			LeanTween.rotateZ(_spider, 180, .3f);
			LeanTween.moveY(this.gameObject, 10f, .8f).setEase(LeanTweenType.easeOutBack).setDelay(.3f);
			
			// 1.1 s covers the 0.3 s delay plus the 0.8 s move.
			yield return new WaitForSeconds(1.1f);
			_spiderState = State.idleHided;
			IsShown = false;
			Show();
		}

		protected override void Click()
		{
			if (_spiderState == State.idleOnScreenTop)
			{
				AchievementDictionary.AchiveAction(AchievementId.GameInteractiveSpider);

				this.GetComponent<Collider>().enabled = false;
				_spiderState = State.moveToCenter;
				StartCoroutine(GoToScreenCenter());
			}
			
			// Checked after the first branch, which has already changed the state to moveToCenter,
			// so one tap never runs both branches.
			if (_spiderState == State.idleInScreenCenter)
			{
				this.GetComponent<Collider>().enabled = false;
				_spiderState = State.moveHidingByTap;
				Hide();
			}
		}
		
		private IEnumerator GoToScreenCenter()
		{
			LeanTween.rotateZ(_spider, 0f, .8f).setEase(LeanTweenType.easeOutBack);
			LeanTween.moveY(this.gameObject, 0f, 2.5f).setEase(LeanTweenType.easeOutElastic);
			yield return new WaitForSeconds(1.5f);

			// Set after 1.5 s, while the 2.5 s elastic move is still settling.
			_spiderState = State.idleInScreenCenter;
			this.GetComponent<Collider>().enabled = true;
		}
		
		private enum State
		{
			idleHided,
			idleOnScreenTop,
			idleInScreenCenter,
			moveToTop,
			moveToCenter,
			moveHidingByTap,
			moveHidingByTimeout
		}
	}
}
