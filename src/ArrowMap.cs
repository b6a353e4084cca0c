using UnityEngine;

public class ArrowMap : MonoBehaviour {
	public Transform target;
	public float distance;
	// Use this for initialization
	void Start () {
	// The car object is named player plus the saved playercar index, e.g. player2.
	target = GameObject.Find("player"+PlayerPrefs.GetInt("playercar")).transform; 
	}
	
	// Update is called once per frame
	void LateUpdate () {
	transform.position = new Vector3(target.position.x,500,target.position.z+distance);
	transform.localEulerAngles = new Vector3(90,target.localEulerAngles.y-90,target.localEulerAngles.z);
	}
}
