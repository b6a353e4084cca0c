// Stand-in for the Unity Ads service (not rebuilt): ready unless a test says otherwise, and every
// video it shows runs to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;

		public static bool isReady() { return ready; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Console.WriteLine("Unity Ads: video " + zoneId + " shown");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
