// Stand-in for the Leadbolt SDK (AppTrackerUnitySDK): a module cached per placement, shown by loadModule.
using System;
using System.Collections.Generic;

namespace AppTrackerUnitySDK
{
	public static class AppTrackerAndroid
	{
		static readonly Dictionary<string, bool> cached = new Dictionary<string, bool>();

		public static void startSession(string appKey) => Console.WriteLine("Leadbolt: startSession " + appKey);

		public static void loadModuleToCache(string placement) => cached[placement] = AdStandIn.load("Leadbolt", "loadModuleToCache " + placement);

		public static bool isAdReady(string placement) => cached.GetValueOrDefault(placement);

		public static void loadModule(string placement)
		{
			AdStandIn.show("Leadbolt", placement);
			cached[placement] = false;
		}
	}
}
