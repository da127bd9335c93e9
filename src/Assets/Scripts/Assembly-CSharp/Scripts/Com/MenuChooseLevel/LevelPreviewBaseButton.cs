/*
 * Base for level-preview buttons: it mirrors the linked MenuChooseLevelPreview's state through
 * virtual hooks and accepts a tap only when no scroll started after the press. On release it
 * stores the preview position in MenuChooseLevelScroll.CachedPos and calls StartLevel, or calls
 * ButtonUnactive after SetState turned the button off.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Scenes;
using UnityEngine;

namespace Com.MenuChooseLevel
{
	public class LevelPreviewBaseButton : LevelChangerButton 
	{
		[SerializeField] protected MenuChooseLevelPreview _levelPreview;

		private int _pos;
		private bool _isScrollActive;
		private bool _isActive = true;

		private List<Renderer> _renderers = new List<Renderer>();


		protected override void OnEnable()
		{
			base.OnEnable();
			
			MenuChooseLevelScroll.OnScroll += EnableButton;
			// Subscribing in OnEnable, which runs before the preview's Start calls LoadState, lets
			// the first state reach RefreshState.
			_levelPreview.OnPreviewChangeState += RefreshButtonState;
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			
			MenuChooseLevelScroll.OnScroll -= EnableButton;
			_levelPreview.OnPreviewChangeState -= RefreshButtonState;
		}

		protected override void Awake()
		{
			base.Awake();

			_pos = _levelPreview.LevelPosId;
			_renderers = GetComponentsInChildren<Renderer>().ToList();
		}

		protected override void ButtonPressed()
		{
			// Cleared on each press; an OnScroll(true) during the touch sets it again, so the
			// release is ignored.
			_isScrollActive = false;
		}

		protected override void ButtonAction()
		{
			if (_isScrollActive)
			{
				return;
			}

			if (_isActive)
			{
				MenuChooseLevelScroll.CachedPos = _pos;
					
				StartLevel();
			}
			else
			{
				ButtonUnactive();
			}
		}

		protected void SetState(bool state)
		{
			_isActive = state;
			
			// Hiding the renderers goes with the inactive flag, so an inactive button is invisible
			// and only reaches ButtonUnactive.
			_renderers.ForEach(a => a.enabled = state);
		}
		
		private void EnableButton(bool state)
		{
			// Only a scroll start is recorded; OnScroll(false) at scroll end leaves the flag set
			// until the next press clears it.
			if (state)
			{
				_isScrollActive = state;
			}
		}

		protected void StartPulsAnim(float scale)
		{
			LeanTween.scale(gameObject, new Vector3(scale, scale, 1), 2).setLoopType(LeanTweenType.pingPong);
		}

		private void RefreshButtonState(GameLevelState levelState, bool isLevelPresentation)
		{
			// During a presentation the button shows the Continue look, whatever the stored state
			// is, while the LevelPresentation coroutine runs.
			if (isLevelPresentation)
			{
				RefreshState(GameLevelState.Continue);
				StartCoroutine(LevelPresentation());
			}
			else
			{
				RefreshState(levelState);
			}
		}
			
		protected virtual void ButtonUnactive(){}
		protected virtual void StartLevel(){}
		protected virtual void RefreshState(GameLevelState levelState){}
		protected virtual IEnumerator LevelPresentation()
		{
			yield break;
		}
	}
}
