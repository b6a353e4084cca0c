/*
 * Lowers the player's car to a highSpeed of 45 and a maxSteeringAngle of 40 while it is inside a
 * trigger tagged "bmsave", and sets 100 and 44 when it leaves.
 */
using UnityEngine;

public class BMpause : MonoBehaviour {
	private Car objcar;
	// Use this for initialization
	void Start () {
	objcar = GameObject.Find("player"+PlayerPrefs.GetInt("playercar")).GetComponent<Car>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter (Collider other) 
	{	
		if(other.tag=="bmsave") 
		{
			objcar.highSpeed = 45;
			objcar.maxSteeringAngle = 40;
		}
	}
	
	void OnTriggerExit (Collider other) 
	{		
		if(other.tag=="bmsave") 
		{
			objcar.highSpeed = 100;	
			objcar.maxSteeringAngle = 44;
		}
	}

}
