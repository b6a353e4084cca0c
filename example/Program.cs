// The host's part: starts the game at the Menu scene and runs frames of 1/60 s, driven by
// commands typed on standard input, one a line (README lists them).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's side only: it sets the Android platform, a 1280x720 landscape screen and the prefs
/// file, then reads commands until input ends or the game quits.
/// </summary>
static class Program
{
	const float Step = 1f / 60;

	static void Main(string[] args)
	{
		Scenes.Register();
		Application.platform = RuntimePlatform.Android;
		Screen.width = 1280;
		Screen.height = 720;
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
		PlayerPrefs.Open(args.Length > 0 ? args[0] : "playerprefs.txt");
		Application.LoadLevel("Menu");
		Run(2);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				// rest keeps everything after the command word, spaces included, so "tap a b/c"
				// gives "a b/c".
				if (words.Length > 0) Command(words, line.Trim().Substring(words[0].Length).Trim());
			}
			catch (FormatException)
			{
				Console.WriteLine("not a number: " + line);
			}
		}
		// This is reached at the end of input and after quit alike, so the prefs are saved either
		// way.
		PlayerPrefs.Save();
	}

	static void Run(int frames)
	{
		for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame(Step);
	}

	static GameObject Resolve(string path)
	{
		GameObject go = Engine.Find(path, true) ?? Engine.Find(path, false);
		if (go == null) Console.WriteLine("nothing found at " + path);
		return go;
	}

	static void Command(string[] w, string rest)
	{
		string arg = w.Length > 1 ? w[1] : null;
		GameObject go;
		// A single word, and any show command, gets its word count as a suffix: "show" is show/1,
		// "show x y" is show/2, "quit" is quit/1, and "quit now" matches nothing.
		switch (w.Length == 1 || w[0] == "show" ? w[0] + "/" + Math.Min(w.Length, 2) : w[0])
		{
			case "tap":
			case "down":
			case "up":
				if ((go = Resolve(rest)) == null) return;
				// For tap, a failed TouchDown skips TouchUp, since || stops at the first true
				// side.
				if (w[0] != "up" && !Engine.TouchDown(go) || w[0] != "down" && !Engine.TouchUp(go))
					Console.WriteLine(rest + " can't be touched now");
				Run(1);
				break;
			case "key":
				KeyCode key;
				// The form must be "key NAME down" or "key NAME up"; anything else reports an
				// unknown command.
				if (w.Length < 3 || !Enum.TryParse(arg, out key) || w[2] != "down" && w[2] != "up") goto default;
				Engine.SetKey(key, w[2] == "down");
				Run(1);
				break;
			case "tilt":
				// The clamp keeps the root real: tilt 0.6 gives (0.6, -0.8, 0), a vector of length
				// 1.
				float x = Math.Max(-1, Math.Min(1, float.Parse(arg, CultureInfo.InvariantCulture)));
				Input.acceleration = new Vector3(x, -(float)Math.Sqrt(1 - x * x), 0);
				Run(1);
				break;
			case "wait":
				// Seconds become frames: wait 0.5 runs 30 frames, and a negative time runs none.
				Run((int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Step));
				break;
			case "show/1":
				Console.WriteLine("scene " + Application.loadedLevelName);
				foreach (GameObject o in Engine.Objects().Where(o => o.activeInHierarchy))
				{
					TextMesh tm = o.GetComponent<TextMesh>();
					GUIText gt = o.GetComponent<GUIText>();
					if (tm != null || gt != null) Console.WriteLine(Path(o) + ": " + (tm != null ? tm.text : gt.text).Replace("\n", " | "));
				}
				break;
			case "show/2":
				if ((go = Resolve(rest)) == null) return;
				Console.WriteLine(Path(go) + (go.activeInHierarchy ? " active" : " inactive") + ", position " + go.transform.position
					+ ", local " + go.transform.localPosition + ", rotation " + go.transform.eulerAngles);
				if (go.GetComponent<TextMesh>() != null)
					Console.WriteLine("  text \"" + go.GetComponent<TextMesh>().text.Replace("\n", " | ") + "\", colour " + go.GetComponent<TextMesh>().color);
				if (go.guiText != null) Console.WriteLine("  text \"" + go.guiText.text + "\"");
				if (go.audio != null)
					Console.WriteLine("  audio " + (go.audio.clip != null ? go.audio.clip.name : "none") + (go.audio.isPlaying ? " playing" : " stopped")
						+ ", volume " + go.audio.volume + ", listener volume " + AudioListener.volume);
				if (go.renderer != null && go.renderer.material != null)
					Console.WriteLine("  material " + go.renderer.material.name + ", colour " + go.renderer.material.color);
				if (go.collider != null) Console.WriteLine("  collider " + (go.collider.enabled ? "enabled" : "disabled"));
				break;
			case "prefs/1":
				foreach (var p in PlayerPrefs.All) Console.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
				break;
			case "quit/1":
				Application.Quit();
				break;
			default:
				Console.WriteLine("unknown command: " + string.Join(" ", w));
				break;
		}
	}

	static string Path(GameObject go)
	{
		return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
	}
}
