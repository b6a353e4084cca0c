/*
 * Drives the GamePlay scene through the Game helpers and checks the results of driving, pausing,
 * settings, cameras, zones, the finish, failing and ads. Most tests call Drive and then move the
 * car with Place or held buttons. They let frames run with Wait and read back positions, statics,
 * saved prefs and the printed output of the services.
 */
using UnityEngine;
using Xunit;
using static Game;

public class GamePlayTests
{
	/// <summary>
	/// Teleports the car and clears its velocity, so the new spot is reached without carried
	/// momentum; 0.46 lies inside the 0.3–0.6 height the driving test accepts.
	/// </summary>
	static void Place(float x, float z)
	{
		Player.transform.position = new Vector3(x, 0.46f, z);
		Player.rigidbody.velocity = Vector3.zero;
	}

	[Fact]
	public void G1_TheChosenCarLevelAndControlsAreSetUp()
	{
		// Level index 3 shows as Level4 with the label "4"; control 3 selects the control3 layout
		// and its marker in the settings list.
		Drive(3, ("playercar", 1), ("car1locked", "no"), ("level3locked", "no"), ("control", 3));
		Assert.True(Active("player1"));
		Assert.False(Active("player0"));
		Assert.True(Active("Level4"));
		Assert.Equal("4", Text("tmlevenumber"));
		Assert.StartsWith("sky", Find("Level4/skybox").renderer.material.name);
		Assert.True(Active("control3"));
		Assert.True(Active("camGUI/settingpop/insettingpop/controllist/3/yes"));
		Assert.Equal(new Vector3(7.2f, -1.8f, 0), Local("control3/btnAcce"));
		Assert.Equal(new Vector3(-7.4f, -3.5f, 0), Local("control3/btnLeft"));
		Assert.Equal(0.3f, Menu.musicplay.volume);
		Assert.Equal(0.7f, Player.audio.volume);
	}

	[Fact]
	public void G1_ButtonsArePlacedByTheScreenAspect()
	{
		Drive();
		// Only the width changes, and the scene is reloaded so the layout is computed again:
		// 1024x720 and 1190x720 each give their own accelerator x.
		Screen.width = 1024;
		Application.LoadLevel("GamePlay");
		Wait(0.05f);
		Assert.Equal(new Vector3(6.5f, -4, 0), Local("control0/btnAcce"));
		Assert.Equal(6.7f, Local("btnPause").x);
		Screen.width = 1190;
		Application.LoadLevel("GamePlay");
		Wait(0.05f);
		Assert.Equal(new Vector3(6, -4, 0), Local("control0/btnAcce"));
	}

	[Fact]
	public void G2_AccelerateIdleAndBrake()
	{
		Drive();
		Down("btnAcce");
		Wait(2);
		Assert.True(Player.transform.position.z > 2);
		Assert.True(Player.audio.isPlaying);
		Assert.InRange(Player.transform.position.y, 0.3f, 0.6f);
		Up("btnAcce");
		// Speed is taken right after release, so the later check shows coasting slows the car.
		float speed = Player.rigidbody.velocity.z;
		Wait(1);
		Assert.True(Player.rigidbody.velocity.z < speed);
		Down("btnBreak");
		// Holding brake for 4 s is expected to pass through a stop into reverse, below -1 on z.
		Wait(4);
		Assert.True(Player.rigidbody.velocity.z < -1);
		Up("btnBreak");
	}

	[Fact]
	public void G2_SteeringByButtonsTiltAndArrowKeys()
	{
		Drive(0, ("control", 2));
		Down("btnAcce");
		Down("btnLeft");
		Wait(2);
		Assert.True(Player.transform.position.x < -0.5f);
		// The second Drive starts over with fresh statics and prefs, so the buttons pressed in the
		// first part belong to the earlier run.
		Drive();
		// A tilt of 0.3 on x is expected to steer right, which the test checks as steering input
		// above 0.7.
		Input.acceleration = new Vector3(0.3f, -0.95f, 0);
		Engine.SetKey(KeyCode.UpArrow, true);
		Wait(2);
		Assert.True(Player.transform.position.z > 2);
		Assert.True(Player.transform.position.x > 0.5f);
		Assert.True(Player.GetComponent<Car>().steeringInput > 0.7f);
		// Switching to the editor platform is followed by an exact -1 from the left arrow key.
		Application.platform = RuntimePlatform.OSXEditor;
		Engine.SetKey(KeyCode.LeftArrow, true);
		Wait(0.1f);
		Assert.Equal(-1, Player.GetComponent<Car>().steeringInput);
	}

	[Fact]
	public void G2_MotorSpeedStaysWithinItsLimits()
	{
		Drive();
		Car car = Player.GetComponent<Car>();
		Engine.SetKey(KeyCode.UpArrow, true);
		// 12 s is 720 frames, long enough for the motor speed to reach its limit; 1.02 leaves a
		// small margin over full input.
		Wait(12);
		Assert.InRange(car.motorSpeed, 5, car.maxMotorSpeed);
		Assert.InRange(car.motorInput, 0, 1.02f);
		Engine.SetKey(KeyCode.UpArrow, false);
		Wait(0.1f);
		Engine.SetKey(KeyCode.DownArrow, true);
		Wait(12);
		Assert.InRange(car.motorSpeed, -car.maxReverseSpeed - 1, -1);
	}

	[Fact]
	public void G3_PauseStopsTimeAndResumeGoesOn()
	{
		Drive();
		Down("btnAcce");
		Tap("btnPause");
		Assert.Equal(0, Time.timeScale);
		Assert.False(Player.audio.isPlaying);
		float z = Player.transform.position.z;
		// Frames still run while the time scale is 0, so the popups finish moving but the car's z
		// stays fixed.
		Wait(1.1f);
		Assert.Equal(0, Local("pausePop").y);
		Assert.Equal(-10, Local("playtimePop").y);
		Assert.Equal(z, Player.transform.position.z);
		Tap("btnResume");
		Wait(1.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(10, Local("pausePop").y);
		Assert.True(Player.transform.position.z > z);
	}

	[Fact]
	public void G4_InGameSettingsBlockDrivingAndChangeControls()
	{
		Drive();
		Tap("btnPause");
		Tap("btnSetting");
		Wait(1.1f);
		Assert.Equal(0, Local("settingpop").y);
		// While settings are open a press on the accelerator is expected to be refused.
		Assert.False(Engine.TouchDown(Find("btnAcce")));
		Tap("btnCarsndoff");
		Assert.Equal(0, Player.audio.volume);
		Assert.Equal(1, Menu.musicplay.volume);
		Tap("musiclist/1");
		Assert.Equal("music1", Menu.musicplay.clip.name);
		Tap("btnAllsndoff");
		Assert.Equal(0, AudioListener.volume);
		Tap("controllist/2");
		Assert.True(Active("control2"));
		Assert.False(Active("control0"));
		Assert.Equal(new Vector3(5.6f, -3.5f, 0), Local("control2/btnLeft"));
		Assert.Equal(2, PlayerPrefs.GetInt("control"));
		Tap("btnBacksetting");
		Tap("btnResume");
		Down("btnLeft");
		Assert.True(Player.GetComponent<Car>().isTurnLeft);
	}

	[Fact]
	public void G5_CameraSwitchesBetweenChaseAndMounted()
	{
		Drive(0, ("playercam", 1));
		// Each tap toggles and saves the mode: 1 parents the camera to the car at (0, 1.4, 0.2)
		// with following off, and 0 detaches it with following on.
		Tap("btnCamera");
		GameObject cam = Find("mainCamera");
		Assert.Same(Player.transform, cam.transform.parent);
		Assert.False(cam.GetComponent<SmoothFollow>().enabled);
		Assert.Equal(new Vector3(0, 1.4f, 0.2f), cam.transform.localPosition);
		Assert.Equal(1, PlayerPrefs.GetInt("playercam"));
		Tap("btnCamera");
		Assert.Null(cam.transform.parent);
		Assert.True(cam.GetComponent<SmoothFollow>().enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("playercam"));
	}

	[Fact]
	public void G6_HomeRestartLevelAndNextWithTheAdTurns()
	{
		Drive(19, ("level19locked", "no"));
		// Clears the start-up output so the later checks see only the ad calls of the buttons.
		Printed();
		Tap("levelClearPop/btnNext");
		Wait(0.05f);
		// Next on the last level (index 19) wraps to index 0, shown as Level1.
		Assert.Equal(0, LevelSelection.levelnumber);
		Assert.True(Active("Level1"));
		Tap("btnPause");
		Tap("pausePop/btnRestart");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("GamePlay", Application.loadedLevelName);
		Assert.DoesNotContain("interstitial", Printed());
		Tap("pausePop/btnHome");
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Contains("Chartboost: no interstitial cached", Printed());
		Tap("btnPlay");
		Tap("btnStart");
		Tap("levelObj/0");
		Wait(0.05f);
		Tap("levelfailPop/btnLevel");
		Assert.Equal("Level", Application.loadedLevelName);
		Assert.Contains("AdMob: interstitial YOUR_ADMOB_INTERSTITIAL_ID shown", Printed());
	}

	[Fact]
	public void G7_G11_TheFinishClearsTheLevel()
	{
		// Cash 100 plus the first level's reward of 500 gives the expected 600, and the score is
		// 1500.
		Drive(0, ("playercash", 100f));
		// The spot at z = 95 lies close enough to the finish that 2.5 s of acceleration reaches
		// it.
		Place(0, 95);
		Down("btnAcce");
		Wait(2.5f);
		Assert.Equal(0, Time.timeScale);
		Assert.True(GamePlay.gameOver);
		Assert.Equal(0, Local("levelClearPop").y);
		Assert.Equal("1500", Text("tmlevelscore"));
		Assert.Equal("500", Text("tmlevelcash"));
		Assert.Equal("600", Text("tmtotalcash"));
		Assert.Equal(600, PlayerPrefs.GetFloat("playercash"));
		Assert.Equal(1500, PlayerPrefs.GetFloat("score"));
		Assert.Equal("no", PlayerPrefs.GetString("level1locked"));
		Assert.False(Active("mapcam"));
		Assert.Contains("Play Games: score 1500 reported", Printed());
		Tap("levelClearPop/btnHighscore");
		Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: player 1500", Printed());
	}

	[Fact]
	public void G7_TheLastLevelAddsItsRewardAndUnlocksNothing()
	{
		Drive(19, ("level19locked", "no"), ("score", 1000f));
		// Calls LevelClear directly: score 1000 + 30000 = 31000, and with no cash saved the cash
		// becomes the 80000 reward.
		Find("scriptObject").GetComponent<GamePlay>().LevelClear();
		Assert.Equal(31000, PlayerPrefs.GetFloat("score"));
		Assert.Equal(80000, PlayerPrefs.GetFloat("playercash"));
		Assert.False(PlayerPrefs.HasKey("level20locked"));
	}

	[Fact]
	public void G8_G11_AFallFailsTheLevel()
	{
		Drive();
		Place(15, 10);
		while (!GamePlay.gameOver) Wait(0.1f);
		Assert.False(Player.GetComponent<Car>().enabled);
		Assert.Equal(10, Local("levelfailPop").y);
		Printed();
		// After 4.1 s more, the fail popup has slid from y = 10 to 0.
		Wait(4.1f);
		Assert.Equal(0, Local("levelfailPop").y);
		Assert.Contains("Chartboost", Printed());
		Tap("levelfailPop/btnHighscore");
		Assert.Contains("Play Games: leaderboard", Printed());
	}

	[Fact]
	public void G8_ABuildingCrashBlastsTheWheelsOff()
	{
		Drive();
		// This spot puts the car against a building, so one frame of contact is enough.
		Place(6.5f, 39);
		Wait(0.1f);
		Assert.True(GamePlay.gameOver);
		Transform wheel = Find("wheelFL").transform;
		Assert.Null(wheel.parent);
		Assert.NotNull(wheel.rigidbody);
		Wait(0.5f);
		Assert.True(wheel.position.y < 0);
	}

	[Fact]
	public void G9_SlowMotionZone()
	{
		Drive();
		Place(0, 58);
		Wait(0.1f);
		Assert.Equal(0.3f, Time.timeScale);
		Assert.True(Active("Level1/slowm/slowmotion"));
	}

	[Fact]
	public void G10_SaveZoneChangesHandlingAndRightsTheCarAfter3s()
	{
		Drive();
		Car car = Player.GetComponent<Car>();
		// The 5° roll is expected to survive 2.6 s in the zone and be gone after 3.2 s, while the
		// 90° yaw stays; the precision argument of 1 compares to one decimal place.
		Player.transform.rotation = Quaternion.Euler(0, 90, 5);
		Place(0, 30);
		Wait(0.1f);
		Assert.Equal(45, car.highSpeed);
		Assert.Equal(40, car.maxSteeringAngle);
		Wait(2.5f);
		Assert.Equal(5, Player.transform.eulerAngles.z, 1);
		Wait(0.6f);
		Assert.Equal(0, Player.transform.eulerAngles.z, 1);
		Assert.Equal(90, Player.transform.eulerAngles.y, 1);
		// Leaving the zone brings back the usual handling of 100 and 44.
		Place(0, 5);
		Wait(0.1f);
		Assert.Equal(100, car.highSpeed);
		Assert.Equal(44, car.maxSteeringAngle);
	}

	[Fact]
	public void G10_LeavingTheSaveZoneBefore3sRightsNothing()
	{
		Drive();
		Player.transform.rotation = Quaternion.Euler(0, 0, 5);
		Place(0, 30);
		Wait(2);
		// Leaving after 2 s must cancel the righting, so the roll is still 5° two seconds later.
		Place(0, 5);
		Wait(2);
		Assert.Equal(5, Player.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void G12_G13_CamerasFollowAndFpsShows()
	{
		Drive();
		Player.transform.rotation = Quaternion.Euler(0, 90, 0);
		Wait(1);
		// With the car turned to face +x, the chase camera is expected to settle behind it, beyond
		// x = -9.
		Assert.True(Find("mainCamera").transform.position.x < -9);
		Player.transform.rotation = Quaternion.identity;
		Down("btnAcce");
		Wait(3);
		Vector3 car = Player.transform.position;
		Vector3 chase = Find("mainCamera").transform.position;
		Assert.InRange(car.z - chase.z, 5, 11);
		Assert.InRange(chase.y, car.y + 1, car.y + 4);
		Assert.Equal(new Vector3(car.x, 600, car.z), Find("mapcam").transform.position);
		Assert.Equal(new Vector3(car.x, 500, car.z), Find("Arrowobj").transform.position);
		Assert.Equal(90, Find("mapcam").transform.eulerAngles.x, 1);
		// The text after its first four characters is parsed; at fixed 1/60 s steps it rounds to
		// 60.
		Assert.Equal(60, float.Parse(Find("FPS").guiText.text.Substring(4)), 0);
	}
}
