/*
 * Keeps one ad controller alive across scene loads. It starts the ad SDKs, preloads every ad type
 * shortly after start, and picks among the networks when the game asks for an interstitial or a
 * video. Other scripts reach it through the GameObject named AdsInAppManager. When a show path
 * uses Chartboost, AdMob or AppTracker, it requests a new ad from that network, so the next call
 * has one waiting. The Chartboost callbacks are attached in OnEnable, detached in OnDisable, and
 * only write to the log.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using ChartboostSDK;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;


public class AdsCalling : MonoBehaviour 
{
	/// <summary>
	/// The AdMob interstitial. loadAdmobInterstitial replaces it with a new object and a new
	/// request each time, so IsLoaded only reflects the latest request.
	/// </summary>
	private InterstitialAd interstitial;
	/// <summary>
	/// Built by showAdmobBanner. Each call creates a new BannerView and overwrites this reference.
	/// </summary>
	private BannerView bannerView;
	
	/// <summary>
	/// showMoreApps checks BraviTix, PritaVan and CyleTo in that order and opens only the link of
	/// the first one that is true. If all are false, nothing opens.
	/// </summary>
	[Header("Android Settings")]
	public bool BraviTix;
	public bool PritaVan;
	public bool CyleTo;
	/// <summary>
	/// LeadboltAndroidID and UnityAndroidID are read once, in Start. The two AdMob IDs are read
	/// again on every banner or interstitial request, so changing them later only affects later
	/// requests.
	/// </summary>
	public string AdmobAndroidBannerID;
	public string AdmobAndroidInterstitialID;
	public string LeadboltAndroidID;
	public string UnityAndroidID;
	
	/// <summary>
	/// Static, so it outlives scene changes. It holds the surviving controller and lets Awake spot
	/// duplicates.
	/// </summary>
	static AdsCalling instance = null;
	void Awake () 
	{
		// A later copy, such as the one created when this object's scene loads again, is destroyed
		// at once. Its Start then never runs, so the SDKs are not started a second time.
		if (instance) 
		{
			DestroyImmediate(gameObject);
		}
		else 
		{
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
	}
	
	void Start () 
	{
		// The AppTracker session starts here, before loadAds caches the inapp and video modules
		// through the same SDK.
		AppTrackerUnitySDK.AppTrackerAndroid.startSession(LeadboltAndroidID);
		
		// Unity Ads is only initialized where Advertisement.isSupported reports support.
		if (Advertisement.isSupported) 
		{
			Advertisement.Initialize( UnityAndroidID );
		}
		
		// Preloading runs in a coroutine rather than inline in Start.
		StartCoroutine ( loadAds() );
		DontDestroyOnLoad 	(this.gameObject);
	}
	
	/// <summary>
	/// Clears the static slot only when this object owns it. Destroying a duplicate in Awake leaves
	/// the surviving instance registered, while destroying the owner lets a fresh instance register
	/// later.
	/// </summary>
	void OnDestroy()
	{
		if (instance == this)
		{
			instance = null;
		}
	}
	
	IEnumerator loadAds()
	{
		// The requests below go out about 0.03 s after Start, on a later frame than the SDK
		// initialization calls.
		yield return new WaitForSeconds (0.03f);
		// Sets up the banner and the caches for every network. The interstitial field is first
		// assigned here through loadAdmobInterstitial, so the AdMob branch of showInterstitialAd
		// depends on this coroutine having run.
		showAdmobBanner ();
		loadChartboostInterstitial ();
		loadAdmobInterstitial ();
		loadLeadboltInterstitial ();
		loadLeadboltVideo ();
		loadChartboostVideo ();
		
	}
	
	/// <summary>
	/// Tries Unity Ads, then a Chartboost rewarded video at GameScreen, then the AppTracker video.
	/// Example: Unity Ads is not ready but Chartboost has a video cached, so that video plays and a
	/// replacement is cached at once. The last branch opens the AppTracker video only if it is
	/// ready, but always requests another cache. A call with nothing ready therefore just starts
	/// loading for the next call.
	/// </summary>
	public void showVideoAd()
	{
		if (isUnityAdsVideoAvailable ())
		{
			showUnityAdsVideo ();
		}
		else if(Chartboost.hasRewardedVideo(CBLocation.GameScreen))
		{
			Chartboost.showRewardedVideo(CBLocation.GameScreen);
			loadChartboostVideo ();
		} 
		else 
		{
			if(AppTrackerUnitySDK.AppTrackerAndroid.isAdReady("video"))
			{
				AppTrackerUnitySDK.AppTrackerAndroid.loadModule("video");
			}
			loadLeadboltVideo();
		}
	}
	
	/// <summary>
	/// Tries Chartboost at LevelComplete, then AppTracker inapp, then AdMob, and finally falls back
	/// to showVideoAd, so a call can end with a video instead of an interstitial. Unlike the video
	/// path, the AppTracker branch re-caches only after it has opened a ready ad.
	/// </summary>
	public void showInterstitialAd()
	{
		if (Chartboost.hasInterstitial(CBLocation.LevelComplete))
		{
			Chartboost.showInterstitial(CBLocation.LevelComplete);
			loadChartboostInterstitial ();
		}
		else if(AppTrackerUnitySDK.AppTrackerAndroid.isAdReady("inapp"))
		{
			AppTrackerUnitySDK.AppTrackerAndroid.loadModule("inapp");
			loadLeadboltInterstitial();
		}
		else if (interstitial.IsLoaded())
		{
			interstitial.Show();
			loadAdmobInterstitial ();
		} 
		else 
		{
			showVideoAd();
		}
	}
	
	public void showMoreApps()
	{
		// The branches exclude each other. With BraviTix and CyleTo both true, only the BraviTix
		// link opens.
		if(BraviTix)
		{
			Application.OpenURL ("https://play.google.com/store/apps/dev?id=0000000000000000000");
		}
		else if(PritaVan)
		{
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample+Publisher");
		}
		else if(CyleTo)
		{
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Other+Publisher");
		}
	}
	
	public void showRateUs()
	{
		// Builds the store link from the running app's bundle identifier, so it needs no per-app
		// setting.
		Application.OpenURL ("market://details?id=" + Application.bundleIdentifier);
	}
	
	public void showAdmobBanner()
	{
		// A smart banner at the top of the screen. Every call builds and loads a new one.
		bannerView = new BannerView (AdmobAndroidBannerID, AdSize.SmartBanner, AdPosition.Top);
		
		AdRequest request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
	}
	
	public void loadAdmobInterstitial()
	{
		// A fresh InterstitialAd is built per load, which is why each successful Show is followed
		// by a call here.
		interstitial = new InterstitialAd (AdmobAndroidInterstitialID);
		AdRequest request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);
	}
	
	/// <summary>
	/// Unlike showInterstitialAd, this does nothing when no AdMob ad is loaded; it has no fallback.
	/// </summary>
	public void showAdmobInterstitial()
	{
		if (interstitial.IsLoaded()) 
		{
			interstitial.Show();
			loadAdmobInterstitial();
		}
	}
	
	/// <summary>
	/// Reports whether Unity Ads can show an ad right now. showVideoAd checks this first, ahead of
	/// the other networks.
	/// </summary>
	public bool isUnityAdsVideoAvailable()
	{
		if(Advertisement.IsReady())
		{
			return true;
		}
		return false;
	}
	
	public void showUnityAdsVideo()
	{
		// No result callback is passed, so finishing or skipping the video is never reported back
		// to this class.
		Advertisement.Show();
	}
	
	public void loadLeadboltInterstitial()
	{
		// Only asks the SDK to cache. Showing happens through loadModule in the show methods,
		// gated by isAdReady with the same module name.
		AppTrackerUnitySDK.AppTrackerAndroid.loadModuleToCache("inapp");
	}
	
	public void loadLeadboltVideo()
	{
		// The module name must stay "video" to match the isAdReady and loadModule calls in
		// showVideoAd.
		AppTrackerUnitySDK.AppTrackerAndroid.loadModuleToCache("video");
	}
	
	public bool isLeadboltVideoAvailable()
	{
		// showVideoAd makes this same SDK check itself instead of calling this method.
		if(AppTrackerUnitySDK.AppTrackerAndroid.isAdReady("video"))
		{
			return true;
		}
		return false;
	}
	
	public void loadChartboostInterstitial()
	{
		// Uses the same location as hasInterstitial and showInterstitial in showInterstitialAd, so
		// the cached ad is found there.
		Chartboost.cacheInterstitial(CBLocation.LevelComplete);
	}
	
	public bool _isChartboostHasRewardedVideo()	
	{
		if(Chartboost.hasRewardedVideo(CBLocation.GameScreen))
		{
			return true;
		}
		return false;
	}
	
	public void loadChartboostVideo()
	{
		// Cached at GameScreen, the location that showVideoAd and _isChartboostHasRewardedVideo
		// check.
		Chartboost.cacheRewardedVideo(CBLocation.GameScreen);
	}
	
	
	// Subscribe to all events
	void OnEnable()
	{
		// Chartboost exposes these as static events, so each handler added here must appear in the
		// removal list in OnDisable. A handler left attached would keep this component referenced
		// and called after it is disabled.
		Chartboost.didFailToLoadInterstitial 				+= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial 					+= didDismissInterstitial;
		Chartboost.didCloseInterstitial 					+= didCloseInterstitial;
		Chartboost.didClickInterstitial 					+= didClickInterstitial;
		Chartboost.didCacheInterstitial 					+= didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial 				+= shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial 					+= didDisplayInterstitial;
		Chartboost.didFailToLoadMoreApps 					+= didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps 						+= didDismissMoreApps;
		Chartboost.didCloseMoreApps 						+= didCloseMoreApps;
		Chartboost.didClickMoreApps 						+= didClickMoreApps;
		Chartboost.didCacheMoreApps 						+= didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps 					+= shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps 						+= didDisplayMoreApps;
		Chartboost.didFailToLoadRewardedVideo 				+= didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo 					+= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo 					+= didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo 					+= didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo 					+= didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo 				+= shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo 				+= didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo 					+= didDisplayRewardedVideo;
		Chartboost.didCacheInPlay 							+= didCacheInPlay;
		Chartboost.didFailToLoadInPlay 						+= didFailToLoadInPlay;
		Chartboost.didPauseClickForConfirmation 			+= didPauseClickForConfirmation;
		Chartboost.willDisplayVideo 						+= willDisplayVideo;
	}
	
	// Remove event handlers
	void OnDisable()
	{
		// Mirrors the subscriptions in OnEnable one for one.
		Chartboost.didFailToLoadInterstitial 				-= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial 					-= didDismissInterstitial;
		Chartboost.didCloseInterstitial 					-= didCloseInterstitial;
		Chartboost.didClickInterstitial 					-= didClickInterstitial;
		Chartboost.didCacheInterstitial 					-= didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial 				-= shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial 					-= didDisplayInterstitial;
		Chartboost.didFailToLoadMoreApps 					-= didFailToLoadMoreApps;
		Chartboost.didDismissMoreApps 						-= didDismissMoreApps;
		Chartboost.didCloseMoreApps 						-= didCloseMoreApps;
		Chartboost.didClickMoreApps 						-= didClickMoreApps;
		Chartboost.didCacheMoreApps 						-= didCacheMoreApps;
		Chartboost.shouldDisplayMoreApps 					-= shouldDisplayMoreApps;
		Chartboost.didDisplayMoreApps 						-= didDisplayMoreApps;
		Chartboost.didFailToLoadRewardedVideo 				-= didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo 					-= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo 					-= didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo 					-= didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo 					-= didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo 				-= shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo 				-= didCompleteRewardedVideo;
		Chartboost.didDisplayRewardedVideo 					-= didDisplayRewardedVideo;
		Chartboost.didCacheInPlay 							-= didCacheInPlay;
		Chartboost.didFailToLoadInPlay 						-= didFailToLoadInPlay;
		Chartboost.didPauseClickForConfirmation 			-= didPauseClickForConfirmation;
		Chartboost.willDisplayVideo 						-= willDisplayVideo;
	}
	
	#region Sample chartboost delegate implementations
	
	/// <summary>
	/// Each handler in this region only logs. None of them changes caching or decides which network
	/// is used next.
	/// </summary>
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
	}
	
	void didDismissInterstitial(CBLocation location)
	{
		Debug.Log("didDismissInterstitial: " + location);
	}
	
	void didCloseInterstitial(CBLocation location)
	{
		Debug.Log("didCloseInterstitial: " + location);
	}
	
	void didClickInterstitial(CBLocation location)
	{
		Debug.Log("didClickInterstitial: " + location);
	}
	
	void didCacheInterstitial(CBLocation location)
	{
		Debug.Log("didCacheInterstitial: " + location);
	}
	
	/// <summary>
	/// The SDK asks this before displaying. Returning true lets every interstitial show.
	/// </summary>
	bool shouldDisplayInterstitial(CBLocation location)
	{
		Debug.Log("shouldDisplayInterstitial: " + location);
		return true;
	}
	
	void didDisplayInterstitial(CBLocation location)
	{
		Debug.Log("didDisplayInterstitial: " + location);
	}
	
	void didFailToLoadMoreApps(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("didFailToLoadMoreApps: {0} at location: {1}", error, location));
	}
	
	void didDismissMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("didDismissMoreApps at location: {0}", location));
	}
	
	void didCloseMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("didCloseMoreApps at location: {0}", location));
	}
	
	void didClickMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("didClickMoreApps at location: {0}", location));
	}
	
	void didCacheMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("didCacheMoreApps at location: {0}", location));
	}
	
	bool shouldDisplayMoreApps(CBLocation location)
	{
		Debug.Log(string.Format("shouldDisplayMoreApps at location: {0}", location));
		return true;
	}
	
	void didDisplayMoreApps(CBLocation location)
	{
		Debug.Log("didDisplayMoreApps: " + location);
	}
	
	void didFailToRecordClick(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("didFailToRecordClick: {0} at location: {1}", error, location));
	}
	
	void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("didFailToLoadRewardedVideo: {0} at location {1}", error, location));
	}
	
	void didDismissRewardedVideo(CBLocation location)
	{
		Debug.Log("didDismissRewardedVideo: " + location);
	}
	
	void didCloseRewardedVideo(CBLocation location)
	{
		Debug.Log("didCloseRewardedVideo: " + location);
	}
	
	void didClickRewardedVideo(CBLocation location)
	{
		Debug.Log("didClickRewardedVideo: " + location);
	}
	
	void didCacheRewardedVideo(CBLocation location)
	{
		Debug.Log("didCacheRewardedVideo: " + location);
	}
	
	bool shouldDisplayRewardedVideo(CBLocation location)
	{
		Debug.Log("shouldDisplayRewardedVideo: " + location);
		return true;
	}
	
	/// <summary>
	/// The reward amount comes from the SDK and is only logged; nothing here credits it to the
	/// player.
	/// </summary>
	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		Debug.Log(string.Format("didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
	}
	
	void didDisplayRewardedVideo(CBLocation location)
	{
		Debug.Log("didDisplayRewardedVideo: " + location);
	}
	
	void didCacheInPlay(CBLocation location)
	{
		Debug.Log("didCacheInPlay called: " + location);
	}
	
	void didFailToLoadInPlay(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("didFailToLoadInPlay: {0} at location: {1}", error, location));
	}
	
	void didPauseClickForConfirmation()
	{
		Debug.Log("didPauseClickForConfirmation called");
	}
	
	void willDisplayVideo(CBLocation location)
	{
		Debug.Log("willDisplayVideo: " + location);
	}
	
	#endregion
}
