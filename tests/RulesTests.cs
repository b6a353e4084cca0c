/*
 * Checks timed menu animation, the game dictionary and the rotation of interstitial ads between
 * networks. Every test calls Start and then calls CommonFunc or waits on frames. It reads values,
 * prefs, transforms and printed service output.
 */
using UnityEngine;
using Xunit;
using static Game;

public class RulesTests
{
	[Fact]
	public void G14_TurntableTurnsAndTheTitleShakes()
	{
		Start();
		Wait(1);
		// One second turns the turntable by about 20°.
		Assert.InRange(Find("turntable").transform.localEulerAngles.y, 19, 21);
		Wait(0.5f);
		// The title moves up to 2.3 at 1.5 s and back down by 2 s.
		Assert.InRange(Local("homepop/title").y, 2.1f, 2.2f);
		Wait(0.5f);
		Assert.Equal(2.3f, Local("homepop/title").y, 1);
		Wait(0.5f);
		Assert.InRange(Local("homepop/title").y, 2.1f, 2.2f);
	}

	[Fact]
	public void D1_LockFlagsAndPricesWriteThroughAndTweenDataTypes()
	{
		Start();
		Assert.Equal("100000", CommonFunc.getGameDictionaryData("car4price"));
		Assert.Equal("75500", CommonFunc.getGameDictionaryData("level19uprice"));
		// A change through the dictionary is also written to PlayerPrefs under the same key.
		CommonFunc.changeGameDictionary("car3locked", "no");
		Assert.Equal("no", CommonFunc.getGameDictionaryData("car3locked"));
		Assert.Equal("no", PlayerPrefs.GetString("car3locked"));
		Assert.Equal(TweenType.TweenPosition, new TweenPositionObject().tweenType);
		Assert.Equal(TweenType.TweenRotation, new TweenRotationObject().tweenType);
		Assert.Equal(TweenType.TweenAlpha, new TweenAlphaObject().tweenType);
	}

	[Fact]
	public void G6_AdTurnsAlternateBetweenTheNetworks()
	{
		Start();
		Printed();
		// Each call moves AdTurn on, so the networks take turns: AdMob is requested, then AdMob is
		// shown and Chartboost cached, then Chartboost is shown.
		CommonFunc.showTurnAds();
		Assert.Equal(1, CommonFunc.AdTurn);
		Assert.Contains("AdMob: interstitial YOUR_ADMOB_INTERSTITIAL_ID requested", Printed());
		CommonFunc.showTurnAds();
		string second = Printed();
		Assert.Contains("AdMob: interstitial YOUR_ADMOB_INTERSTITIAL_ID shown", second);
		Assert.Contains("Chartboost: interstitial cached", second);
		CommonFunc.showTurnAds();
		Assert.Contains("Chartboost: interstitial shown", Printed());
		Application.platform = RuntimePlatform.OSXEditor;
		// Off Android, a turn prints nothing at all.
		CommonFunc.showTurnAds();
		Assert.Equal("", Printed());
	}
}
