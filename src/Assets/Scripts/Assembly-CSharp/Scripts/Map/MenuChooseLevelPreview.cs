/*
 * Holds one level's preview state on the level-choice screen. Awake fetches the level's
 * GameLevelData. LoadState then broadcasts the state to listeners through OnPreviewChangeState,
 * runs the timed reward presentation when it is flagged, and shows a hint hand. LoadState runs
 * again after unlocking, a difficulty reset or any successful purchase, so the buttons refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Com.ExtensionMethods;
using Store;
using UnityEngine;

namespace Com.MenuChooseLevel
{
	public class MenuChooseLevelPreview : MonoBehaviour 
	{
		public GameLevelData LevelData;

		[SerializeField] private GameLevelId _levelId;
		[SerializeField] public int LevelPosId;
		[SerializeField] private SoftClosingScroll _scroll;
		[SerializeField] private tk2dSprite _hand;
		[SerializeField] private Transform _handWp;

		private const string HandPrefs = "HAND_PREFS";
		private bool IsHandShow
		{
			// Reading this property has a side effect: the first read ever returns true and stores
			// 1 in PlayerPrefs, and every later read returns false, even across app runs.
			get
			{
				if (PlayerPrefs.GetInt(HandPrefs, 0) == 0)
				{
					PlayerPrefs.SetInt(HandPrefs, 1);
					return true;
					
				}
				
				return false;
			}
		}
		
		private bool _isHandShowed;
		
		public static event Action<int> OnRewardPresentation;
		public static event Action<bool> OnRewardPresentationChanceState;
		public event Action<GameLevelState, bool> OnPreviewChangeState;
		
		private void OnEnable()
		{
			InAppController.OnPurchaseSuccesses += RefreshPreview;
		}

		private void OnDisable()
		{
			InAppController.OnPurchaseSuccesses -= RefreshPreview;
		}
		
		private void Awake()
		{
			LevelData = GameLevelDictionary.GetGameLevelData(_levelId);
		}
		
		private void Start()
		{
			LoadState();
		}

		private void LoadState()
		{
			if (OnPreviewChangeState != null)
			{
				OnPreviewChangeState(LevelData.LevelState, LevelData.IsRewardPresentation);
			}

			if (LevelData.IsRewardPresentation)
			{
				StartCoroutine(StartRewardPresentation());
			}

			// Because the property is consumed on its first read, only the first LoadState on the
			// first preview to ask shows the hand.
			if (IsHandShow)
			{
				ShowHand();
			}
		}

		/// <summary>
		/// A time of 0, the default, keeps the hand bouncing until HideHand is called; a positive
		/// time hides it after that many seconds.
		/// </summary>
		public void ShowHand(float time = 0)
		{
			// This guard stops a second tween from stacking on the hand while it is already shown.
			if (_isHandShowed)
			{
				return;
			}
			
			_isHandShowed = true;
			
			LeanTween.moveLocal(_hand.gameObject, _handWp.localPosition, 0.5f).setLoopPingPong();
			_hand.SetAlpha(0.2f, 1f);

			if (time > 0)
			{
				Invoke("HideHand", time);
			}
		}

		private void HideHand()
		{
			_isHandShowed = false;
			LeanTween.cancel(_hand.gameObject);
			_hand.SetAlpha(0.2f, 0f);
		}


		private IEnumerator StartRewardPresentation()
		{
			// The true notification makes MenuChooseLevelScroll turn off its scroll flag and its
			// camera for the 5-second presentation; false restores them.
			if (OnRewardPresentationChanceState != null)
			{
				OnRewardPresentationChanceState(true);
			}

			yield return new WaitForSeconds(5);

			// The flag is cleared before the false notification, so a later LoadState does not
			// start the presentation again.
			LevelData.IsRewardPresentation = false;

			if (OnRewardPresentationChanceState != null)
			{
				OnRewardPresentationChanceState(false);
			}
		}

		public void ResetGameLevel()
		{
			LevelData.ChangeDifficulty();
			LoadState();
		}

		public void UnlockLevel()
		{
			// AddCurrency is given the price negated, so unlocking spends PriceToUnlock of premium
			// currency before the state becomes Start.
			SingletonMonoBehaviour<PremiumCurrencyController>.Instance.AddCurrency(-LevelData.PriceToUnlock);
			LevelData.LevelState = GameLevelState.Start;
			LoadState();
		}

		private void RefreshPreview(Store.InAppProduct productType)
		{
			LoadState();
		}
	}
}
