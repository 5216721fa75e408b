// Stand-in for the Chartboost SDK (ChartboostSDK): cache, has and show per location, raising the events for cache,
// failure, display and rewarded-video completion.
using System;
using System.Collections.Generic;

#pragma warning disable CS0067 // events for what this stand-in never does are never raised

namespace ChartboostSDK
{
	public enum CBLocation { GameScreen, LevelComplete }

	public enum CBImpressionError { NoAdFound }

	public static class Chartboost
	{
		static readonly Dictionary<string, bool> cached = new Dictionary<string, bool>();

		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial, didFailToLoadMoreApps,
			didFailToLoadRewardedVideo, didFailToLoadInPlay;
		public static event Action<CBLocation> didDismissInterstitial, didCloseInterstitial, didClickInterstitial,
			didCacheInterstitial, didDisplayInterstitial, didDismissMoreApps, didCloseMoreApps, didClickMoreApps,
			didCacheMoreApps, didDisplayMoreApps, didDismissRewardedVideo, didCloseRewardedVideo, didClickRewardedVideo,
			didCacheRewardedVideo, didDisplayRewardedVideo, didCacheInPlay, willDisplayVideo;
		public static event Func<CBLocation, bool> shouldDisplayInterstitial, shouldDisplayMoreApps, shouldDisplayRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action didPauseClickForConfirmation;

		public static void cacheInterstitial(CBLocation location)
			=> cache("interstitial " + location, location, didCacheInterstitial, didFailToLoadInterstitial);

		public static bool hasInterstitial(CBLocation location) => cached.GetValueOrDefault("interstitial " + location);

		public static void showInterstitial(CBLocation location)
		{
			show("interstitial " + location);
			didDisplayInterstitial?.Invoke(location);
		}

		public static void cacheRewardedVideo(CBLocation location)
			=> cache("rewarded video " + location, location, didCacheRewardedVideo, didFailToLoadRewardedVideo);

		public static bool hasRewardedVideo(CBLocation location) => cached.GetValueOrDefault("rewarded video " + location);

		/// <summary>The video is watched to its end, so the reward (1) is granted.</summary>
		public static void showRewardedVideo(CBLocation location)
		{
			show("rewarded video " + location);
			didDisplayRewardedVideo?.Invoke(location);
			didCompleteRewardedVideo?.Invoke(location, 1);
		}

		static void cache(string ad, CBLocation location, Action<CBLocation> didCache, Action<CBLocation, CBImpressionError> didFail)
		{
			cached[ad] = AdStandIn.load("Chartboost", "cache " + ad);
			if (cached[ad])
				didCache?.Invoke(location);
			else
				didFail?.Invoke(location, CBImpressionError.NoAdFound);
		}

		static void show(string ad)
		{
			AdStandIn.show("Chartboost", ad);
			cached[ad] = false;
		}
	}
}
