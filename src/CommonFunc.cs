/*
 * Keeps a static, process-wide table of lock flags and prices for levels and cars, and mirrors
 * that table's lock flags into PlayerPrefs. It also holds the Android ad helpers. At startup,
 * savePlayerData writes the default lock flags only for keys PlayerPrefs lacks, and getPlayerData
 * then copies every stored flag back into the table. changeGameDictionary updates the table and
 * PlayerPrefs together. Prices are never persisted and always come from the initializer.
 * showTurnAds alternates between two ad paths using the shared AdTurn value.
 */
using UnityEngine;
using System.Collections.Generic;
using ChartboostSDK;

public class CommonFunc: MonoBehaviour {

	/// <summary>
	/// These counts bound the loops in savePlayerData and getPlayerData. If they exceed the
	/// levelNlocked or carNlocked entries below, savePlayerData's lookup throws
	/// KeyNotFoundException.
	/// </summary>
	public static int totallevels = 20;
	public static int totalcars = 5;
	
	/// <summary>
	/// Holds only 0 or 1 and is flipped on each Android call to showTurnAds.
	/// </summary>
	public static int AdTurn = 0;
	
	static string AdMobBannerId = "YOUR_ADMOB_BANNER_ID";
	static string AdMobInterstitialId = "YOUR_ADMOB_INTERSTITIAL_ID";

	public static string HighScoresId = "YOUR_LEADERBOARD_ID";
	/// <summary>
	/// Keys are built as "level{i}locked", "level{i}price", "level{i}uprice", "car{i}locked" and
	/// "car{i}price", with string values that callers parse. Only level0 and car0 start unlocked,
	/// and there is no car0price key.
	/// </summary>
	static Dictionary<string, string> gameDictionary = new Dictionary<string, string> 
	{
		{"level0locked","no"},{"level1locked","yes"},{"level2locked","yes"},{"level3locked","yes"},{"level4locked","yes"},
		{"level5locked","yes"},{"level6locked","yes"},{"level7locked","yes"},{"level8locked","yes"},{"level9locked","yes"},
		{"level10locked","yes"},{"level11locked","yes"},{"level12locked","yes"},{"level13locked","yes"},{"level14locked","yes"},
		{"level15locked","yes"},{"level16locked","yes"},{"level17locked","yes"},{"level18locked","yes"},{"level19locked","yes"},
		
		{"level0price","500"},{"level1price","1500"},{"level2price","3500"},{"level3price","5500"},{"level4price","8500"},
		{"level5price","11000"},{"level6price","13000"},{"level7price","15000"},{"level8price","17000"},{"level9price","19000"},
		{"level10price","22000"},{"level11price","25000"},{"level12price","28000"},{"level13price","33000"},{"level14price","38000"},
		{"level15price","43000"},{"level16price","50000"},{"level17price","60000"},{"level18price","70000"},{"level19price","80000"},
		
		{"level0uprice","500"},{"level1uprice","1000"},{"level2uprice","3000"},{"level3uprice","5000"},{"level4uprice","7500"},
		{"level5uprice","9500"},{"level6uprice","10500"},{"level7uprice","12000"},{"level8uprice","15000"},{"level9uprice","16500"},
		{"level10uprice","19000"},{"level11uprice","22000"},{"level12uprice","25000"},{"level13uprice","30000"},{"level14uprice","34000"},
		{"level15uprice","40000"},{"level16uprice","45000"},{"level17uprice","55000"},{"level18uprice","65000"},{"level19uprice","75500"},
		
		{"car0locked","no"},{"car1locked","yes"},{"car2locked","yes"},{"car3locked","yes"},{"car4locked","yes"},
		{"car1price","15000"},{"car2price","40000"},{"car3price","75000"},{"car4price","100000"}

	};

	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException for an unknown key instead of returning
	/// null. GamePlay.LevelClear float.Parses the "price" entries it reads here.
	/// </summary>
	public static string getGameDictionaryData(string levelKey)
	{
		return gameDictionary[levelKey];
	}
	
	/// <summary>
	/// Remove followed by Add replaces an existing key or inserts a new one. The PlayerPrefs write
	/// makes the change survive a restart, which getPlayerData relies on.
	/// </summary>
	public static void changeGameDictionary(string key,string val)
	{
		gameDictionary.Remove(key);
		gameDictionary.Add(key,val);

		PlayerPrefs.SetString(key,val);
	}
	
	/// <summary>
	/// True only for LAN/Wi-Fi or carrier data reachability. This reports the device's network
	/// state, not whether a server actually answers.
	/// </summary>
	public static bool CheckInternetConnection()
	{
		return Application.internetReachability==NetworkReachability.ReachableViaLocalAreaNetwork||Application.internetReachability==NetworkReachability.ReachableViaCarrierDataNetwork;
	}
	
	/// <summary>
	/// Keys already in PlayerPrefs are skipped, so unlocks a player earned are not reset to the
	/// defaults on later launches.
	/// </summary>
	public static void savePlayerData()
	{

		for(int i=0;i<totallevels;i++)
		{
			if(!PlayerPrefs.HasKey("level"+i.ToString()+"locked"))
			{
				PlayerPrefs.SetString("level"+i.ToString()+"locked",gameDictionary["level"+i.ToString()+"locked"]);
			}
		}
		for(int i=0;i<totalcars;i++)
		{
			if(!PlayerPrefs.HasKey("car"+i.ToString()+"locked"))
			{
				PlayerPrefs.SetString("car"+i.ToString()+"locked",gameDictionary["car"+i.ToString()+"locked"]);
			}
		}
	}

	/// <summary>
	/// Must run after savePlayerData, because PlayerPrefs.GetString returns an empty string for a
	/// missing key, and that empty string would replace the default flag.
	/// </summary>
	public static void getPlayerData()
	{

		for(int i=0;i<totallevels;i++)
		{
			gameDictionary.Remove("level"+i.ToString()+"locked");
			gameDictionary.Add("level"+i.ToString()+"locked",PlayerPrefs.GetString("level"+i.ToString()+"locked"));
		}
		for(int i=0;i<totalcars;i++)
		{
			gameDictionary.Remove("car"+i.ToString()+"locked");
			gameDictionary.Add("car"+i.ToString()+"locked",PlayerPrefs.GetString("car"+i.ToString()+"locked"));
		}
	}


	/// <summary>
	/// Does nothing on any platform except Android.
	/// </summary>
	public static void showbanner()
	{
		if(Application.platform==RuntimePlatform.Android)
		{
			AdMobAndroid.createBanner(AdMobBannerId,AdMobAndroidAd.smartBanner, AdMobAdPlacement.TopCenter);
		}
	}
	
	/// <summary>
	/// On the first call, Chartboost shows an interstitial and an AdMob interstitial is requested.
	/// On the next call, that requested AdMob ad is displayed and Chartboost caches one for the
	/// call after. Each network is therefore preloaded while the other one shows.
	/// </summary>
	public static void showTurnAds()
	{
		if(Application.platform==RuntimePlatform.Android)
		{
			
			if(AdTurn==0)
			{
				AdTurn = 1;
				Chartboost.showInterstitial(CBLocation.Default);
				AdMobAndroid.requestInterstital(AdMobInterstitialId);

			}
			else if(AdTurn==1)
			{
				AdTurn = 0;
				AdMobAndroid.displayInterstital();
				Chartboost.cacheInterstitial (CBLocation.Default);
			}

		}
		
	}

}
