// Stand-in for the Chartboost ad service (not rebuilt): it keeps which ads are cached, shows a
// cached one once, prints each call, and completes every rewarded video it shows.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		static HashSet<CBLocation> interstitials = new HashSet<CBLocation>(), videos = new HashSet<CBLocation>();

		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void cacheInterstitial(CBLocation location)
		{
			interstitials.Add(location);
			Console.WriteLine("Chartboost: interstitial cached");
		}

		public static void showInterstitial(CBLocation location)
		{
			Console.WriteLine(interstitials.Remove(location) ? "Chartboost: interstitial shown" : "Chartboost: no interstitial cached");
		}

		public static void cacheRewardedVideo(CBLocation location)
		{
			videos.Add(location);
			Console.WriteLine("Chartboost: rewarded video cached");
		}

		public static bool hasRewardedVideo(CBLocation location)
		{
			Console.WriteLine("Chartboost: rewarded video " + (videos.Contains(location) ? "ready" : "not cached"));
			return videos.Contains(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (!videos.Remove(location))
			{
				Console.WriteLine("Chartboost: no rewarded video cached");
				return;
			}
			Console.WriteLine("Chartboost: rewarded video shown");
			if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 0);
		}
	}
}
