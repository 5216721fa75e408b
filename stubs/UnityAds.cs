// Stand-in for Unity Ads (UnityEngine.Advertisements): Initialize loads the default placement's video, Show plays it
// if it is ready and uses it up.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool ready;

		public static bool isSupported => true;

		public static void Initialize(string gameId) => ready = AdStandIn.load("UnityAds", "Initialize " + gameId);

		public static bool IsReady() => ready;

		public static void Show()
		{
			if (ready)
				AdStandIn.show("UnityAds", "video");
			ready = false;
		}
	}
}
