/*
 * Shows the game controller's repair progress in a bar and a percentage label, refreshing each
 * time a broken item completes a step. At full progress it awards 50 premium currency and, two
 * seconds later, opens the done popup with the currency gained since Init.
 */
using System;
using UnityEngine;

namespace Com.GameWFF
{	
	public class GameProgressView : MonoBehaviour
	{
		[SerializeField]
		private tk2dUIProgressBar _progressBar;

		[SerializeField]
		private tk2dTextMesh _label;

		private int _startBoltsCount;

		void OnEnable()
		{
			BrokenWFFItem.OnCompleteStep += RefreshProgress;
		}

		void OnDisable()
		{
			BrokenWFFItem.OnCompleteStep -= RefreshProgress;
		}

		public void Init()
		{
			RefreshProgress ();
			// Snapshot for ShowWFFDone, which subtracts it to report the gained bolts.
			_startBoltsCount = PremiumCurrencyController.Instance.CurrencyCount;
		}

		void RefreshProgress()
		{
			float progress = SceneManager<WorkForAlmevexGameController>.Instance.Progress;

			_progressBar.Value = progress;
			if (_label != null)
			{
				// For example, progress 0.374 becomes 37.4, rounds to 37 and shows as "37%".
				_label.text = string.Format ("{0}%", Mathf.Round (progress * 100f).ToString ());
			}


			// Exact comparison, so only a progress of exactly 1 triggers the reward.
			if(progress == 1f)
			{
				PremiumCurrencyController.Instance.AddCurrency (50, Vector3.zero, GameObject.FindGameObjectWithTag ("CurrencyVeiw").transform.position);
				Invoke("ShowWFFDone", 2f);
			}
		}

		void ShowWFFDone()
		{
			SceneManager<WorkForAlmevexGameController>.Instance.IsPassedOnce = true;
			WFFDonePopupManager.BoltCount = PremiumCurrencyController.Instance.CurrencyCount - _startBoltsCount;
			PopupManager.Instance.ShowPopup (PopupId.CommonWffDone);
		}
	}
}
