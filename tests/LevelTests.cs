/*
 * Checks the level select scene: rewards, locks, cash, paging, starting a level and buying one.
 * ToLevels reaches the scene the way a player does, through the menu and the garage's Start, with
 * the given prefs saved first. Each test then taps level buttons and reads text, active flags,
 * popup positions and saved prefs.
 */
using UnityEngine;
using Xunit;
using static Game;

public class LevelTests
{
	static void ToLevels(params (string key, object value)[] prefs)
	{
		Start(prefs);
		Tap("btnPlay");
		Tap("btnStart");
		Wait(0.05f);
	}

	[Fact]
	public void L1_LevelsShowRewardLockAndCash()
	{
		// Levels 0 and 2 are open, level 0 by default and level 2 from the pref, while level 1
		// stays locked between them.
		ToLevels(("playercash", 700f), ("level2locked", "no"));
		Assert.Equal("Level", Application.loadedLevelName);
		Assert.Equal("500", Text("levelObj/0/earnValue"));
		Assert.Equal("80000", Text("levelObj/19/earnValue"));
		Assert.True(Active("levelObj/0/unlock"));
		Assert.False(Active("levelObj/0/lock"));
		Assert.True(Active("levelObj/1/lock"));
		Assert.True(Active("levelObj/2/unlock"));
		Assert.Equal("700", Text("playercash"));
	}

	[Fact]
	public void L2_NextAndPrevPageTheLevels()
	{
		ToLevels();
		Tap("btnNext");
		Wait(1.1f);
		// One page moves the level strip by 18 to the left, and Prev moves it back to 0.
		Assert.Equal(-18, Local("levelObj").x);
		Tap("btnPrev");
		Wait(1.1f);
		Assert.Equal(0, Local("levelObj").x);
	}

	[Fact]
	public void L3_AnUnlockedLevelStartsTheGame()
	{
		ToLevels(("level4locked", "no"));
		Tap("levelObj/4");
		Wait(0.05f);
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.Equal(4, LevelSelection.levelnumber);
		Assert.True(Active("Level5"));
		Assert.False(Active("Level1"));
	}

	[Fact]
	public void L4_ALockedLevelIsBoughtWithEnoughCash()
	{
		ToLevels(("playercash", 1200f));
		Tap("levelObj/1");
		Wait(1.1f);
		Assert.Equal(0, Local("askPop").y);
		// The price of level 1 is 1000, so 1200 leaves 200 once Yes is tapped.
		Assert.Equal("$ 1000 cash.", Text("cashUnlock"));
		Assert.True(Active("btnYes"));
		// The paging buttons stop taking touches while the purchase popup is open.
		Assert.False(Find("btnNext").collider.enabled);
		Tap("btnYes");
		Assert.Equal(13, Local("askPop").y);
		Assert.Equal(200, PlayerPrefs.GetFloat("playercash"));
		Assert.Equal("200", Text("playercash"));
		Assert.Equal("no", PlayerPrefs.GetString("level1locked"));
		Assert.True(Active("levelObj/1/unlock"));
		Assert.True(Find("btnNext").collider.enabled);
	}

	[Fact]
	public void L4_TooLittleCashShowsTheWarningAndBackCloses()
	{
		// 900 is below the 1000 price, so the warning shows instead of Yes and nothing is spent or
		// unlocked.
		ToLevels(("playercash", 900f));
		Tap("levelObj/1");
		Assert.False(Active("btnYes"));
		Assert.True(Active("warning"));
		Tap("btnBacklevel");
		Assert.Equal(13, Local("askPop").y);
		Assert.True(Find("btnNext").collider.enabled);
		Assert.Equal(900, PlayerPrefs.GetFloat("playercash"));
		Assert.Equal("yes", PlayerPrefs.GetString("level1locked"));
	}

	[Fact]
	public void L5_BackReturnsToTheMenu()
	{
		ToLevels();
		Tap("btnBack");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.True(Active("homepop"));
	}
}
