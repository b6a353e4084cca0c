// Stand-in for the AdMob Android plugin (the ad service is not rebuilt): prints the banner it
// would show, and shows a requested interstitial once.
using System;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { TopCenter }

public static class AdMobAndroid
{
	static string interstitial;

	public static void createBanner(string unitId, AdMobAndroidAd type, AdMobAdPlacement placement)
	{
		Console.WriteLine("AdMob: " + type + " banner " + unitId + " at " + placement);
	}

	public static void requestInterstital(string unitId)
	{
		interstitial = unitId;
		Console.WriteLine("AdMob: interstitial " + unitId + " requested");
	}

	public static void displayInterstital()
	{
		Console.WriteLine(interstitial != null ? "AdMob: interstitial " + interstitial + " shown" : "AdMob: no interstitial loaded");
		interstitial = null;
	}
}
