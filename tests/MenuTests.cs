/*
 * Checks the menu scene: first-run defaults, saved choices, sign-in, settings panels, sound and
 * music, control layout, garage browsing and buying, shop, links, rewarded ads and the back key.
 * Each test calls Start with the prefs it needs and then taps by path. It reads saved prefs, audio
 * state, popup positions and the service messages caught by Printed.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using static Game;

public class MenuTests
{
	[Fact]
	public void M1_FirstRunWritesDefaultsAndStartsTheMenu()
	{
		// With an empty prefs file the menu is expected to write defaults, with level 0 open and
		// car 4 locked.
		Start();
		Assert.Equal(1, PlayerPrefs.GetInt("ismusic"));
		Assert.Equal("no", PlayerPrefs.GetString("level0locked"));
		Assert.Equal("yes", PlayerPrefs.GetString("car4locked"));
		Assert.True(Active("turntable/car0"));
		Assert.True(Find("music").audio.isPlaying);
		Assert.IsType<GooglePlayGames.PlayGamesPlatform>(Social.Active);
		string printed = Printed();
		Assert.Contains("AdMob: smartBanner banner", printed);
		Assert.Contains("Authentication successful", printed);
	}

	[Fact]
	public void M1_SavedChoicesAndProgressAreKept()
	{
		// Music choice 1 is expected to play the music1 clip, and allsnd 0 mutes the listener and
		// turns the sound-off button yellow.
		Start(("playercash", 1200f), ("playercar", 2), ("car2locked", "no"), ("music", 1), ("allsnd", 0), ("level3locked", "no"));
		Assert.Equal("1200", Text("tmcashhome"));
		Assert.Equal("1200", Text("tmcash"));
		Assert.True(Active("turntable/car2"));
		Assert.Equal("music1", Find("music").audio.clip.name);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal(Color.yellow, Find("btnAllsndoff").GetComponent<TextMesh>().color);
		Assert.Equal("no", CommonFunc.getGameDictionaryData("level3locked"));
		Assert.Equal("yes", PlayerPrefs.GetString("level4locked"));
		Tap("btnPlay");
		Tap("btnStart");
		Assert.Equal("Level", Application.loadedLevelName);
		Assert.True(Find("music").audio.isPlaying);
	}

	[Fact]
	public void M1_SignInNeedsANetworkRoute()
	{
		Start();
		// Set after Start, and the Menu is then reloaded so the next sign-in attempt sees no
		// network route.
		Engine.reachability = NetworkReachability.NotReachable;
		Application.LoadLevel("Menu");
		// Clears the first load's output so only the reload's output is checked.
		Printed();
		Wait(0.05f);
		Assert.DoesNotContain("Authentication", Printed());
	}

	[Fact]
	public void M2_SettingsOpenSwitchPanelsAndClose()
	{
		Start();
		Tap("btnSetting");
		Wait(1.1f);
		Assert.Equal(0, Local("settingpop").y);
		// While settings are shown, the home panel sits at y = -2; after Back it returns to 0 and
		// settings to 13.
		Assert.Equal(-2, Local("homepop").y);
		Tap("btnControl");
		Wait(1.1f);
		Assert.Equal(0, Local("insettingpop").x);
		Tap("btnSnd");
		Wait(1.1f);
		// The sound and control panels sit side by side, so switching slides the inner panel 15
		// along x.
		Assert.Equal(-15, Local("insettingpop").x);
		Tap("btnBacksetting");
		Wait(1.6f);
		Assert.Equal(13, Local("settingpop").y);
		Assert.Equal(0, Local("homepop").y);
	}

	[Fact]
	public void M3_SoundCarSoundAndMusicAreSwitchedAndSaved()
	{
		Start();
		Tap("btnAllsndoff");
		Wait(0.6f);
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("sndOff", Find("icnsnd").renderer.material.name);
		Assert.Equal(5, Local("allsndline").x);
		Tap("btnAllsndon");
		Assert.Equal(1, AudioListener.volume);
		Tap("btnCarsndoff");
		Assert.Equal(0, PlayerPrefs.GetInt("carsnd"));
		Tap("musiclist/2");
		Assert.Equal("music2", Find("music").audio.clip.name);
		Assert.Equal(2, PlayerPrefs.GetInt("music"));
		// The chosen track is marked yellow and goes back to white once music is turned off.
		Assert.Equal(Color.yellow, Find("musiclist/2").GetComponent<TextMesh>().color);
		Tap("btnMusicoff");
		Assert.False(Find("music").audio.isPlaying);
		Assert.Equal(0, PlayerPrefs.GetInt("ismusic"));
		Assert.Equal(Color.white, Find("musiclist/2").GetComponent<TextMesh>().color);
	}

	[Fact]
	public void M4_ControlLayoutMovesTheMarkerAndIsSaved()
	{
		Start();
		Tap("controllist/3");
		Assert.True(Active("controllist/3/yes"));
		Assert.False(Active("controllist/0/yes"));
		Assert.Equal(3, PlayerPrefs.GetInt("control"));
	}

	[Fact]
	public void M5_GarageBrowsesCarsThroughTheFade()
	{
		Start();
		Tap("btnPlay");
		Wait(1.1f);
		Assert.Equal(-0.5f, Local("garagepop").y);
		Assert.True(Active("btnStart"));
		Tap("btnNextcar");
		// During the 0.6 s fade the browse buttons do not take touches.
		Assert.False(Find("btnPrevcar").collider.enabled);
		Wait(0.6f);
		Assert.True(Active("turntable/car1"));
		Assert.False(Active("turntable/car0"));
		// Car 1 is locked, so Buy with its 15000 price shows in place of Start.
		Assert.True(Active("btnBuy"));
		Assert.Equal("$ 15000", Text("carprice"));
		Tap("btnPrevcar");
		Wait(0.6f);
		Assert.True(Active("btnStart"));
		Tap("btnPrevcar");
		Wait(0.6f);
		Assert.True(Active("turntable/car0"));
		Tap("btnBackgarage");
		Wait(1.1f);
		Assert.Equal(0, Local("homepop").y);
	}

	[Fact]
	public void M6_BuyingACarDeductsItsPriceOrOpensTheFailPopup()
	{
		Start(("playercash", 20000f));
		Tap("btnPlay");
		Tap("btnNextcar");
		Wait(0.6f);
		Tap("btnBuy");
		Wait(0.6f);
		// 20000 - 15000 leaves 5000, which is too little for car 2, so the second Buy opens the
		// fail popup and car 2 stays locked.
		Assert.Equal(5000, PlayerPrefs.GetFloat("playercash"));
		Assert.Equal("no", PlayerPrefs.GetString("car1locked"));
		Assert.True(Active("btnStart"));
		Tap("btnNextcar");
		Wait(0.6f);
		Tap("btnBuy");
		Wait(1.1f);
		Assert.Equal(0, Local("failcarbuy").y);
		Assert.False(Find("btnStart").collider.enabled);
		Assert.Equal("yes", PlayerPrefs.GetString("car2locked"));
		Tap("btnBackfail");
		Wait(1.1f);
		Assert.Equal(15, Local("failcarbuy").y);
		Assert.True(Find("btnNextcar").collider.enabled);
	}

	[Fact]
	public void M7_StartSavesTheChosenCarAndLoadsTheLevels()
	{
		Start(("car1locked", "no"));
		Tap("btnPlay");
		Tap("btnNextcar");
		Wait(0.6f);
		Tap("btnStart");
		Assert.Equal(1, PlayerPrefs.GetInt("playercar"));
		Assert.Equal("Level", Application.loadedLevelName);
	}

	[Fact]
	public void M8_ShopShowsProductsOrTheConnectionMessage()
	{
		Start();
		// The shop message depends on reachability: with a route it lists products or says there
		// are none, and without one it shows the error.
		Engine.reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Tap("btnShop");
		Assert.True(Active("popupStoreMessage"));
		Assert.Contains("No products", Text("tmStoreMsg"));
		Assert.False(Find("btnPlay").collider.enabled);
		Tap("btnBackstore");
		Assert.False(Active("popupStoreMessage"));
		Assert.True(Find("btnPlay").collider.enabled);
		Billing.addProduct(new BillingProduct { title = "Cash pack", price = "$0.99" });
		Tap("btnShop");
		// Each product shows as its title, two spaces, then its price.
		Assert.Contains("Cash pack  $0.99", Text("tmStoreMsg"));
		Tap("btnBackstore");
		Engine.reachability = NetworkReachability.NotReachable;
		Tap("btnShop");
		Assert.StartsWith("Error! Store needs", Text("tmStoreMsg"));
	}

	[Fact]
	public void M9_M10_LeaderboardAndLinks()
	{
		Start();
		Printed();
		Tap("btnHighscore");
		Tap("btnRate");
		Tap("btnYoutube");
		string printed = Printed();
		Assert.Contains("Play Games: leaderboard YOUR_LEADERBOARD_ID", printed);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.taldeto.smrush", printed);
		Assert.Contains("OpenURL: https://www.youtube.com/", printed);
	}

	[Fact]
	public void M11_FreeCashFromUnityAdsThenChartboostElseTheNotice()
	{
		Start(("playercash", 100f));
		Tap("btnVideoad");
		// 100 + 500 = 600 from the first video.
		Assert.Equal(600, PlayerPrefs.GetFloat("playercash"));
		Assert.Equal("600", Text("tmcashhome"));
		// With the first network not ready, the reward comes through the fallback network instead.
		Advertisement.ready = false;
		Tap("btnVideoad");
		Assert.Equal(1100, PlayerPrefs.GetFloat("playercash"));
		Assert.Contains("Chartboost: rewarded video shown", Printed());
		// The third tap gives nothing, and the notice blocks the menu for about 2 s.
		Tap("btnVideoad");
		Assert.Equal(1100, PlayerPrefs.GetFloat("playercash"));
		Assert.True(Active("adfail"));
		Assert.False(Find("btnPlay").collider.enabled);
		Wait(2.1f);
		Assert.False(Active("adfail"));
		Assert.True(Find("btnPlay").collider.enabled);
	}

	[Fact]
	public void M12_BackKeyQuits()
	{
		Start();
		Engine.SetKey(KeyCode.Escape, true);
		Wait(0.1f);
		// Holding Escape alone does not quit; the quit comes only after the key is released.
		Assert.False(Engine.quit);
		Engine.SetKey(KeyCode.Escape, false);
		Wait(0.1f);
		Assert.True(Engine.quit);
	}
}
