// Stand-in for the AdMob SDK (GoogleMobileAds.Api): a load makes the ad ready, a show prints it and uses it up.
namespace GoogleMobileAds.Api
{
	public enum AdSize { SmartBanner }

	public enum AdPosition { Top }

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdSize size;
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.size = size;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			if (AdStandIn.load("AdMob", "load banner " + adUnitId))
				AdStandIn.show("AdMob", "banner " + size + " at " + position);
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

		public void LoadAd(AdRequest request) => loaded = AdStandIn.load("AdMob", "load interstitial " + adUnitId);

		public bool IsLoaded() => loaded;

		public void Show()
		{
			AdStandIn.show("AdMob", "interstitial " + adUnitId);
			loaded = false;
		}
	}
}
