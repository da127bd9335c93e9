// Stand-in for the Appodeal Unity plugin: records each call (Appodeal.Calls); no ad is loaded unless a test sets Appodeal.TestLoadedAdTypes; a shown ad calls its listener on the next frame.
using System.Collections.Generic;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
	public interface IInterstitialAdListener
	{
		void onInterstitialShown();
		void onInterstitialClosed();
	}

	public interface INonSkippableVideoAdListener
	{
		void onNonSkippableVideoShown();
		void onNonSkippableVideoFinished();
		void onNonSkippableVideoClosed();
	}

	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoShown();
		void onRewardedVideoFinished(int amount, string name);
		void onRewardedVideoClosed();
	}
}

namespace AppodealAds.Unity.Api
{
	public class Appodeal
	{
		public const int NONE = 0, INTERSTITIAL = 1, BANNER = 4, BANNER_BOTTOM = 8, BANNER_TOP = 16, REWARDED_VIDEO = 128, NON_SKIPPABLE_VIDEO = 256;

		// A test's own switch: the ad types that count as loaded (Engine.Reset sets it back to none).
		public static int TestLoadedAdTypes;
		public static readonly List<string> Calls = new List<string>();
		private static IInterstitialAdListener _interstitial;
		private static INonSkippableVideoAdListener _nonSkippable;
		private static IRewardedVideoAdListener _rewarded;

		static Appodeal() { Engine.WorldReset += delegate { TestLoadedAdTypes = NONE; Calls.Clear(); }; }

		private static int Kinds(int adTypes) { return (adTypes & (BANNER_BOTTOM | BANNER_TOP)) != 0 ? adTypes | BANNER : adTypes; }

		private static void Record(string format, params object[] args) { Calls.Add(string.Format(format, args)); }

		/// <summary>
		/// This stub only records the call, whereas Appodeal starts fetching ads at initialize.
		/// </summary>
		public static void initialize(string appKey, int adTypes) { Record("initialize {0} {1}", appKey, adTypes); }

		public static void setInterstitialCallbacks(IInterstitialAdListener listener) { _interstitial = listener; }

		public static void setNonSkippableVideoCallbacks(INonSkippableVideoAdListener listener) { _nonSkippable = listener; }

		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { _rewarded = listener; }

		/// <summary>
		/// In this stub, loaded state comes only from TestLoadedAdTypes; Appodeal reports whether
		/// an ad was actually fetched.
		/// </summary>
		public static bool isLoaded(int adTypes)
		{
			Record("isLoaded {0}", adTypes);
			return (Kinds(adTypes) & Kinds(TestLoadedAdTypes)) != 0;
		}

		public static bool show(int adTypes) { return show(adTypes, "default"); }

		public static bool show(int adTypes, string placement)
		{
			Record("show {0} {1}", adTypes, placement);
			int shown = Kinds(adTypes) & Kinds(TestLoadedAdTypes);
			if (shown == NONE) return false;
			IInterstitialAdListener interstitial = _interstitial;
			INonSkippableVideoAdListener nonSkippable = _nonSkippable;
			IRewardedVideoAdListener rewarded = _rewarded;
			UnityThreadHelper.Dispatcher.Dispatch(delegate
			{
				if ((shown & INTERSTITIAL) != 0)
				{
					if (interstitial != null) { interstitial.onInterstitialShown(); interstitial.onInterstitialClosed(); }
				}
				else if ((shown & NON_SKIPPABLE_VIDEO) != 0)
				{
					if (nonSkippable != null) { nonSkippable.onNonSkippableVideoShown(); nonSkippable.onNonSkippableVideoFinished(); nonSkippable.onNonSkippableVideoClosed(); }
				}
				else if ((shown & REWARDED_VIDEO) != 0)
				{
					// This stub always reports a reward of 0 with an empty name, whereas Appodeal
					// passes the placement's configured reward.
					if (rewarded != null) { rewarded.onRewardedVideoShown(); rewarded.onRewardedVideoFinished(0, string.Empty); rewarded.onRewardedVideoClosed(); }
				}
			});
			return true;
		}

		/// <summary>
		/// This stub only records the call, whereas Appodeal hides the given ad.
		/// </summary>
		public static void hide(int adTypes) { Record("hide {0}", adTypes); }
	}
}
