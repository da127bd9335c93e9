/*
 * Shows a bone that fades in at a random waypoint and waits for a tap. A tap makes the dog jump in
 * and carry it off the screen. Start records the dog's and the container's local start positions,
 * and GetTogether restores them, with the small bone scale, before each show. On a tap, DogJump
 * moves the dog along the up path while the bone grows, then moves the whole container along the
 * down path and fades the bone out. If the bone times out while no dog is on screen, ForcedHide
 * fades it and calls Show again, so it comes back at a new spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Game
{
	public class DogFunObject : AbstractFunObject
	{
		[SerializeField] private GameObject _funObject;
		[SerializeField] private GameObject _bone;
		[SerializeField] private GameObject _dog;
		[SerializeField] private tk2dSprite _boneSprite;
		[SerializeField] private tk2dSprite _dogNose;
		[SerializeField] private Animator _boneAnimator;
		[SerializeField] private Animator _dogAnimator;
	
		[SerializeField] private List<Transform> _boneWps = new List<Transform>();
		[SerializeField] private List<Transform> _jumpUpWps = new List<Transform>();
		[SerializeField] private List<Transform> _jumpDownWps = new List<Transform>();
		
		/// <summary>
		/// True from the tap until the jump ends, so StartTimeOutHide leaves the jump alone.
		/// </summary>
		private bool _dogOnScreen = false;
		private Vector3 _startPosDog;
		private Vector3 _startPosFunObj;
		private float showAlphaTime = 1f;
		private Vector3 _startBoneScale = new Vector3(0.5f, 0.5f, 0.5f);
		private Vector3 _fullBoneScale = new Vector3(1f, 1f, 1f);

		/// <summary>
		/// Builds a new array on each read from the waypoints' local positions, which suits the
		/// moveLocal tweens that read it.
		/// </summary>
		private Vector3[] _pathUp
		{
			get
			{
				List<Vector3> path = new List<Vector3>();
				_jumpUpWps.ForEach(a => { path.Add(a.localPosition); });
				return path.ToArray();
			}
		}

		private Vector3[] _pathDown
		{
			get
			{
				List<Vector3> path = new List<Vector3>();
				_jumpDownWps.ForEach(a => { path.Add(a.localPosition); });
				return path.ToArray();
			}
		}
		
		private Vector3[] _pathUpGlobal
		{
			get
			{
				List<Vector3> path = new List<Vector3>();
				_jumpUpWps.ForEach(a => { path.Add(a.position); });
				return path.ToArray();
			}
		}

		private Vector3[] _pathDownGlobal
		{
			get
			{
				List<Vector3> path = new List<Vector3>();
				_jumpDownWps.ForEach(a => { path.Add(a.position); });
				return path.ToArray();
			}
		}

		private void Start()
		{
			_startPosDog = _dog.transform.localPosition;
			_startPosFunObj = _funObject.transform.localPosition;
		}
		
		protected override void StartShow()
		{
			GetTogether();
			this.GetComponent<Collider>().enabled = true;
			// Puts the object at the world position of one of _boneWps, picked by GetRandomItem.
			this.transform.position = _boneWps.GetRandomItem().position;
			_boneSprite.ShowFromAlpha(showAlphaTime);
		}

		private void GetTogether()
		{
			_dog.transform.localPosition = _startPosDog;
			_funObject.transform.localPosition = _startPosFunObj;
			_bone.transform.localScale = _startBoneScale;
		}

		protected override void StartTimeOutHide()
		{
			if (!_dogOnScreen)
				StartCoroutine(ForcedHide());
		}

		private IEnumerator ForcedHide()
		{
			// The collider goes off first, so the fading bone can't be tapped.
			this.GetComponent<Collider>().enabled = false;
			_boneSprite.HideToAlpha(showAlphaTime);
			_dogOnScreen = false;
			IsShown = false;
			yield return new WaitForSeconds(showAlphaTime);
			// Runs only after the fade has taken showAlphaTime, so the bone reappears after it has
			// gone.
			Show();
		}

		protected override void Click()
		{
			AchievementDictionary.AchiveAction(AchievementId.GameInteractiveDog);
			
			_dogOnScreen = true;
			this.GetComponent<Collider>().enabled = false;
			Hide();
		}
		
		protected override void StartHide()
		{
			StartCoroutine(DogJump());
		}

		private IEnumerator DogJump()
		{
			_dogAnimator.SetTrigger("StartAnim");
			LeanTween.scale(_bone, _fullBoneScale, .5f);
			LeanTween.moveLocal(_dog, _pathUp, .7f).setEase(LeanTweenType.easeOutQuad);
			
			SoundItemManager.PlaySound("Com.FunObject.Dog");

			// Twice the 0.7 s up-jump, so the dog lands and waits before the down move starts.
			yield return new WaitForSeconds(1.4f);
			
			LeanTween.moveLocal(_funObject, _pathDown, .7f).setEase(LeanTweenType.easeInQuad);
			yield return new WaitForSeconds(0.7f);
			_boneSprite.HideToAlpha(.1f);
			// Puts the bone back at half scale, so the next show starts small again.
			_bone.transform.localScale = _startBoneScale;
			yield return new WaitForSeconds(0.1f);
			_dogOnScreen = false;
			IsShown = false;
		}

		private void OnDrawGizmos()
		{
		}
	}
}
