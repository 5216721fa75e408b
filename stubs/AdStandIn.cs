// Shared by the ad stand-ins (no network): NO_FILL names the networks (chartboost, leadbolt, admob, unityads) whose
// cache and load calls find no ad. It is read at each call.
using System;

static class AdStandIn
{
	/// <summary>Prints the call and answers whether an ad was found.</summary>
	internal static bool load(string network, string call)
	{
		bool fill = !(Environment.GetEnvironmentVariable("NO_FILL") ?? "").Contains(network.ToLowerInvariant());
		Console.WriteLine(network + ": " + call + (fill ? "" : " - no fill"));
		return fill;
	}

	internal static void show(string network, string ad) => Console.WriteLine(network + " shows " + ad);
}
