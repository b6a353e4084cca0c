/*
 * Starts the game fresh for each test and drives it frame by frame from the outside. The static
 * constructor snapshots the writable statics of the game and service types once, and Start
 * restores copies of that snapshot on every run. Start also resets Engine, fixes platform, screen
 * and orientation, and opens a new PlayerPrefs file. It captures Console output and loads the Menu
 * scene. Taps, waits and reads then work on that shared static state, which is why the assembly
 * turns off parallel tests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using ChartboostSDK;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does and drives it: taps, keys, frames and reads.</summary>
public static class Game
{
	/// <summary>
	/// Replaced on each Start so that Printed only ever sees output from the current test.
	/// </summary>
	static StringWriter output;
	/// <summary>
	/// One entry per static field that can be assigned; literals and readonly fields are skipped
	/// because they cannot be set back.
	/// </summary>
	static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

	/// <summary>The statics of the game and its services as a new process has them.</summary>
	static Game()
	{
		// Read before any test runs, so the values are the ones the types' own initializers
		// produce.
		foreach (Type t in new[] { typeof(CommonFunc), typeof(LevelSelection), typeof(GamePlay), typeof(Menu), typeof(Car),
			typeof(Chartboost), typeof(AdMobAndroid), typeof(Advertisement), typeof(Billing), typeof(PlayGamesPlatform) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly) initial[f] = Copy(f.GetValue(null));
		Scenes.Register();
	}

	/// <summary>
	/// Gives each test its own object, so mutating a list or dictionary never alters the snapshot.
	/// A collection (but not a string) is rebuilt through its constructor that takes an enumerable,
	/// and PlayGamesPlatform is built through its non-public constructor; any other value is shared
	/// as is.
	/// </summary>
	static object Copy(object value)
	{
		if (value is PlayGamesPlatform) return Activator.CreateInstance(typeof(PlayGamesPlatform), true);
		return value is IEnumerable && !(value is string) ? Activator.CreateInstance(value.GetType(), value) : value;
	}

	/// <summary>Fresh statics and a new PlayerPrefs file holding the given values, then the Menu.</summary>
	public static void Start(params (string key, object value)[] prefs)
	{
		Engine.Reset();
		// Copies again on restore, so the snapshot stays untouched for the next test.
		foreach (KeyValuePair<FieldInfo, object> f in initial) f.Key.SetValue(null, Copy(f.Value));
		Application.platform = RuntimePlatform.Android;
		Screen.width = 1280;
		Screen.height = 720;
		Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
		// A new temp file per test keeps saved progress from leaking between tests.
		PlayerPrefs.Open(Path.GetTempFileName());
		foreach (var p in prefs)
		{
			// Chooses by boxed type: ("playercash", 100f) is stored as a float, while 100 would be
			// stored as an int; anything else is cast to string.
			if (p.value is int) PlayerPrefs.SetInt(p.key, (int)p.value);
			else if (p.value is float) PlayerPrefs.SetFloat(p.key, (float)p.value);
			else PlayerPrefs.SetString(p.key, (string)p.value);
		}
		// Set before the scene loads so start-up output is captured too.
		output = new StringWriter();
		Console.SetOut(output);
		Application.LoadLevel("Menu");
		Wait(0.05f);
	}

	/// <summary>Menu, garage, Start, then the level's button: the GamePlay scene.</summary>
	public static void Drive(int level = 0, params (string key, object value)[] prefs)
	{
		Start(prefs);
		Tap("btnPlay");
		Tap("btnStart");
		Tap("levelObj/" + level);
		Wait(0.1f);
	}

	public static void Wait(float seconds)
	{
		// Runs Math.Round(seconds * 60) fixed steps of 1/60 s: 0.02 gives 1 frame, 1.1 gives 66,
		// and 0 gives none.
		for (int i = 0; i < Math.Round(seconds * 60); i++) Engine.Frame(1f / 60);
		// Fails with every error the engine recorded during the frames, one per line.
		Assert.True(Engine.errors.Count == 0, string.Join("\n", Engine.errors));
	}

	public static void Down(string path) { Assert.True(Engine.TouchDown(Find(path)), path); Wait(0.02f); }
	public static void Up(string path) { Assert.True(Engine.TouchUp(Find(path))); Wait(0.02f); }
	/// <summary>
	/// Two frames in all, one after the press and one after the release.
	/// </summary>
	public static void Tap(string path) { Down(path); Up(path); }

	public static GameObject Find(string path)
	{
		// Tries the lookup with true first and falls back to false only on null; a miss fails the
		// test instead of returning null.
		GameObject go = Engine.Find(path, true) ?? Engine.Find(path, false);
		Assert.NotNull(go);
		return go;
	}

	public static string Text(string path) { return Find(path).GetComponent<TextMesh>().text; }
	public static bool Active(string path) { return Find(path).activeInHierarchy; }
	public static Vector3 Local(string path) { return Find(path).transform.localPosition; }
	/// <summary>
	/// Looked up again on each read from the saved choice, so "playercar" 1 gives "player1".
	/// </summary>
	public static GameObject Player { get { return Find("player" + PlayerPrefs.GetInt("playercar")); } }

	/// <summary>What the game and its services printed since the last call.</summary>
	public static string Printed()
	{
		string s = output.ToString();
		// Clearing makes each call return only what was printed since the previous one.
		output.GetStringBuilder().Clear();
		return s;
	}
}
