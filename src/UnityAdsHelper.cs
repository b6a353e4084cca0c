using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a Unity Ads video for the menu's free cash; only a finished video is rewarded.
/// </summary>
public class UnityAdsHelper : MonoBehaviour {

	public static void showVideoAd () {
		ShowOptions options = new ShowOptions ();
		options.resultCallback = handleShowResult;
		Advertisement.Show ("rewardedVideoZone", options);
	}

	static void handleShowResult (ShowResult result) {
		if (result == ShowResult.Finished) {
			((Menu)FindObjectOfType (typeof(Menu))).addRewardcash ();
		} else {
			Debug.Log ("Video " + result + ", no reward");
		}
	}
}
