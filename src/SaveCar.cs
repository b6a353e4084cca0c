/*
 * Counts how long this object stays inside a trigger tagged bmsave; after more than three seconds
 * it calls savecar once on the GamePlay component of scriptObject. Leaving the trigger cancels the
 * count, and entering again restarts it from zero.
 */
using UnityEngine;

public class SaveCar : MonoBehaviour {

	// Use this for initialization

    float savetime;

    bool savecar;

    GamePlay objgame;

	void Start () {
        objgame = GameObject.Find("scriptObject").GetComponent<GamePlay>();
	}
	
	// Update is called once per frame
	void Update () {
        if (savecar)
        {
            savetime += Time.deltaTime;
            if (savetime > 3)
            {
                objgame.savecar();
                savecar = false;
            }
        }
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "bmsave")
        {
            savetime = 0;
            savecar = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "bmsave")
        {
            savecar = false;
        }
    }
}
