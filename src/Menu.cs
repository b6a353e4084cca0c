/*
 * Runs the main menu scene. Start fills in default PlayerPrefs keys, restores the saved car,
 * control scheme, cash and sound settings, signs in to Google Play Games when online, and connects
 * each collider in both button arrays to the touch handlers below. processButtonsUp routes each
 * released button by its object name or tag: it slides panels with iTween, cycles or buys cars,
 * switches music and sound, and requests rewarded video ads. A car change fades fadeplane in, and
 * on completion fadeOver shows the selected car with its Start or Buy button. openPopup disables
 * the main buttons' colliders and closePopup enables them again, so each openPopup needs a later
 * closePopup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;
using GooglePlayGames;
using UnityEngine;

public class Menu : MonoBehaviour
{
    /// <summary>
    /// Main-screen buttons; openPopup and closePopup enable or disable their colliders as a group.
    /// </summary>
    public ObserverCollider[] btnColliders;
    /// <summary>
    /// Popup buttons; openPopup leaves them alone, so they stay touchable while the main buttons
    /// are blocked.
    /// </summary>
    public ObserverCollider[] btnCollidersPop;
    /// <summary>
    /// One model per car index; only the entry at playercar is kept active, and the same index
    /// builds the car&lt;N&gt;price and car&lt;N&gt;locked dictionary keys.
    /// </summary>
    public GameObject[] cars;
    /// <summary>
    /// Indexed by the saved control value; each entry needs a child named yes, which serves as its
    /// selection mark.
    /// </summary>
    public GameObject[] contols;
    public GameObject homepop;
    public GameObject garagepop;
    public GameObject settingpop;
    public GameObject insettingpop;
    public GameObject mainPopline;
    public GameObject allsndline;
    public GameObject carsndline;

    public GameObject icnsnd;

    public GameObject lockscreen;

    public GameObject failcarbuy;

    public GameObject loadingPop;

    public GameObject adfail;
    public GameObject btnVideoad;

    public TextMesh carprice;
    public TextMesh tmcash;
    public TextMesh tmcashhome;

    public GameObject fadeplane;

    public Material sndOn;
    public Material sndOff;

    /// <summary>
    /// Found in Start by the object named music, and passed to DontDestroyOnLoad whenever playback
    /// is started here, so it can keep playing after a scene load.
    /// </summary>
    public static AudioSource musicplay;
    public AudioClip[] musics;
    public TextMesh[] musictext;
    public TextMesh[] allsndtext;
    public TextMesh[] carsndtext;
    public TextMesh btnMusicofftext;

    public AudioSource sndBtn;

    /// <summary>
    /// Index of the car shown in the garage; it is written to PlayerPrefs only when btnStart is
    /// pressed, so browsing alone does not change the saved choice.
    /// </summary>
    int playercar = 0;

    /// <summary>
    /// Mirrors the playercash PlayerPrefs value; each change is written back and shown in both
    /// tmcash and tmcashhome.
    /// </summary>
    public float playerMoney;

    Store objStore;

    static Action<bool> fl;

    void Awake()
    {
        // Restores normal time flow on entering the menu; WaitForSeconds in adfailclose depends on
        // it.
        Time.timeScale = 1.0f;
    }

    // Use this for initialization
    void Start()
    {
        CommonFunc.showbanner();
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();
        // Sign-in is only attempted when CheckInternetConnection reports a connection, and the
        // callback only logs the outcome.
        if (CommonFunc.CheckInternetConnection())
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("Authentication successful");
                    string userInfo = "Username: " + Social.localUser.userName +
                        "\nUser ID: " + Social.localUser.id +
                        "\nIsUnderage: " + Social.localUser.underage;
                    Debug.Log(userInfo);
                }
                else
                {
                    Debug.Log("Authentication failed");

                }
            });
        }
        // Down handlers clear highlights and Up handlers act, so both events are hooked for every
        // button.
        foreach (ObserverCollider btnCollider in btnColliders)
        {
            btnCollider.TouchDown += processButtonsDown;
            btnCollider.TouchUp += processButtonsUp;
        }

        foreach (ObserverCollider btnCollider in btnCollidersPop)
        {
            btnCollider.TouchDown += processButtonsDownPop;
            btnCollider.TouchUp += processButtonsUpPop;
        }

        // The reward handler is subscribed before caching, so a completed Chartboost video reaches
        // addRewardcash.
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.cacheRewardedVideo(CBLocation.Default);

        // On the first run each key gets its default, so later reads find a defined value: car 0,
        // track 0, music on, car sound on, all sound on, control 0, zero cash and score, camera 0.
        if (!PlayerPrefs.HasKey("playercar"))
        {
            PlayerPrefs.SetInt("playercar", 0);
        }
        if (!PlayerPrefs.HasKey("music"))
        {
            PlayerPrefs.SetInt("music", 0);
        }
        if (!PlayerPrefs.HasKey("ismusic"))
        {
            PlayerPrefs.SetInt("ismusic", 1);
        }
        if (!PlayerPrefs.HasKey("carsnd"))
        {
            PlayerPrefs.SetInt("carsnd", 1);
        }
        if (!PlayerPrefs.HasKey("allsnd"))
        {
            PlayerPrefs.SetInt("allsnd", 1);
        }
        if (!PlayerPrefs.HasKey("control"))
        {
            PlayerPrefs.SetInt("control", 0);
        }
        if (!PlayerPrefs.HasKey("playercash"))
        {
            PlayerPrefs.SetFloat("playercash", 0);
        }
        if (!PlayerPrefs.HasKey("score"))
        {
            PlayerPrefs.SetFloat("score", 0);
        }
        if (!PlayerPrefs.HasKey("playercam"))
        {
            PlayerPrefs.SetInt("playercam", 0);
        }

        playerMoney = PlayerPrefs.GetFloat("playercash");
        playercar = PlayerPrefs.GetInt("playercar");
        // Shows the saved car; fadeOver later hides all cars before it activates the current one.
        cars[playercar].SetActive(true);

        musicplay = GameObject.Find("music").audio;

        // Marks the saved control scheme by enabling its yes child.
        contols[PlayerPrefs.GetInt("control")].transform.FindChild("yes").gameObject.SetActive(true);

        // setMusicPlay applies the saved volume and switch labels; setMusicStart then either
        // starts the track or only relabels it.
        setMusicPlay();

        setMusicStart();

        tmcash.text = playerMoney.ToString();
        tmcashhome.text = playerMoney.ToString();

        // When the level0locked key is absent, savePlayerData runs before getPlayerData loads the
        // data.
        if (!PlayerPrefs.HasKey("level0locked"))
        {
            CommonFunc.savePlayerData();
        }
        CommonFunc.getPlayerData();

        // Needed by showStore, which btnShop calls.
        objStore = GameObject.Find("storeScript").GetComponent<Store>();
    }

    /// <summary>
    /// If music is already playing, for example kept alive across scenes by DontDestroyOnLoad, this
    /// only restores the volume and highlights the saved track or the Off label; otherwise setMusic
    /// starts the saved track when music is enabled.
    /// </summary>
    void setMusicStart()
    {
        if (musicplay.isPlaying)
        {
            musicplay.volume = 1;
            //music sound
            if (PlayerPrefs.GetInt("ismusic") == 1)
            {
                btnMusicofftext.color = Color.white;
               
                int musicindex = PlayerPrefs.GetInt("music");
                musictext[musicindex].color = Color.yellow;
            }
            else if (PlayerPrefs.GetInt("ismusic") == 0)
            {
                btnMusicofftext.color = Color.yellow;
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("ismusic") == 1)
            {
                setMusic();
                DontDestroyOnLoad(musicplay);
            }
        }
    }

    //----------------------------------------------------------------------- sound-----------------
    void setMusicPlay()
    {
        //all sound
     
        if (PlayerPrefs.GetInt("allsnd") == 0)
        {
            // With all sound off, the global listener volume is zeroed, so music and effects are
            // muted together; allsndtext[0] is the Off label, and the marker line sits at x 5 for
            // Off and x 1.3 for On.
            AudioListener.volume = 0;
            allsndtext[0].color = Color.yellow;
            allsndtext[1].color = Color.white;
            itweenMoveto(allsndline, "x", 5f, 0.5f);

            icnsnd.renderer.material = sndOff;
        }
        else if (PlayerPrefs.GetInt("allsnd") == 1)
        {
            AudioListener.volume = 1;
            allsndtext[0].color = Color.white;
            allsndtext[1].color = Color.yellow;
            itweenMoveto(allsndline, "x", 1.3f, 0.5f);
            icnsnd.renderer.material = sndOn;
        }

        //car sound

        if (PlayerPrefs.GetInt("carsnd") == 1)
        {
            // carsnd is only stored and shown in this file; the same label and line layout applies
            // as for all sound.
            carsndtext[0].color = Color.white;
            carsndtext[1].color = Color.yellow;
            itweenMoveto(carsndline, "x", 1.3f, 0.5f);
        }
        else if (PlayerPrefs.GetInt("carsnd") == 0)
        {
            carsndtext[0].color = Color.yellow;
            carsndtext[1].color = Color.white;
            itweenMoveto(carsndline, "x", 5f, 0.5f);
        }

        //music sound

        if (PlayerPrefs.GetInt("ismusic") == 1)
        {
            btnMusicofftext.color = Color.white;
        }
        else if (PlayerPrefs.GetInt("ismusic") == 0)
        {
            btnMusicofftext.color = Color.yellow;
        }
    }

    /// <summary>
    /// Plays the saved track index; that index must be valid for both musics and musictext.
    /// </summary>
    void setMusic()
    {
        if (PlayerPrefs.GetInt("ismusic") == 1)
        {
            int musicindex = PlayerPrefs.GetInt("music");
            musicplay.clip = musics[musicindex];
            musicplay.Play();

            musicplay.volume = 1;
            musictext[musicindex].color = Color.yellow;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Android's back button arrives as Escape, and on this screen it quits the app.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }


    /// <summary>
    /// Dispatches on the released collider's name, with tag checks for the music and control lists;
    /// the first matching branch wins, so the tag checks only run for names that no earlier branch
    /// matched.
    /// </summary>
    public void processButtonsUp(ObserverTouch hitinfo)
    {
        string btnName = hitinfo.TouchCollider.name;

        if (btnName == "btnSetting")
        {
            sndBtn.Play();
            // The home and settings panels slide vertically in opposite directions; btnBacksetting
            // reverses the move.
            itweenMoveto(homepop, "y", -2f, 1f);
            itweenMoveto(settingpop, "y", 0f, 1f);
        }
        else if (btnName == "btnBacksetting")
        {
            sndBtn.Play();
            itweenMoveto(homepop, "y", 0f, 1.5f);
            itweenMoveto(settingpop, "y", 13f, 1f);
        }
        else if (btnName == "btnControl")
        {
            sndBtn.Play();
            // insettingpop slides between the control page at x 0 and the sound page at x -15, and
            // mainPopline moves with it as the tab marker.
            itweenMoveto(insettingpop, "x", 0f, 1f);
            itweenMoveto(mainPopline, "x", -3f, 1f);
        }
        else if (btnName == "btnSnd")
        {
            sndBtn.Play();
            itweenMoveto(insettingpop, "x", -15f, 1f);
            itweenMoveto(mainPopline, "x", 3.5f, 1f);
        }
        else if (btnName == "btnPlay")
        {
            sndBtn.Play();
            itweenMoveto(btnVideoad, "y", -2.55f, 1f);
            // Moves this object to z -11 toward the garage, and btnBackgarage returns it to -15;
            // fadeOver is called directly to set up the current car and its Start or Buy state.
            itweenMoveto(gameObject, "z", -11f, 2f);
            itweenMoveto(homepop, "y", -5f, 1f);
            itweenMoveto(garagepop, "y", -0.5f, 1f);
            fadeOver();
        }
        else if (btnName == "btnStart")
        {
            sndBtn.Play();
            // Saves the browsed car only now, so the level loads the car shown.
            PlayerPrefs.SetInt("playercar", playercar);
            loadingPop.SetActive(true);
            Application.LoadLevel("Level");
        }
        else if (btnName == "btnShop")
        {
            sndBtn.Play();
            openPopup();
            showStore();
        }

        else if (btnName == "btnHighscore")
        {
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(CommonFunc.HighScoresId);
        }
        else if (btnName == "btnRate")
        {
            //goto link google play
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.taldeto.smrush");
        }
        else if (btnName == "btnYoutube")
        {
            //goto youtube chanel
            Application.OpenURL("https://www.youtube.com/playlist?list=PLACEHOLDER_PLAYLIST_ID");
        }
        else if (btnName == "btnBackgarage")
        {
            sndBtn.Play();
            itweenMoveto(btnVideoad, "y", -1.32f, 1f);

            lockscreen.SetActive(false);
            itweenMoveto(gameObject, "z", -15f, 2f);


            itweenMoveto(homepop, "y", 0f, 1f);
            itweenMoveto(garagepop, "y", -6f, 1f);
        }
        else if (btnName == "btnNextcar")
        {
            sndBtn.Play();
            // The index is capped at 4 here and floored at 0 in btnPrevcar. The car swap waits
            // until fadeplane reaches full opacity; fadeOver then runs on this object, and its
            // closePopup enables the buttons that openPopup disabled.
            if (playercar < 4)
            {
                playercar += 1;
                openPopup();
                iTween.FadeTo(fadeplane, iTween.Hash("alpha", 1, "time", 0.5f, "oncomplete", "fadeOver", "oncompletetarget", gameObject));
            }
        }
        else if (btnName == "btnPrevcar")
        {
            sndBtn.Play();
            if (playercar > 0)
            {
                playercar -= 1;
                openPopup();
                iTween.FadeTo(fadeplane, iTween.Hash("alpha", 1, "time", 0.5f, "oncomplete", "fadeOver", "oncompletetarget", gameObject));
            }
        }
        else if (btnName == "btnBuy")
        {
            sndBtn.Play();
            // The price is stored as text under car<N>price and parsed as a float. For example,
            // with 1200 cash and a price of 1000 for index 2, cash becomes 200, is saved, and
            // car2locked is set to no before the fade shows the Start button.
            float carprice = float.Parse(CommonFunc.getGameDictionaryData("car" + playercar.ToString() + "price"));
            if (playerMoney >= carprice)
            {
                playerMoney = playerMoney - carprice;
                tmcash.text = playerMoney.ToString();
                tmcashhome.text = playerMoney.ToString();
                PlayerPrefs.SetFloat("playercash", playerMoney);

                CommonFunc.changeGameDictionary("car" + playercar.ToString() + "locked", "no");



                openPopup();
                iTween.FadeTo(fadeplane, iTween.Hash("alpha", 1, "time", 0.5f, "oncomplete", "fadeOver", "oncompletetarget", gameObject));
            }
            else
            {
                // Not enough cash: the main buttons stay disabled until btnBackfail on the popup
                // calls closePopup.
                openPopup();
                itweenMoveto(failcarbuy, "y", 0f, 1f);
            }

        }

            //music list
        else if (hitinfo.TouchCollider.tag == "music")
        {
            // Music entries are named by their track index, so the name must parse to a valid
            // index; processButtonsDown has already reset every label to white.
            int musicindex = int.Parse(btnName);
            musictext[musicindex].color = Color.yellow;
            musicplay.clip = musics[musicindex];
            PlayerPrefs.SetInt("music", musicindex);
            if (!musicplay.isPlaying)
            {
                musicplay.Play();
                DontDestroyOnLoad(musicplay);
            }
            else
            {
                musicplay.Play();
            }
            // Choosing a track also turns music back on.
            PlayerPrefs.SetInt("ismusic", 1);
        }
        else if (btnName == "btnMusicoff")
        {

            btnMusicofftext.color = Color.yellow;
           
            PlayerPrefs.SetInt("ismusic", 0);

            musicplay.Stop();

            // With music off, no track label stays highlighted.
            for (int i = 0; i < musictext.Length; i++)
            {
                musictext[i].color = Color.white;
            }
        }

            //sound list
        else if (btnName == "btnAllsndoff")
        {
            // These branches repeat setMusicPlay's display for the new value and persist the
            // choice.
            PlayerPrefs.SetInt("allsnd", 0);
            //sounds all
            AudioListener.volume = 0;
            itweenMoveto(allsndline, "x", 5f, 0.5f);
            allsndtext[1].color = Color.white;
            allsndtext[0].color = Color.yellow;
            icnsnd.renderer.material = sndOff;
        }
        else if (btnName == "btnAllsndon")
        {
            PlayerPrefs.SetInt("allsnd", 1);
            AudioListener.volume = 1;
            itweenMoveto(allsndline, "x", 1.3f, 0.5f);
            allsndtext[0].color = Color.white;
            allsndtext[1].color = Color.yellow;
            icnsnd.renderer.material = sndOn;
        }
        else if (btnName == "btnCarsndoff")
        {
            PlayerPrefs.SetInt("carsnd", 0);
            //car sound
            carsndtext[0].color = Color.yellow;
            carsndtext[1].color = Color.white;
            itweenMoveto(carsndline, "x", 5f, 0.5f);
        }
        else if (btnName == "btnCarsndon")
        {
            PlayerPrefs.SetInt("carsnd", 1);
            carsndtext[0].color = Color.white;
            carsndtext[1].color = Color.yellow;
            itweenMoveto(carsndline, "x", 1.3f, 0.5f);
        }
        else if (hitinfo.TouchCollider.tag == "control")
        {
            // Control entries are named by their scheme index; processButtonsDown has already
            // hidden every yes marker, so only the touched one shows.
            sndBtn.Play();
            hitinfo.TouchCollider.gameObject.transform.FindChild("yes").gameObject.SetActive(true);
            PlayerPrefs.SetInt("control", int.Parse(btnName));
        }
            //free money

        else if (btnName == "btnVideoad")
        {
            Debug.Log("video ad");
            // Ads are only requested on Android: Unity Ads first, then a cached Chartboost
            // rewarded video; if neither is ready, the failure notice appears and closes after two
            // seconds.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (UnityEngine.Advertisements.Advertisement.isReady())
                {
                    UnityAdsHelper.showVideoAd();
                }
                else if (Chartboost.hasRewardedVideo(CBLocation.Default))
                {
                    Chartboost.showRewardedVideo(CBLocation.Default);
                }
                else
                {
                    openPopup();
                    adfail.SetActive(true);
                    StartCoroutine(adfailclose());
                }
            }
        }
    }

    /// <summary>
    /// Waits in scaled time, then hides the notice and enables the main buttons again.
    /// </summary>
    IEnumerator adfailclose()
    {
        yield return new WaitForSeconds(2);
        adfail.SetActive(false);
        closePopup();
    }

    /// <summary>
    /// The reward amount passed by Chartboost is not used; each completed video adds a fixed 500.
    /// </summary>
    void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        addRewardcash();
    }

    public void addRewardcash()
    {
        // For example, 1200 becomes 1700, which is saved to playercash and shown in both cash
        // labels.
        playerMoney = playerMoney + 500;
        PlayerPrefs.SetFloat("playercash", playerMoney);
        tmcash.text = playerMoney.ToString();
        tmcashhome.text = playerMoney.ToString();
        Debug.Log("500 $ add..");
    }

    /// <summary>
    /// Runs on touch down, before the matching up handler, and clears highlights so that the up
    /// handler marks only the chosen track or control.
    /// </summary>
    public void processButtonsDown(ObserverTouch hitinfo)
    {
        if (hitinfo.TouchCollider.tag == "music")
        {

            btnMusicofftext.color = Color.white;
            
            for (int i = 0; i < musictext.Length; i++)
            {
                musictext[i].color = Color.white;
            }
        }
        else if (hitinfo.TouchCollider.tag == "control")
        {
           

            for (int i = 0; i < contols.Length; i++)
            {
                contols[i].transform.FindChild("yes").gameObject.SetActive(false);
            }
        }
    }










    //----------------------------------------------
    //----------------------------------------------POPUP--------------------------
    public void processButtonsUpPop(ObserverTouch hitinfo)
    {
        string btnName = hitinfo.TouchCollider.name;

        // The only popup button handled: it hides the failed-purchase popup and enables the main
        // buttons.
        if (btnName == "btnBackfail")
        {
            sndBtn.Play();
            closePopup();
            itweenMoveto(failcarbuy, "y", 15f, 1f);
        }
    }

    public void processButtonsDownPop(ObserverTouch hitinfo)
    {
        string btnName = hitinfo.TouchCollider.name;
    }




    /// <summary>
    /// Blocks the main buttons by disabling their colliders; buttons in btnCollidersPop are not
    /// affected.
    /// </summary>
    public void openPopup()
    {
        foreach (ObserverCollider btnCollider in btnColliders)
        {
            btnCollider.collider.enabled = false;
        }
    }

    public void closePopup()
    {
        foreach (ObserverCollider btnCollider in btnColliders)
        {
            btnCollider.collider.enabled = true;
        }
    }

    /// <summary>
    /// Deactivates every car and activates the one at playercar. An unlocked car (locked value no)
    /// gets the Start button; otherwise Buy, the price and the lock screen are shown. It then fades
    /// fadeplane back out and enables the buttons.
    /// </summary>
    private void fadeOver()
    {
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].SetActive(false);
        }
        cars[playercar].SetActive(true);

        if (CommonFunc.getGameDictionaryData("car" + playercar.ToString() + "locked") == "no")
        {
            garagepop.transform.FindChild("btnStart").gameObject.SetActive(true);
            garagepop.transform.FindChild("btnBuy").gameObject.SetActive(false);
            lockscreen.SetActive(false);
        }
        else
        {
            garagepop.transform.FindChild("btnStart").gameObject.SetActive(false);
            garagepop.transform.FindChild("btnBuy").gameObject.SetActive(true);
            carprice.text = "$ " + CommonFunc.getGameDictionaryData("car" + playercar.ToString() + "price");
            lockscreen.SetActive(true);
        }

        iTween.FadeTo(fadeplane, iTween.Hash("alpha", 0, "time", 1.5f, "oncomplete", "setCargarage", "oncompletetarget", gameObject));

        closePopup();

    }

    private void setCargarage()
    {

    }

    /// <summary>
    /// Moves one local axis to the given value over time seconds; axis is passed straight through
    /// as the iTween hash key.
    /// </summary>
    private void itweenMoveto(GameObject objgame, string axis, float value, float time)
    {
        iTween.MoveTo(objgame, iTween.Hash(axis, value, "time", time, "islocal", true));
    }

    public void showStore()
    {
        // Products are fetched only when online; otherwise the store's message popup shows an
        // error text.
        if (CommonFunc.CheckInternetConnection())
        {
            objStore.FetchProducts();
        }
        else
        {
            objStore.popupStoreMessage.SetActive(true);
            objStore.tmStoreMsg.text = "Error! Store needs\n an Internet connection\n Please check your\n Internet connection";
            objStore.popupStoreMessage.SetActive(true);
        }
    }
}
