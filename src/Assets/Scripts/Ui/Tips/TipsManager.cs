/*
 * Tracks a stock of hint uses in PlayerPrefs, with a cooldown that restores free uses and that
 * rewarded ads shorten. The count, the last-use time and the number of ads watched are static and
 * persisted, so UseTip, OnBuyTips and OnWatchAds work without a live instance. The instance set in
 * Awake drives the timer text, the progress bar and the button positions. While the count is below
 * the free maximum, a once-per-second InvokeRepeating updates the timer and adds a use when the
 * cooldown ends.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections.Generic;
using Advertisment;

namespace Com.Popups.Tips
{
	public class TipsManager : MonoBehaviour
	{
		private const string TipsCountPrefsName = "TIPS";
		private const string TipsLastUsageTimePrefsName = "TIPS_LAST_TIME";
		private const string WatchedAdsForCooldownPrefsName = "TIPS_WATCHED_ADS_FOR_COOLDOWN";

		private const int MaxCountFreeTips = 1;
		private const float CoolDownTime = 1f; // in hours
		private const float CoolDownAds = 10f; // in minutes

		[Serializable]
		private struct ButtonsWPs
		{
			public GameObject Button;
			public Transform Wp1;
			public Transform Wp2;
		}

		public static event Action<int> OnTipsCountChange;

		public static event Action OnUseTip;

		/// <summary>
		/// Defaults to MaxCountFreeTips when nothing is stored. The setter raises OnTipsCountChange
		/// before saving.
		/// </summary>
		public static int TipsCount
		{
			get
			{
				return PlayerPrefs.GetInt(TipsCountPrefsName, MaxCountFreeTips);
			}
			private set
			{
				if (OnTipsCountChange != null)
				{
					OnTipsCountChange(value);
				}
				PlayerPrefs.SetInt(TipsCountPrefsName, value);
			}
		}

		private static DateTime TipsLastUsageTime
		{
			get
			{
				// With no stored value this falls back to now. Writes and reads both use an
				// invariant MM/dd/yyyy HH:mm:ss form, so the round trip does not depend on locale.
				return DateTime.Parse(PlayerPrefs.GetString(TipsLastUsageTimePrefsName, GetFormatString(DateTime.Now)), CultureInfo.InvariantCulture);
			}
			set
			{
				PlayerPrefs.SetString(TipsLastUsageTimePrefsName, GetFormatString(value));
			}
		}

		public static string TimeToResetTipString
		{
			get
			{
				var time = TimeToAddTip.Subtract(DateTime.Now);

				// Minutes are total minutes, so 75 minutes and 5 seconds prints 75:05.
				return string.Format("{0:00}:{1:00}", (int)time.TotalMinutes, time.Seconds);
			}
		}

		public static int TimeToResetTipInt
		{
			get
			{
				return (int)TimeToAddTip.Subtract(DateTime.Now).TotalSeconds;
			}
		}

		/// <summary>
		/// The next use is due one hour after the last use, minus ten minutes per ad watched. Two
		/// ads make it due 40 minutes after the last use.
		/// </summary>
		private static DateTime TimeToAddTip
		{
			get
			{
				return TipsLastUsageTime
					.AddHours(CoolDownTime)
					.AddMinutes(-CoolDownAds * CountWatchedAds);
			}
		}

		private static int CountWatchedAds
		{
			get
			{
				return PlayerPrefs.GetInt(WatchedAdsForCooldownPrefsName, 0);
			}
			set
			{
				PlayerPrefs.SetInt(WatchedAdsForCooldownPrefsName, value);
			}
		}

		[SerializeField]
		private tk2dTextMesh _coolDownTextMesh;
		[SerializeField]
		private tk2dUIProgressBar _progressBar;
		[SerializeField]
		private List<GameObject> _onCoolDownShowedObjects = new List<GameObject>();	

		[SerializeField]
		private List<ButtonsWPs> _buttonsWps = new List<ButtonsWPs>();

		private static TipsManager _instance;

		private static string GetFormatString (DateTime dateTime) 
		{
			return dateTime.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
		}

		private void OnEnable ()
		{
			AdvertismentController.Instance.OnRewardRecieved += OnWatchAds;
		}

		private void OnDisable ()
		{
			AdvertismentController.Instance.OnRewardRecieved -= OnWatchAds;
		}

		private void Awake ()
		{
			_instance = this;
			CheckRestoreTips();
		}

		private void CheckRestoreTips()
		{
			if (TipsCount < MaxCountFreeTips)
			{
				// Adds the hours component of the time elapsed since the restore moment. It is
				// clamped at 0 and capped so the count cannot pass the maximum. For example, 1h10m
				// elapsed adds 1, and 30 minutes adds 0.
				TipsCount += Mathf.Clamp((DateTime.Now - TimeToAddTip).Hours, 0, MaxCountFreeTips - TipsCount);
			}
			CheckTipsCooldown();
		}

		private void CheckTipsCooldown()
		{
			if (TipsCount < MaxCountFreeTips)
			{
				_onCoolDownShowedObjects.ForEach(a => a.SetActive(true));
				_buttonsWps.ForEach(a => LeanTween.moveLocal(a.Button, a.Wp1.localPosition, 0.1f));
				// TipsCoolDown runs every second until it cancels itself once the count reaches
				// the maximum.
				InvokeRepeating("TipsCoolDown", 0.1f, 1f);
			}
			else
			{
				_onCoolDownShowedObjects.ForEach(a => a.SetActive(false));
				_buttonsWps.ForEach(a => LeanTween.moveLocal(a.Button, a.Wp2.localPosition, 0.1f));
			}
		}

		private void TipsCoolDown()
		{
			_coolDownTextMesh.text = TimeToResetTipString;
			// Remaining seconds are divided by 3600, so the bar shows the fraction of the one-hour
			// cooldown still left.
			_progressBar.Value = TimeToResetTipInt / 3600f;
			if (DateTime.Now > TimeToAddTip)
			{
				TipsCount ++;
				if (TipsCount != MaxCountFreeTips)
				{
					CountWatchedAds = 0;
					TipsLastUsageTime = DateTime.Now;
				}
			}
			if (TipsCount >= MaxCountFreeTips)
			{
				CancelInvoke("TipsCoolDown");
				_onCoolDownShowedObjects.ForEach(a => a.SetActive(false));
				_buttonsWps.ForEach(a => LeanTween.moveLocal(a.Button, a.Wp2.localPosition, 0.1f));
				_coolDownTextMesh.text = string.Empty;
			}
		}

		public static void UseTip()
		{
			if (TipsCount > 0)
			{
				// Ad credit is cleared only when spending from a full stock, so ads watched during
				// a running cooldown are kept.
				if (TipsCount == MaxCountFreeTips)
				{
					CountWatchedAds = 0;
				}

				TipsLastUsageTime = DateTime.Now;

				TipsCount --;

				// With no awake manager, the count still drops, but the cooldown display is not
				// started.
				if (_instance != null)
				{
					_instance.CheckTipsCooldown();
				}

				if (OnUseTip != null)
				{
					OnUseTip();
				}

				PopupManager.Instance.HidePopup();
			}
			else
			{
				Debug.Log("Нет подсказок!");
			}
		}

		public static void OnWatchAds(int amount, string tag)
		{
			// Only rewards tagged tip_cooldown count. Each one takes ten minutes off the wait
			// through TimeToAddTip.
			if (String.Equals(tag , "tip_cooldown"))
			{
				CountWatchedAds ++;
			}
		}

		public static void OnBuyTips(int count)
		{
			// Purchased uses go straight into the count and leave the cooldown clock as it is.
			TipsCount += count;
		}
	}
}
