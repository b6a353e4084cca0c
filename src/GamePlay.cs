/*
 * Runs one driving level. Awake activates the car chosen in PlayerPrefs. Start activates the
 * level, a random skybox and the saved control scheme, then wires two sets of ObserverCollider
 * buttons to four touch handlers. The drive buttons set flags on the car's Car component on touch
 * down and clear them on touch up. The popup buttons change sound, music, camera and control
 * choices and persist them in PlayerPrefs, or load another scene. Pausing sets Time.timeScale to
 * 0, so every popup slide goes through itweenMoveto, which ignores the time scale. LevelClear and
 * LevelFail end the run while the static gameOver flag is false.
 */
using UnityEngine;
using System;

public class GamePlay : MonoBehaviour
{

	/// <summary>
	/// Touch down and up on these go to processButtonsDown and processButtonsUp. openPopup and
	/// closePopup switch their colliders off and on.
	/// </summary>
	public ObserverCollider[] btnColliders;
	/// <summary>
	/// Popup buttons whose events go to processButtonsDownPop and processButtonsUpPop.
	/// </summary>
	public ObserverCollider[] btnCollidersPop;
	public Material[] skybox;
	private Transform btnPause;
	private Transform btnAcc;
	private Transform btnBreak;
	private Transform btnLeft;
	private Transform btnRight;
	private Transform tmLevel;

	public TextMesh tmlevelscore;
	public TextMesh tmlevelcash;
	public TextMesh tmtotalcash;
	public TextMesh tmtotalscore;
	public TextMesh tmlevenumber;
	public GameObject smcar;

	public Material sndOn;
	public Material sndOff;
	public GameObject[] levels;
	/// <summary>
	/// Indexed by PlayerPrefs "control". processButtonsDownPop loops over contols.Length while also
	/// indexing controlSel, so controlSel must be at least as long.
	/// </summary>
	public GameObject[] contols;
	public GameObject[] controlSel;
	/// <summary>
	/// Indexed by PlayerPrefs "playercar". carCamera uses the same index to supply the in-car
	/// camera pose.
	/// </summary>
	public GameObject[] Playercars;
	public Camera camGUI;
	private int skyboxNumber;

	public GameObject settingpop;
	public GameObject insettingpop;
	public GameObject mainPopline;
	
	public GameObject allsndline;
	public GameObject carsndline;
	public GameObject icnsnd;
	
	public GameObject playtimePop;
	public GameObject pausePop;
	public GameObject levelClearPop;
	public GameObject levelfailPop;
	public GameObject loadingPop;
	
	private float cash;
	private float totalcash;
	private float score;
	private float totalscore;
	public AudioClip[] musics;
	public TextMesh[] musictext;
	public TextMesh[] allsndtext;
	public TextMesh[] carsndtext;
	public TextMesh btnMusicofftext;
	public AudioSource sndBtn;
	public GameObject[] carCamera;
	public GameObject mainCamera;

	
	public GameObject mapcam;
	Car objcar;
	/// <summary>
	/// Being static, this value survives Application.LoadLevel, which is why Start resets it on
	/// every scene load.
	/// </summary>
	public static bool gameOver = false;

	public GameObject Arrowobj;
	
	
	/// <summary>
	/// Runs before Start, so the chosen car is already active when Start's GameObject.Find looks it
	/// up by name, since Find returns only active objects.
	/// </summary>
	void Awake()
	{
		Playercars[PlayerPrefs.GetInt("playercar")].SetActive(true);
	}

	// Use this for initialization
	void Start ()
	{
		gameOver = false;
		// The scene starts with the follow camera, so btnCamera's first tap mounts it.
		PlayerPrefs.SetInt("playercam",0);
		foreach (ObserverCollider col in btnColliders)
		{
			col.TouchDown += new ObserverColliderTouchEventHandler(processButtonsDown);
			col.TouchUp += new ObserverColliderTouchEventHandler(processButtonsUp);
		}
		foreach (ObserverCollider col in btnCollidersPop)
		{
			col.TouchDown += new ObserverColliderTouchEventHandler(processButtonsDownPop);
			col.TouchUp += new ObserverColliderTouchEventHandler(processButtonsUpPop);
		}

		// levelnumber is zero-based, so index 4 is shown as "5".
		levels[LevelSelection.levelnumber].SetActive(true);
		tmlevenumber.text = (LevelSelection.levelnumber + 1).ToString();
		// The integer overload of Random.Range excludes its maximum, so this yields 0 to
		// skybox.Length - 1.
		skyboxNumber = UnityEngine.Random.Range(0,skybox.Length);
		levels[LevelSelection.levelnumber].transform.FindChild("skybox").renderer.material = skybox[skyboxNumber];
		
		contols[PlayerPrefs.GetInt ("control")].SetActive(true);
		controlSel[PlayerPrefs.GetInt ("control")].transform.FindChild ("yes").gameObject.SetActive (true);
		
		// Menu.musicplay is fetched here only while music is on. The settings handlers below use
		// it as well.
		if(PlayerPrefs.GetInt("ismusic")==1)
		{
			Menu.musicplay = GameObject.Find ("music").audio;
		}
		// Runs after the chosen control scheme is activated, because setControls finds its buttons
		// by name and Find skips inactive objects.
		setControls();
		// The name "player" plus the index must match the Playercars entry that Awake activated.
		smcar = GameObject.Find ("player" + PlayerPrefs.GetInt("playercar"));
		objcar = smcar.GetComponent<Car>();
		
		// With both car sound and music on, the music is lowered to 0.3, the same level
		// btnCarsndon sets, so the engine stays audible.
		if(PlayerPrefs.GetInt("carsnd") == 1)
		{
			if(PlayerPrefs.GetInt("ismusic")==1)
			{
				Menu.musicplay.volume = 0.3f;
			}
		}
		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void processButtonsUp(ObserverTouch hitinfo)
	{
		string stchitObj = hitinfo.TouchCollider.name;
		if(stchitObj=="btnPause")
		{
			sndBtn.Play();
			objcar.mainCarsound.Stop();
			// A time scale of 0 stops physics and scaled time. The pop slides still play because
			// itweenMoveto passes ignoretimescale.
			Time.timeScale = 0;
			itweenMoveto(playtimePop,"y",-10f,1f,0f);
			itweenMoveto(pausePop,"y",0f,1f,0f);
		}
		else if(stchitObj=="btnResume")
		{
			sndBtn.Play();
			objcar.mainCarsound.Play();
			itweenMoveto(playtimePop,"y",0f,1f,0f);
			itweenMoveto(pausePop,"y",10f,1f,0f);
			Time.timeScale = 1f;
		}
		else if(stchitObj=="btnSetting")
		{
			// Disables the drive buttons so touches under the settings panel don't steer.
			// btnBacksetting re-enables them through closePopup.
			openPopup();
			sndBtn.Play();
			itweenMoveto(settingpop,"y",0f,1f,0f);
			// Rebuilds the panel from PlayerPrefs. The underline sits at x 5 for "off" and x 1.3
			// for "on", the same positions the popup toggles use.
			if(PlayerPrefs.GetInt("allsnd")==0)
			{
				AudioListener.volume=0;
				allsndtext[0].color = Color.yellow;
				allsndtext[1].color = Color.white;
				itweenMoveto(allsndline,"x",5f,0.5f,0f);
				icnsnd.renderer.material = sndOff;
			}
			else if(PlayerPrefs.GetInt("allsnd")==1)
			{
				
				AudioListener.volume=1;
				allsndtext[0].color = Color.white;
				allsndtext[1].color = Color.yellow;
				itweenMoveto(allsndline,"x",1.3f,0.5f,0f);
				icnsnd.renderer.material = sndOn;
			}
			if(PlayerPrefs.GetInt("carsnd")==1)
			{
				carsndtext[0].color = Color.white;
				carsndtext[1].color = Color.yellow;
				itweenMoveto(carsndline,"x",1.3f,0.5f,0f);
			}
			else if(PlayerPrefs.GetInt("carsnd")==0)
			{
				carsndtext[0].color = Color.yellow;
				carsndtext[1].color = Color.white;
				itweenMoveto(carsndline,"x",5f,0.5f,0f);
			}
			if(PlayerPrefs.GetInt("ismusic")==1)
			{
				
				btnMusicofftext.color = Color.white;
				int mnumber = PlayerPrefs.GetInt("music");
				musictext[mnumber].color = Color.yellow;
			}
			else if(PlayerPrefs.GetInt("ismusic")==0)
			{
				btnMusicofftext.color = Color.yellow;
			}

		}
		else if(stchitObj=="btnHome")
		{
			// Time.timeScale persists across scene loads, so leaving from the pause screen without
			// resetting it would start the next scene frozen.
			Time.timeScale = 1f;
			CommonFunc.showTurnAds();
			sndBtn.Play();
			loadingPop.SetActive(true);
			Application.LoadLevel("Menu");
		}
		else if(stchitObj=="btnRestart")
		{
			Time.timeScale = 1f;
			sndBtn.Play();
			loadingPop.SetActive(true);
			Application.LoadLevel("GamePlay");
		}
		else if(stchitObj=="btnLevel")
		{
			Time.timeScale = 1f;
			CommonFunc.showTurnAds();
			sndBtn.Play();
			loadingPop.SetActive(true);
			Application.LoadLevel("Level");
		}
		else if(stchitObj=="btnCamera")
		{
			SetPlayercam();
		}
		else if(stchitObj=="btnAcce")
		{
			// Releasing the accelerator returns the car to idle with zero motor input.
			objcar.isAccelerate = false;
			objcar.ideal = true;
			objcar.motorInput = 0;
		}
		else if(stchitObj=="btnBreak")
		{
			objcar.ideal = false;
			objcar.backidel = true;
			objcar.isBrake = false;
			objcar.motorInput = 0;
			
		}
		else if(stchitObj=="btnLeft")
		{
			objcar.isTurnLeft = false;
		}
		else if(stchitObj=="btnRight")
		{
			objcar.isTurnRight = false;
		}
	}
	public void processButtonsDown(ObserverTouch hitinfo)
	{
		string stchitObj = hitinfo.TouchCollider.name;
		if(stchitObj=="btnAcce")
		{
			// Only an exact match clears the constraints. For example, FreezePositionX |
			// FreezePositionY equals neither value, so those flags stay set.
			if(smcar.transform.rigidbody.constraints==RigidbodyConstraints.FreezePositionX||smcar.transform.rigidbody.constraints==RigidbodyConstraints.FreezePositionY)
			{
				smcar.transform.rigidbody.constraints = RigidbodyConstraints.None;
			}
			// Accelerating clears idle, reverse-idle and brake, so only one drive mode is set at a
			// time.
			objcar.isAccelerate = true;
			objcar.ideal = false;
			objcar.backidel = false;
			objcar.isBrake = false;
		}
		else if(stchitObj=="btnBreak")
		{
			if(smcar.transform.rigidbody.constraints==RigidbodyConstraints.FreezePositionX||smcar.transform.rigidbody.constraints==RigidbodyConstraints.FreezePositionY)
			{
				smcar.transform.rigidbody.constraints = RigidbodyConstraints.None;
			}
			objcar.backidel = false;
			objcar.isBrake = true;
			objcar.isAccelerate = false;
			
		}
		else if(stchitObj=="btnLeft")
		{
			Debug.Log("Left....");
			// Left and right are mutually exclusive, so pressing one cancels the other.
			objcar.isTurnLeft = true;
			objcar.isTurnRight = false;
		}
		else if(stchitObj=="btnRight")
		{
			objcar.isTurnRight = true;
			objcar.isTurnLeft = false;
		}
	}
	
	
	/// <summary>
	/// The tag checks run before the name checks. For "music" and "control" buttons, the collider
	/// name must be a digit string, because int.Parse throws FormatException on anything else.
	/// </summary>
	public void processButtonsUpPop(ObserverTouch hitinfo)
	{
		string stchitObj = hitinfo.TouchCollider.name;
		if(hitinfo.TouchCollider.tag == "music")
		{
			// A button named "2", for example, plays musics[2], stores 2 in "music" and turns
			// music on. The touch-down handler has already whitened every label, so only this one
			// ends up yellow.
			int mnumber = int.Parse(stchitObj);
			musictext[mnumber].color = Color.yellow;
			Menu.musicplay.clip = musics[mnumber];
			PlayerPrefs.SetInt("music",mnumber);
			Menu.musicplay.Play();
			PlayerPrefs.SetInt("ismusic",1);
		}
		else if(stchitObj=="btnMusicoff")
		{
			PlayerPrefs.SetInt("ismusic",0);
			btnMusicofftext.color = Color.yellow;
			Menu.musicplay.Stop();
			
			for(int i=0;i<musictext.Length;i++)
			{
				musictext[i].color = Color.white;
			}
		}
		else if(stchitObj=="btnAllsndoff")
		{
			
			// AudioListener.volume is global, so 0 mutes every source in the scene, including the
			// car and the music.
			PlayerPrefs.SetInt("allsnd",0);
			AudioListener.volume=0;
			itweenMoveto(allsndline,"x",5f,0.5f,0f);
			
			allsndtext[1].color = Color.white;
			allsndtext[0].color = Color.yellow;
			icnsnd.renderer.material = sndOff;
		}
		else if(stchitObj=="btnAllsndon")
		{
			PlayerPrefs.SetInt("allsnd",1);
			AudioListener.volume=1;
			itweenMoveto(allsndline,"x",1.3f,0.5f,0f);
			
			allsndtext[0].color = Color.white;
			allsndtext[1].color = Color.yellow;
			
			icnsnd.renderer.material = sndOn;
		}
		else if(stchitObj=="btnCarsndoff")
		{
			// Turning car sound off restores the music to full volume. Turning it on sets car 0.7
			// and music 0.3.
			PlayerPrefs.SetInt("carsnd",0);
			objcar.mainCarsound.volume = 0;
			Menu.musicplay.volume = 1;
			
			carsndtext[0].color = Color.yellow;
			carsndtext[1].color = Color.white;
			itweenMoveto(carsndline,"x",5f,0.5f,0f);
		}
		else if(stchitObj=="btnCarsndon")
		{
			PlayerPrefs.SetInt("carsnd",1);
			objcar.mainCarsound.volume = 0.7f;
			Menu.musicplay.volume = 0.3f;
			
			carsndtext[0].color = Color.white;
			carsndtext[1].color = Color.yellow;
			itweenMoveto(carsndline,"x",1.3f,0.5f,0f);
		}
		else if(stchitObj=="btnControl")
		{
			// Slides between the control page (x 0) and the sound page (x -15) and moves the tab
			// underline to match.
			itweenMoveto(insettingpop,"x",0f,1f,0f);
			itweenMoveto(mainPopline,"x",-3f,1f,0f);
		}
		else if(stchitObj=="btnSnd")
		{
			itweenMoveto(insettingpop,"x",-15f,1f,0f);
			itweenMoveto(mainPopline,"x",3.5f,1f,0f);
		}
		else if(stchitObj=="btnBacksetting")
		{
			closePopup();
			sndBtn.Play();
			itweenMoveto(settingpop,"y",15f,1f,0f);
		}
		else if(hitinfo.TouchCollider.tag == "control")
		{
			// processButtonsDownPop has already cleared every mark and deactivated every scheme.
			// This marks and activates the new scheme and lays out its buttons again.
			hitinfo.TouchCollider.gameObject.transform.FindChild("yes").gameObject.SetActive (true);
			PlayerPrefs.SetInt("control",int.Parse(stchitObj));
			contols[PlayerPrefs.GetInt ("control")].SetActive(true);
			setControls();
		}
		else if(stchitObj=="btnHome")
		{
			Time.timeScale = 1f;
			CommonFunc.showTurnAds();
			sndBtn.Play();
			loadingPop.SetActive(true);
			Application.LoadLevel("Menu");
		}
		else if(stchitObj=="btnRestart")
		{
			Time.timeScale = 1f;
			sndBtn.Play();
			loadingPop.SetActive(true);
			Application.LoadLevel("GamePlay");
		}
		else if(stchitObj=="btnNext")
		{
			Time.timeScale = 1f;
			sndBtn.Play();
			loadingPop.SetActive(true);
			// Index 19 is the last of the 20 levels set by CommonFunc.totallevels, so "next" wraps
			// round to level 0.
			if(LevelSelection.levelnumber==19){
				
				LevelSelection.levelnumber = 0;
			}
			else{
				
				LevelSelection.levelnumber = LevelSelection.levelnumber + 1;
			}
			Application.LoadLevel("GamePlay");
		}
		else if(stchitObj=="btnLevel")
		{
			Time.timeScale = 1f;
			CommonFunc.showTurnAds();
			sndBtn.Play();
			loadingPop.SetActive(true);
			Application.LoadLevel("Level");
		}
		else if(stchitObj=="btnHighscore")
		{
			((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI(CommonFunc.HighScoresId);
		}

	}

	/// <summary>
	/// The touch-down handler clears the previous selection so that the touch-up handler can mark
	/// only the new one.
	/// </summary>
	public void processButtonsDownPop(ObserverTouch hitinfo)
	{
		string stchitObj = hitinfo.TouchCollider.name;
		if(hitinfo.TouchCollider.tag == "music")
		{
			btnMusicofftext.color = Color.white;
			
			for(int i=0;i<musictext.Length;i++)
			{
				musictext[i].color = Color.white;
			}
			

		}
		else if(hitinfo.TouchCollider.tag == "control")
		{
			
			for(int i=0;i<contols.Length;i++)
			{
				
				controlSel[i].transform.FindChild("yes").gameObject.SetActive (false);
				contols[i].SetActive(false);
			}

			
		}
		
	}
	/// <summary>
	/// Value 0 means the SmoothFollow chase camera, and value 1 means the camera is parented to the
	/// car at the carCamera pose. Each call switches to the other value.
	/// </summary>
	void SetPlayercam()
	{
		int pcam = PlayerPrefs.GetInt("playercam");
		if(pcam == 0)
		{
			mainCamera.GetComponent<SmoothFollow>().enabled = false;
			mainCamera.transform.parent = Playercars[PlayerPrefs.GetInt("playercar")].transform;
			mainCamera.transform.localPosition = carCamera[PlayerPrefs.GetInt("playercar")].transform.localPosition;
			mainCamera.transform.localEulerAngles = carCamera[PlayerPrefs.GetInt("playercar")].transform.localEulerAngles;
			PlayerPrefs.SetInt("playercam",1);
		}
		else if(pcam == 1)
		{
			mainCamera.GetComponent<SmoothFollow>().enabled = true;
			mainCamera.transform.parent = null;
			PlayerPrefs.SetInt("playercam",0);
		}
	}

	/// <summary>
	/// The score is (index + 1) * 1500, so level index 2 adds 4500 to the stored "score". The cash
	/// comes from "level2price", which adds 3500 to "playercash". The next level is unlocked and
	/// persisted unless this is the last level.
	/// </summary>
	public void LevelClear()
	{
		if(gameOver){
			
			return;}
		mapcam.SetActive(false);
		Arrowobj.SetActive(false);
		CommonFunc.showTurnAds();
		objcar.mainCarsound.Stop();
		score = (LevelSelection.levelnumber+1)*1500;
		totalscore = PlayerPrefs.GetFloat("score");
		totalscore = totalscore + score;
		PlayerPrefs.SetFloat("score",totalscore);
		
		
		cash = float.Parse(CommonFunc.getGameDictionaryData("level" + LevelSelection.levelnumber.ToString() + "price"));
		totalcash = PlayerPrefs.GetFloat("playercash");
		totalcash = totalcash + cash;
		PlayerPrefs.SetFloat("playercash",totalcash);
		
		tmlevelcash.text = cash.ToString();
		tmtotalcash.text = totalcash.ToString();
		
		tmlevelscore.text = score.ToString();
		tmtotalscore.text = totalscore.ToString();
		
		if(LevelSelection.levelnumber<19)
		{
			
			CommonFunc.changeGameDictionary("level"+(LevelSelection.levelnumber+1).ToString()+"locked","no");
		}
		
		itweenMoveto(playtimePop,"y",-10f,1f,0f);
		itweenMoveto(levelClearPop,"y",0f,1f,0f);
		
		if(Application.platform==RuntimePlatform.Android)
		{
			// Reports the cumulative total, cast to long, and only on Android.
			Social.ReportScore ((long) totalscore, CommonFunc.HighScoresId, ( bool success ) => {
				if (success) 
					Debug.Log ("sucessly report score");
			});
		}
		
	}
	
	/// <summary>
	/// Disabling the Car component stops the input flags from driving the car. The fail popup then
	/// slides in over 2 s after a 2 s delay. This iTween call does not ignore the time scale.
	/// </summary>
	public void LevelFail()
	{
		if(gameOver)
		{
			return;
		}
		
		mapcam.SetActive(false);
		Arrowobj.SetActive(false);
		smcar.GetComponent<Car>().enabled = false;
		objcar.mainCarsound.Stop();
		itweenMoveto(playtimePop,"y",-10f,1f,0f);
		
		// On completion, iTween invokes "showadover" by name on this gameObject.
		iTween.MoveTo(levelfailPop, iTween.Hash("y", 0,"time", 2, "delay", 2, "oncomplete", "showadover", "oncompletetarget", gameObject, "islocal", true));
		
	}
	/// <summary>
	/// This method is reached only through the iTween callback name string, so renaming it breaks
	/// the fail-screen ad.
	/// </summary>
	void showadover()
	{
		CommonFunc.showTurnAds();
	}
	private void openPopup()
	{
		foreach (ObserverCollider col in btnColliders)
		{
			col.collider.enabled = false;
		}
	}

	private void closePopup()
	{
		foreach (ObserverCollider col in btnColliders)
		{
			col.collider.enabled = true;
		}
	}

	public void savecar()
	{
		// For example, Euler angles (10, 90, 35) become (10, 90, 0).
		Transform cartran = smcar.transform;
		smcar.SetActive(false);
		// Keeps the car's pitch and heading and clears its roll.
		smcar.transform.rotation = Quaternion.Euler(cartran.eulerAngles.x,cartran.eulerAngles.y,0);
		smcar.SetActive(true);

	}

	/// <summary>
	/// Moves the object along one local axis and ignores Time.timeScale, so the slide still runs
	/// while the game is paused.
	/// </summary>
	void itweenMoveto(GameObject objgame,string axis,float value,float time,float delaytime)
	{
		iTween.MoveTo(objgame, iTween.Hash(axis, value,"time", time,"islocal", true,"ignoretimescale",true, "delay", delaytime));
	}

	/// <summary>
	/// btnLeft and btnRight exist only in schemes 2 and 3, so they are looked up only for those.
	/// Scheme 0 puts accelerate on the right and brake on the left, and scheme 1 mirrors it. Scheme
	/// 3 puts the pedals on the right and steering on the left, and scheme 2 mirrors it.
	/// </summary>
	private void setControls()
	{
		btnPause = GameObject.Find ("btnPause").transform;
		btnAcc = GameObject.Find ("btnAcce").transform;
		btnBreak = GameObject.Find ("btnBreak").transform;
		tmLevel = GameObject.Find ("level").transform;
		if(PlayerPrefs.GetInt ("control") == 2 || PlayerPrefs.GetInt ("control") == 3)
		{
			btnLeft = GameObject.Find ("btnLeft").transform;
			btnRight = GameObject.Find ("btnRight").transform;
		}
		// An aspect of 16:10 (1.6) takes this branch and 16:9 (about 1.78) takes the wider one.
		// Aspects between 1.65 and 1.7, or 2 and above, keep the positions set in the scene.
		if(camGUI.aspect<=1.65f)
		{
			btnPause.transform.localPosition = new Vector3(6.7f,btnPause.transform.localPosition.y,0);
			tmLevel.transform.localPosition = new Vector3(6f,tmLevel.transform.localPosition.y,0);
			if(PlayerPrefs.GetInt ("control")==0)
			{
				btnAcc.transform.localPosition = new Vector3(6.5f,-4,0);
				btnBreak.transform.localPosition = new Vector3(-6.5f,-4,0);
			}
			else if(PlayerPrefs.GetInt ("control")==1)
			{
				btnAcc.transform.localPosition = new Vector3(-6.5f,-4,0);
				btnBreak.transform.localPosition = new Vector3(6.5f,-4,0);
			}
			else if(PlayerPrefs.GetInt ("control") == 3)
			{
				btnAcc.transform.localPosition = new Vector3(6.5f,-1.8f,0);
				btnBreak.transform.localPosition = new Vector3(6.5f,-4,0);
				
				btnLeft.transform.localPosition = new Vector3(-6.7f,-3.5f,0);
				btnRight.transform.localPosition = new Vector3(-4.8f,-3.5f,0);
			}
			else if(PlayerPrefs.GetInt ("control") == 2)
			{
				btnAcc.transform.localPosition = new Vector3(-6.2f,-1.8f,0);
				btnBreak.transform.localPosition = new Vector3(-6.2f,-4,0);			
				btnLeft.transform.localPosition = new Vector3(4.8f,-3.5f,0);
				btnRight.transform.localPosition = new Vector3(6.7f,-3.5f,0);
			}
		}
		else if(camGUI.aspect>=1.7f && camGUI.aspect <2f)
		{
			btnPause.transform.localPosition = new Vector3(7.3f,btnPause.transform.localPosition.y,0);
			tmLevel.transform.localPosition = new Vector3(7f,tmLevel.transform.localPosition.y,0);
			if(PlayerPrefs.GetInt ("control")==0)
			{
				btnAcc.transform.localPosition = new Vector3(7.2f,-4,0);
				btnBreak.transform.localPosition = new Vector3(-7.2f,-4,0);
			}
			else if(PlayerPrefs.GetInt ("control")==1)
			{
				btnAcc.transform.localPosition = new Vector3(-7.2f,-4,0);
				btnBreak.transform.localPosition = new Vector3(7.2f,-4,0);
			}
			else if(PlayerPrefs.GetInt ("control") == 3)
			{
				btnAcc.transform.localPosition = new Vector3(7.2f,-1.8f,0);
				btnBreak.transform.localPosition = new Vector3(7.2f,-4,0);
				btnLeft.transform.localPosition = new Vector3(-7.4f,-3.5f,0);
				btnRight.transform.localPosition = new Vector3(-5.6f,-3.5f,0);
			}
			else if(PlayerPrefs.GetInt ("control") == 2)
			{
				btnAcc.transform.localPosition = new Vector3(-7.2f,-1.8f,0);
				btnBreak.transform.localPosition = new Vector3(-7.2f,-4,0);			
				btnLeft.transform.localPosition = new Vector3(5.6f,-3.5f,0);
				btnRight.transform.localPosition = new Vector3(7.4f,-3.5f,0);
			}

		}
	}
	
}
