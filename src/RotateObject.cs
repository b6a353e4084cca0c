/*
 * Spins the object each frame around the axis named by rotaionAxis ("x", "y" or "z", in either
 * case) at rotationSpeed degrees per second, and any other value leaves it still.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour {

	public float rotationSpeed = 0;
	public string rotaionAxis;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (rotaionAxis == "X" || rotaionAxis == "x") {
			transform.Rotate (new Vector3 (rotationSpeed, 0, 0) * Time.deltaTime);
		} else if (rotaionAxis == "Y" || rotaionAxis == "y") {
			transform.Rotate (new Vector3 (0, rotationSpeed, 0) * Time.deltaTime);
		} else if (rotaionAxis == "Z" || rotaionAxis == "z") {
			transform.Rotate (new Vector3 (0, 0, rotationSpeed) * Time.deltaTime);
		}
	}
}
