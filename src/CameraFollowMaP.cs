using UnityEngine;

public class CameraFollowMaP : MonoBehaviour {
	public Transform target;
	public float distance;
	// Use this for initialization
	void Start () {
	target = GameObject.Find("player"+PlayerPrefs.GetInt("playercar")).transform;
		
	}
	
	// Update is called once per frame
	void LateUpdate () {
		
	// Height 600 stays above the map arrow at 500; pitch 90 looks straight down.
	transform.position = new Vector3(target.position.x,600,target.position.z+distance);
		transform.localEulerAngles = new Vector3(90,target.localEulerAngles.y,target.localEulerAngles.z);
		
	}
}
