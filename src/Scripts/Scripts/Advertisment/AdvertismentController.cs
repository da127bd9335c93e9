/*
 * Wraps Appodeal. On awake it registers as listener for interstitial, non-skippable and rewarded
 * callbacks, initializes with all mapped ad types and shows the top banner if ads are active. Show
 * turns down non-rewarded ads while ads are off, and any ad that isn't loaded or that Appodeal
 * won't show. A successful show resets the timer behind CanShowAd. Close callbacks become
 * OnClosed, and a finished rewarded video becomes OnRewardRecieved with the placement it was shown
 * for.
 */
using System;
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using Store;
using UnityEngine;

namespace Advertisment
{
    public class AdvertismentController : SingletonMonoBehaviour<AdvertismentController>, IInterstitialAdListener, INonSkippableVideoAdListener, IRewardedVideoAdListener
    {
        private const string AppKey = "YOUR_APPODEAL_APP_KEY";
        private const string DefaultPlacement = "default";
        private const float TimeBetweenAds = 60f;

        /// <summary>
        /// Show, Hide and IsAvailable index this map directly, so every AdType needs an entry or
        /// those calls throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<AdType, int> _appodealTypes = new Dictionary<AdType, int>
        {
            { AdType.Banner_top, Appodeal.BANNER_TOP },
            { AdType.Interstitial, Appodeal.INTERSTITIAL },
            { AdType.Nonskipable, Appodeal.NON_SKIPPABLE_VIDEO },
            { AdType.Rewarded, Appodeal.REWARDED_VIDEO }
        };

        /// <summary>
        /// Starting at the full interval makes CanShowAd true right after startup.
        /// </summary>
        private float _timeSinceLastAd = TimeBetweenAds;
        private string _rewardedPlacement = DefaultPlacement;

        public event Action<AdType> OnClosed;
        public event Action<int, string> OnRewardRecieved;

        #region properties

        public bool IsAdActive
        {
            get { return InAppDictionary.IsAdActive; }
        }

        public float TimeSinceLastAdShowing
        {
            get { return _timeSinceLastAd; }
        }

        public bool CanShowAd
        {
            get { return TimeSinceLastAdShowing >= TimeBetweenAds; }
        }

        #endregion

        protected override void OnAwake()
        {
            Appodeal.setInterstitialCallbacks(this);
            Appodeal.setNonSkippableVideoCallbacks(this);
            Appodeal.setRewardedVideoCallbacks(this);

            int adTypes = 0;
            foreach (int appodealType in _appodealTypes.Values)
            {
                // ORing the flags gives initialize one mask naming all four ad kinds.
                adTypes |= appodealType;
            }
            Appodeal.initialize(AppKey, adTypes);

            if (IsAdActive)
            {
                Appodeal.show(Appodeal.BANNER_TOP);
            }
        }

        protected override void Update()
        {
            // Counts seconds since the last successful Show, which is the only place that resets
            // it.
            _timeSinceLastAd += Time.deltaTime;
        }

        #region public methods

        public bool IsAvailable(AdType adType)
        {
            return Appodeal.isLoaded(_appodealTypes[adType]);
        }

        public bool Show(AdType adType)
        {
            return Show(adType, DefaultPlacement);
        }

        public bool Show(AdType adType, string placement)
        {
            // Show doesn't check CanShowAd, so spacing ads 60 s apart is left to callers. Rewarded
            // ads skip the IsAdActive check.
            if ((adType != AdType.Rewarded && !IsAdActive) || !IsAvailable(adType))
            {
                return false;
            }

            if (!Appodeal.show(_appodealTypes[adType], placement))
            {
                return false;
            }

            if (adType == AdType.Rewarded)
            {
                // The placement is kept so that onRewardedVideoFinished can report where the last
                // rewarded ad was shown.
                _rewardedPlacement = placement;
            }
            _timeSinceLastAd = 0f;
            return true;
        }

        public void Hide(AdType adType)
        {
            Appodeal.hide(_appodealTypes[adType]);
        }

        #endregion

        private void Closed(AdType adType)
        {
            if (OnClosed != null)
            {
                OnClosed(adType);
            }
        }

        #region Appodeal callbacks

        public void onInterstitialShown() { }

        public void onInterstitialClosed()
        {
            Closed(AdType.Interstitial);
        }

        public void onNonSkippableVideoShown() { }
        public void onNonSkippableVideoFinished() { }

        public void onNonSkippableVideoClosed()
        {
            Closed(AdType.Nonskipable);
        }

        public void onRewardedVideoShown() { }

        public void onRewardedVideoFinished(int amount, string name)
        {
            if (OnRewardRecieved != null)
            {
                // Appodeal's name argument is dropped in favour of the stored placement.
                OnRewardRecieved(amount, _rewardedPlacement);
            }
        }

        public void onRewardedVideoClosed()
        {
            Closed(AdType.Rewarded);
        }

        #endregion
    }
}
