/*
 * Specializes SoftClosingScroll for level choice. The static CachedPos keeps the last chosen
 * position across scene loads, and UnitStartPos reopens the strip there. OnScroll tells buttons
 * when a drag begins or ends. Reward presentations and open popups turn scrolling off.
 */
using System;
using Com.GameWFF;
using UnityEngine;

namespace Com.MenuChooseLevel
{
	public class MenuChooseLevelScroll : SoftClosingScroll
	{
		/// <summary>
		/// Written by buttons before a level loads and reset to 1 by the main menu.
		/// </summary>
		public static int CachedPos = 1;
		public static event Action<bool> OnScroll;

		private void OnEnable()
		{
			MenuChooseLevelPreview.OnRewardPresentation += SetCachedPos;
			MenuChooseLevelPreview.OnRewardPresentationChanceState += SetScrollState;
		}

		private void OnDisable()
		{
			MenuChooseLevelPreview.OnRewardPresentation -= SetCachedPos;
			MenuChooseLevelPreview.OnRewardPresentationChanceState -= SetScrollState;
		}

		protected override void Start()
		{
			base.Start();
			
			WorkForAlmevexBackButton.IsRewarded = false;
		}

		private void SetCachedPos(int value)
		{
			CachedPos = value;
		}

		protected override void UnitStartPos()
		{
			// With CachedPos 2 and an _offset of 5, the strip starts at local x 10 and _currentID
			// becomes 2.
			_scrollableObject.transform.localPosition = new Vector3(CachedPos*_offset, _scrollableObject.transform.localPosition.y, _scrollableObject.transform.localPosition.z);
			_currentID = CachedPos;
		}

		private void SetScrollState(bool state)
		{
			if (state)
			{
				DisableScroll();
				_camera.enabled = false;
			}
			else
			{
				EnableScroll();
				_camera.enabled = true;
			}
		}

		private void DisableScroll()
		{
			IsScrollActive = false;
		}

		private void EnableScroll()
		{
			IsScrollActive = true;
		}

		protected override void OnStartScroll()
		{
			if (OnScroll != null)
			{
				OnScroll.Invoke(true);
			}
		}

		protected override void OnEndScroll()
		{
			if (OnScroll != null)
			{
				OnScroll.Invoke(false);
			}
		}

		protected override void Update()
		{
			// Runs every frame before base.Update, so the scroll flag follows the popup state each
			// frame.
			if (SingletonMonoBehaviour<PopupManager>.Instance.IsPopupOpened)
			{
				DisableScroll();
			}
			else
			{
				EnableScroll();
			}

			base.Update();
		}
	}
}
