using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's start: builds the objects of each scene, with their components and inspector
/// values, in place of the editor's scene files, and registers the scenes under the names that
/// Application.LoadLevel uses. Materials and clips are blank placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These names are the ones Application.LoadLevel is called with, and "Menu" is loaded first.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Menu", buildMenu);
		Engine.RegisterScene("Level", buildLevel);
		Engine.RegisterScene("GamePlay", buildGamePlay);
	}

	/// <summary>
	/// The sound and control settings popup that the menu and the game share.
	/// </summary>
	class SettingsPop
	{
		public GameObject pop, insettingpop, mainPopline, allsndline, carsndline, icnsnd;
		public TextMesh[] musictext = new TextMesh[3], allsndtext = new TextMesh[2], carsndtext = new TextMesh[2];
		public TextMesh btnMusicofftext;
		public GameObject[] controls = new GameObject[4];
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are relative to the parent; with no
	/// parent they are world values.
	/// </summary>
	static GameObject obj (string name, GameObject parent, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject (name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static GameObject hidden (GameObject go) {
		go.SetActive (false);
		return go;
	}

	static TextMesh text (string name, GameObject parent, string value, float x = 0, float y = 0) {
		TextMesh tm = obj (name, parent, x, y).AddComponent<TextMesh> ();
		tm.text = value;
		return tm;
	}

	/// <summary>
	/// Every button gets a BoxCollider to be touched through, and its ObserverCollider joins list
	/// in creation order.
	/// </summary>
	static GameObject button (string name, GameObject parent, float x, float y, List<ObserverCollider> list, string tag = "Untagged") {
		GameObject go = obj (name, parent, x, y);
		go.tag = tag;
		go.AddComponent<BoxCollider> ();
		list.Add (go.AddComponent<ObserverCollider> ());
		return go;
	}

	/// <summary>
	/// The text sits on the button object itself, not on a child.
	/// </summary>
	static TextMesh buttonText (string name, GameObject parent, float x, float y, List<ObserverCollider> list, string value, string tag = "Untagged") {
		TextMesh tm = button (name, parent, x, y, list, tag).AddComponent<TextMesh> ();
		tm.text = value;
		return tm;
	}

	/// <summary>
	/// With trigger true the box is a zone that is passed through; with false it is a solid body.
	/// </summary>
	static BoxCollider box (string name, GameObject parent, string tag, Vector3 position, Vector3 size, bool trigger) {
		GameObject go = obj (name, parent, position.x, position.y, position.z);
		go.tag = tag;
		BoxCollider col = go.AddComponent<BoxCollider> ();
		col.size = size;
		col.isTrigger = trigger;
		return col;
	}

	static Material material (string name) {
		Material m = new Material ();
		m.name = name;
		return m;
	}

	static AudioClip clip (string name) {
		AudioClip c = new AudioClip ();
		c.name = name;
		return c;
	}

	static AudioSource sound (GameObject go, string clipName) {
		AudioSource source = go.AddComponent<AudioSource> ();
		source.clip = clip (clipName);
		return source;
	}

	/// <summary>
	/// Three clips, one for each Track button in the settings popup.
	/// </summary>
	static AudioClip[] musics () {
		return new AudioClip[] { clip ("music0"), clip ("music1"), clip ("music2") };
	}

	/// <summary>
	/// Its buttons join list: the menu passes its main buttons, the game its popup buttons.
	/// </summary>
	static SettingsPop settings (GameObject parent, float y, List<ObserverCollider> list) {
		SettingsPop s = new SettingsPop ();
		s.pop = obj ("settingpop", parent, 0, y);
		button ("btnBacksetting", s.pop, 6, 4, list);
		button ("btnControl", s.pop, -3, 3, list);
		button ("btnSnd", s.pop, 3.5f, 3, list);
		s.mainPopline = obj ("mainPopline", s.pop, 3.5f, 2.5f);
		s.icnsnd = obj ("icnsnd", s.pop, -6, 4);
		s.icnsnd.AddComponent<Renderer> ().material = material ("sndOn");
		// The control panel shows with insettingpop at x 0, the sound panel (15 to its right) at -15.
		s.insettingpop = obj ("insettingpop", s.pop, -15, 0);
		GameObject controllist = obj ("controllist", s.insettingpop);
		for (int i = 0; i < 4; i++) {
			// Controls "0" to "3" lie at x -4.5, -1.5, 1.5 and 4.5, each with a hidden "yes"
			// child.
			s.controls [i] = button (i.ToString (), controllist, -4.5f + 3 * i, 0, list, "control");
			hidden (obj ("yes", s.controls [i]));
		}
		GameObject panel = obj ("soundpanel", s.insettingpop, 15, 0);
		s.allsndline = obj ("allsndline", panel, 1.3f, 1.5f);
		// Index 0 is OFF and index 1 is ON, for sound and car sound alike; each line starts on its
		// ON button's spot.
		s.allsndtext [0] = buttonText ("btnAllsndoff", panel, 5, 1.5f, list, "OFF");
		s.allsndtext [1] = buttonText ("btnAllsndon", panel, 1.3f, 1.5f, list, "ON");
		s.carsndline = obj ("carsndline", panel, 1.3f, 0.5f);
		s.carsndtext [0] = buttonText ("btnCarsndoff", panel, 5, 0.5f, list, "OFF");
		s.carsndtext [1] = buttonText ("btnCarsndon", panel, 1.3f, 0.5f, list, "ON");
		GameObject musiclist = obj ("musiclist", panel, 0, -1);
		for (int i = 0; i < 3; i++) {
			// These are named "0" to "2" with tag music, lie at x -3, 0 and 3, and are labelled
			// Track 1 to 3.
			s.musictext [i] = buttonText (i.ToString (), musiclist, -3 + 3 * i, 0, list, "Track " + (i + 1), "music");
		}
		s.btnMusicofftext = buttonText ("btnMusicoff", panel, 6, -1, list, "Music off");
		return s;
	}

	static void buildMenu () {
		// btns ends up in menu.btnColliders and pops in btnCollidersPop; here only btnBackfail
		// goes to pops.
		List<ObserverCollider> btns = new List<ObserverCollider> (), pops = new List<ObserverCollider> ();
		GameObject cam = obj ("Main Camera", null, 0, 0, -15);
		cam.AddComponent<Camera> ();
		Menu menu = cam.AddComponent<Menu> ();
		menu.sndBtn = sound (obj ("sndBtn", null), "click");
		sound (obj ("music", null), "music0");
		menu.musics = musics ();
		menu.sndOn = material ("sndOn");
		menu.sndOff = material ("sndOff");

		menu.homepop = obj ("homepop", null);
		button ("btnSetting", menu.homepop, -6, 3, btns);
		button ("btnPlay", menu.homepop, 0, -1, btns);
		button ("btnShop", menu.homepop, 3, -3, btns);
		button ("btnHighscore", menu.homepop, -3, -3, btns);
		button ("btnRate", menu.homepop, 6, -3, btns);
		button ("btnYoutube", menu.homepop, -6, -3, btns);
		menu.tmcashhome = text ("tmcashhome", menu.homepop, "", 5, 3.5f);
		objectShake shake = obj ("title", menu.homepop, 0, 2).AddComponent<objectShake> ();
		shake.moveDirection = "y";
		shake.moveTo = 2.3f;
		shake.speed = 1;
		// It sits at the root, so hiding homepop leaves it shown.
		menu.btnVideoad = button ("btnVideoad", null, 6, -1.32f, btns);

		SettingsPop s = settings (null, 13, btns);
		menu.settingpop = s.pop;
		menu.insettingpop = s.insettingpop;
		menu.mainPopline = s.mainPopline;
		menu.allsndline = s.allsndline;
		menu.carsndline = s.carsndline;
		menu.icnsnd = s.icnsnd;
		menu.musictext = s.musictext;
		menu.allsndtext = s.allsndtext;
		menu.carsndtext = s.carsndtext;
		menu.btnMusicofftext = s.btnMusicofftext;
		menu.contols = s.controls;

		menu.garagepop = obj ("garagepop", null, 0, -6);
		button ("btnStart", menu.garagepop, 5, -3, btns);
		hidden (button ("btnBuy", menu.garagepop, 5, -3, btns));
		button ("btnNextcar", menu.garagepop, 6, 0, btns);
		button ("btnPrevcar", menu.garagepop, -6, 0, btns);
		button ("btnBackgarage", menu.garagepop, -6, 4, btns);
		menu.tmcash = text ("tmcash", menu.garagepop, "", 5, 4);
		// At z -12 these lie nearer the camera at z -15 than the buttons at z 0.
		menu.lockscreen = hidden (obj ("lockscreen", null, 0, 0, -12));
		menu.carprice = text ("carprice", menu.lockscreen, "", 0, -1);
		menu.failcarbuy = obj ("failcarbuy", null, 0, 15);
		text ("failtext", menu.failcarbuy, "Not enough cash");
		button ("btnBackfail", menu.failcarbuy, 0, -2, pops);
		menu.loadingPop = hidden (obj ("loadingPop", null));
		menu.adfail = hidden (obj ("adfail", null));
		text ("adfailtext", menu.adfail, "No video ad available now");
		menu.fadeplane = obj ("fadeplane", null, 0, 0, -12);
		Material fade = material ("fade");
		fade.color = new Color (0, 0, 0, 0);
		menu.fadeplane.AddComponent<Renderer> ().material = fade;

		GameObject turntable = obj ("turntable", null, 0, -1, -5);
		RotateObject turn = turntable.AddComponent<RotateObject> ();
		turn.rotationSpeed = 20;
		turn.rotaionAxis = "y";
		// One hidden slot per car, all on the turntable.
		menu.cars = new GameObject[CommonFunc.totalcars];
		for (int i = 0; i < CommonFunc.totalcars; i++) {
			menu.cars [i] = hidden (obj ("car" + i, turntable));
		}

		Store store = obj ("storeScript", null).AddComponent<Store> ();
		store.menu = menu;
		store.popupStoreMessage = hidden (obj ("popupStoreMessage", null, 0, 0, -12));
		store.tmStoreMsg = text ("tmStoreMsg", store.popupStoreMessage, "");
		// A list of its own keeps the store's back button out of the menu's arrays.
		List<ObserverCollider> storeButtons = new List<ObserverCollider> ();
		button ("btnBackstore", store.popupStoreMessage, 5, 3, storeButtons);
		store.btnBackstore = storeButtons [0];

		// ToArray copies, so it comes after every button is added; a button added later would be
		// left out.
		menu.btnColliders = btns.ToArray ();
		menu.btnCollidersPop = pops.ToArray ();
	}

	static void buildLevel () {
		List<ObserverCollider> btns = new List<ObserverCollider> (), pops = new List<ObserverCollider> ();
		GameObject cam = obj ("Main Camera", null, 0, 0, -10);
		cam.AddComponent<Camera> ();
		LevelSelection ls = cam.AddComponent<LevelSelection> ();
		ls.sndBtn = sound (obj ("sndBtn", null), "click");
		ls.levelObj = obj ("levelObj", null);
		ls.levels = new GameObject[CommonFunc.totallevels];
		for (int i = 0; i < CommonFunc.totallevels; i++) {
			// Ten a page, the second page 18 to the right.
			GameObject lv = button (i.ToString (), ls.levelObj, (i / 10) * 18 + (i % 5) * 3 - 6, 1.5f - ((i % 10) / 5) * 3, btns, "level");
			text ("earnValue", lv, "", 0, -0.8f);
			obj ("lock", lv);
			obj ("unlock", lv);
			ls.levels [i] = lv;
		}
		button ("btnNext", null, 7, -4, btns);
		button ("btnPrev", null, -7, -4, btns);
		button ("btnBack", null, -7, 4, btns);
		ls.playercash = text ("playercash", null, "", 6, 4);
		ls.askPop = obj ("askPop", null, 0, 13, -2);
		text ("asktext", ls.askPop, "Unlock this level for", 0, 1);
		ls.cashUnlock = text ("cashUnlock", ls.askPop, "");
		ls.warning = text ("warning", ls.askPop, "Not enough cash", 0, -1).gameObject;
		ls.btnYes = button ("btnYes", ls.askPop, -2, -2, pops);
		button ("btnBacklevel", ls.askPop, 2, -2, pops);
		ls.loadingPop = hidden (obj ("loadingPop", null));
		ls.btnColliders = btns.ToArray ();
		ls.btnCollidersPop = pops.ToArray ();
	}

	static void buildGamePlay () {
		List<ObserverCollider> btns = new List<ObserverCollider> (), pops = new List<ObserverCollider> ();
		GamePlay gp = obj ("scriptObject", null).AddComponent<GamePlay> ();
		gp.sndBtn = sound (obj ("sndBtn", null), "click");
		gp.musics = musics ();
		gp.sndOn = material ("sndOn");
		gp.sndOff = material ("sndOff");
		gp.skybox = new Material[] { material ("sky0"), material ("sky1"), material ("sky2") };

		// The HUD and popups lie far from the courses, out of the cars' way.
		GameObject gui = obj ("camGUI", null, 1000, 0, 0);
		gp.camGUI = gui.AddComponent<Camera> ();
		gp.playtimePop = obj ("playtimePop", gui);
		button ("btnPause", gp.playtimePop, 7, 4, btns);
		button ("btnCamera", gp.playtimePop, 5, 4, btns);
		gp.tmlevenumber = text ("tmlevenumber", obj ("level", gp.playtimePop, 6, 3.5f), "");
		gp.contols = new GameObject[4];
		// Layouts 0 and 1 have only accelerate and brake; 2 and 3 add left and right.
		for (int i = 0; i < 4; i++) {
			gp.contols [i] = hidden (obj ("control" + i, gp.playtimePop));
			button ("btnAcce", gp.contols [i], 6, -4, btns);
			button ("btnBreak", gp.contols [i], -6, -4, btns);
			if (i >= 2) {
				button ("btnLeft", gp.contols [i], -6, -3.5f, btns);
				button ("btnRight", gp.contols [i], -4, -3.5f, btns);
			}
		}
		gp.pausePop = obj ("pausePop", gui, 0, 10);
		button ("btnResume", gp.pausePop, 0, 2, btns);
		button ("btnSetting", gp.pausePop, 0, 1, btns);
		button ("btnHome", gp.pausePop, 0, 0, btns);
		button ("btnRestart", gp.pausePop, 0, -1, btns);
		button ("btnLevel", gp.pausePop, 0, -2, btns);

		// Unlike the menu, the game puts the settings buttons in pops.
		SettingsPop s = settings (gui, 15, pops);
		gp.settingpop = s.pop;
		gp.insettingpop = s.insettingpop;
		gp.mainPopline = s.mainPopline;
		gp.allsndline = s.allsndline;
		gp.carsndline = s.carsndline;
		gp.icnsnd = s.icnsnd;
		gp.musictext = s.musictext;
		gp.allsndtext = s.allsndtext;
		gp.carsndtext = s.carsndtext;
		gp.btnMusicofftext = s.btnMusicofftext;
		gp.controlSel = s.controls;

		gp.levelClearPop = obj ("levelClearPop", gui, 0, 10);
		gp.tmlevelscore = text ("tmlevelscore", gp.levelClearPop, "", 2, 2);
		gp.tmlevelcash = text ("tmlevelcash", gp.levelClearPop, "", 2, 1);
		gp.tmtotalscore = text ("tmtotalscore", gp.levelClearPop, "", 2, 0);
		gp.tmtotalcash = text ("tmtotalcash", gp.levelClearPop, "", 2, -1);
		gp.levelfailPop = obj ("levelfailPop", gui, 0, 10);
		// Both end popups get the same four buttons in the same places, and only levelClearPop
		// gets btnNext. pausePop uses the same names too, so only the path tells them apart.
		foreach (GameObject pop in new GameObject[] { gp.levelClearPop, gp.levelfailPop }) {
			if (pop == gp.levelClearPop) {
				button ("btnNext", pop, 4, -3, pops);
			}
			button ("btnHome", pop, -4, -3, pops);
			button ("btnRestart", pop, -2, -3, pops);
			button ("btnLevel", pop, 0, -3, pops);
			button ("btnHighscore", pop, 2, -3, pops);
		}
		gp.loadingPop = hidden (obj ("loadingPop", gui));

		// One hidden course per level, named Level1 upward.
		gp.levels = new GameObject[CommonFunc.totallevels];
		for (int i = 0; i < CommonFunc.totallevels; i++) {
			gp.levels [i] = course (i);
		}
		gp.Playercars = new GameObject[CommonFunc.totalcars];
		gp.carCamera = new GameObject[CommonFunc.totalcars];
		for (int i = 0; i < CommonFunc.totalcars; i++) {
			gp.Playercars [i] = car (i);
			// Made at the root with no Camera component; the offset and the 5 degree pitch are
			// local values.
			gp.carCamera [i] = obj ("carCamera" + i, null, 0, 1.4f, 0.2f);
			gp.carCamera [i].transform.localEulerAngles = new Vector3 (5, 0, 0);
		}
		gp.mainCamera = obj ("mainCamera", null, 0, 3, -10);
		gp.mainCamera.AddComponent<Camera> ();
		gp.mainCamera.AddComponent<SmoothFollow> ();
		gp.mapcam = obj ("mapcam", null);
		gp.mapcam.AddComponent<Camera> ();
		gp.mapcam.AddComponent<CameraFollowMaP> ();
		gp.Arrowobj = obj ("Arrowobj", null);
		gp.Arrowobj.AddComponent<ArrowMap> ();
		GameObject fps = obj ("FPS", gui, -7, 4);
		fps.AddComponent<GUIText> ();
		fps.AddComponent<FPSCounter> ();
		gp.btnColliders = btns.ToArray ();
		gp.btnCollidersPop = pops.ToArray ();
	}

	/// <summary>
	/// A straight road: the save zone, the slow-motion zone and the finish lie ahead of the start,
	/// a building beside the road, and the fall trigger below the ground.
	/// </summary>
	static GameObject course (int index) {
		GameObject lv = hidden (obj ("Level" + (index + 1), null));
		obj ("skybox", lv).AddComponent<Renderer> ();
		// The ground's top is y 0, and it runs z -20 to 320 and x -10 to 10. Zones ahead: bmsave
		// covers z 25 to 35, slowm 55 to 65, and the finish 98 to 102.
		box ("ground", lv, "Untagged", new Vector3 (0, -0.5f, 150), new Vector3 (20, 1, 340), false);
		box ("bmsave", lv, "bmsave", new Vector3 (0, 1, 30), new Vector3 (20, 4, 10), true);
		box ("building", lv, "bld", new Vector3 (7, 5, 45), new Vector3 (4, 10, 10), false);
		hidden (obj ("slowmotion", box ("slowm", lv, "slowm", new Vector3 (0, 1, 60), new Vector3 (20, 4, 10), true).gameObject));
		box ("finishBox", lv, "smcom", new Vector3 (0, 1, 100), new Vector3 (20, 4, 4), true);
		// It lies 20 below the ground and spans x -200 to 200 and z -250 to 550.
		box ("overcol", lv, "overcol", new Vector3 (0, -20, 150), new Vector3 (400, 2, 800), true);
		return lv;
	}

	static GameObject car (int index) {
		// Named "player" plus the index, the name BMpause looks for.
		GameObject go = hidden (obj ("player" + index, null, 0, 0.6f, 0));
		go.AddComponent<Rigidbody> ().mass = 30;
		BoxCollider body = go.AddComponent<BoxCollider> ();
		// The body spans 0.3 to 0.9 above the car's origin and is 1.8 wide and 3.6 long.
		body.center = new Vector3 (0, 0.6f, 0);
		body.size = new Vector3 (1.8f, 0.6f, 3.6f);
		Car c = go.AddComponent<Car> ();
		c.centerOfMass = new Vector3 (0, -0.2f, 0);
		c.vlmmaincarsound = 0.7f;
		c.mainCarsound = sound (go, "engine" + index);
		Transform[] wheels = new Transform[4];
		string[] names = { "wheelFL", "wheelFR", "wheelBL", "wheelBR" };
		for (int i = 0; i < 4; i++) {
			// Even indices sit left at x -0.8, and the first two sit at the front at z 1.2,
			// matching the names.
			GameObject wheel = obj (names [i], go, i % 2 == 0 ? -0.8f : 0.8f, 0, i < 2 ? 1.2f : -1.2f);
			wheel.AddComponent<Wheel> ();
			obj ("Graphic", wheel);
			wheels [i] = wheel.transform;
		}
		c.wheelFL = wheels [0];
		c.wheelFR = wheels [1];
		c.wheelBL = wheels [2];
		c.wheelBR = wheels [3];
		go.AddComponent<SaveCar> ();
		go.AddComponent<BMpause> ();
		return go;
	}
}
