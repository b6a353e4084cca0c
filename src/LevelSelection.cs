/*
 * Runs a level-select screen where touches on two sets of colliders either slide the level strip,
 * leave the scene, or open a popup to buy a locked level. Lock state and prices come from
 * CommonFunc's game dictionary under keys of the form "level"+number+suffix, and cash comes from
 * PlayerPrefs "playercash". While the popup is open the main buttons' colliders are off, and a
 * purchase deducts cash, unlocks the level and redraws the icons.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public ObserverCollider[] btnColliders;
	public ObserverCollider[] btnCollidersPop;

	public GameObject[] levels;
	public GameObject levelObj;
	public GameObject askPop;
	public GameObject btnYes;
	public GameObject warning;
	public GameObject loadingPop;

	public TextMesh cashUnlock;
	public TextMesh playercash;

	public AudioSource sndBtn;

	/// <summary>
	/// Being static, the chosen level survives the scene load to GamePlay.
	/// </summary>
	public static int levelnumber = 0;

	/// <summary>
	/// Read from PlayerPrefs in Start and written back on each purchase.
	/// </summary>
	float playermoney = 0;
	/// <summary>
	/// Set when the popup opens and charged when btnYes is pressed.
	/// </summary>
	float levelPrice = 0;

	void Start () {
		Time.timeScale = 1;
		foreach(ObserverCollider obsCollider in btnColliders) {
			obsCollider.TouchDown += new ObserverColliderTouchEventHandler (processButtonsDown);
			obsCollider.TouchUp   += new ObserverColliderTouchEventHandler (processButtonsUp);
		}

		foreach(ObserverCollider obsCollider in btnCollidersPop) {
			obsCollider.TouchDown += new ObserverColliderTouchEventHandler (processButtonsDownPop);
			obsCollider.TouchUp   += new ObserverColliderTouchEventHandler (processButtonsUpPop);
		}

		setLevels ();
		playermoney = PlayerPrefs.GetFloat ("playercash");
		playercash.text = playermoney.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void processButtonsUp (ObserverTouch hitinfo) {
		string name = hitinfo.TouchCollider.name;
		sndBtn.Play ();
		if (name == "btnNext") {
			// Slides the strip to its second page at local x -18, while btnPrev returns it to 0.
			itweenMoveto (levelObj,"x",-18,1f);
		} else if (name == "btnPrev") {
			itweenMoveto (levelObj,"x",0,1f);
		} else if (name == "btnBack") {
			loadingPop.SetActive(true);
			Application.LoadLevel("Menu");
		} else if (hitinfo.TouchCollider.tag == "level") {
			// Level colliders must be named with their integer level number, or int.Parse throws.
			levelnumber = int.Parse(name);
			if (CommonFunc.getGameDictionaryData("level"+levelnumber.ToString()+"locked") == "no") {
				loadingPop.SetActive(true);
				Application.LoadLevel("GamePlay");
			} else {
				openPopup ();
				itweenMoveto (askPop,"y",0,1f);
				// Example: with uprice "500" and 300 cash, the popup shows "$ 500 cash.", hides
				// btnYes and shows the warning.
				levelPrice = float.Parse(CommonFunc.getGameDictionaryData("level"+levelnumber.ToString()+"uprice"));
				cashUnlock.text = "$ "+levelPrice.ToString()+" cash.";
				if (playermoney >= levelPrice) {
					btnYes.SetActive(true);
					warning.SetActive(false);
				} else {
					btnYes.SetActive(false);
					warning.SetActive(true);
				}
			}
		}
	}

	public void processButtonsDown (ObserverTouch hitinfo) {
		string name = hitinfo.TouchCollider.name;
	}

	public void processButtonsUpPop (ObserverTouch hitinfo) {
		string name = hitinfo.TouchCollider.name;
		if (name == "btnBacklevel") {
			// A zero duration moves the popup back to local y 13 at once.
			itweenMoveto (askPop,"y",13f,0);
			closePopup();
		} else if (name == "btnYes") {
			// btnYes is active only when playermoney >= levelPrice, so cash does not go below zero
			// here.
			playermoney = playermoney - levelPrice;
			PlayerPrefs.SetFloat ("playercash",playermoney);
			playercash.text = playermoney.ToString ();
			CommonFunc.changeGameDictionary("level"+levelnumber.ToString()+"locked","no");
			setLevels();
			itweenMoveto (askPop,"y",13f,0);
			closePopup();
		}
	}

	public void processButtonsDownPop (ObserverTouch hitinfo) {
		string name = hitinfo.TouchCollider.name;
	}

	void openPopup () {
		foreach (ObserverCollider obsCollider in btnColliders) {
			obsCollider.collider.enabled = false;
		}
	}

	void closePopup () {
		foreach (ObserverCollider obsCollider in btnColliders) {
			obsCollider.collider.enabled = true;
		}
	}

	void setLevels () {
		int price = 0;
		// The levels array needs at least CommonFunc.totallevels entries, each with earnValue,
		// lock and unlock children.
		for(int i=0;i<CommonFunc.totallevels;i++) {
			price = int.Parse (CommonFunc.getGameDictionaryData ("level" + i.ToString () + "price"));
			levels [i].transform.FindChild ("earnValue").GetComponent<TextMesh> ().text = price.ToString();
			if (CommonFunc.getGameDictionaryData ("level" + i.ToString () + "locked") == "no") {
				levels [i].transform.FindChild ("lock").gameObject.SetActive (false);
				levels [i].transform.FindChild ("unlock").gameObject.SetActive (true);	
			} else {
				levels [i].transform.FindChild ("lock").gameObject.SetActive (true);
				levels [i].transform.FindChild ("unlock").gameObject.SetActive (false);	
			}
		}
	}

	void itweenMoveto (GameObject objgame,string axis,float value,float time) {
		iTween.MoveTo (objgame, iTween.Hash (axis,value,"time",time,"islocal",true));
	}
}
