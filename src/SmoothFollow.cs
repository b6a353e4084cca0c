using UnityEngine;

/// <summary>
/// Chase camera that aims along the car's direction of travel rather than the way the car faces.
/// </summary>
public class SmoothFollow : MonoBehaviour
{

    public Transform target;
    private Vector3 camTrans;
    // The distance in the x-z plane to the target	
    public float targetHeight = 1.5f;
    public float distance = 10.0f;
    // the height we want the camera to be above the target
    public float height = 3.0f;
    public float heightDamping = 4.0f;
    public float rotationDamping = 2.0f;
    public float turnFromInput = 45.0f;

    void Start()
    {
        // The name must match the car index saved by the menu.
        target = GameObject.Find("player" + PlayerPrefs.GetInt("playercar").ToString()).transform;
    }

    void LateUpdate()
    {
        // A car standing still has no direction of travel, so the aim keeps to its heading.
        Vector3 travel = new Vector3(target.rigidbody.velocity.x, 0, target.rigidbody.velocity.z);
        float wantedRotationAngle = travel.magnitude == 0 ? target.eulerAngles.y : Quaternion.LookRotation(travel).eulerAngles.y;

        // Steering input turns the aim by up to turnFromInput degrees, 45 by default.
        wantedRotationAngle += Input.GetAxis("Horizontal") * turnFromInput;


        float wantedHeight = target.position.y + height;


        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;


        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        var currentRotation = Quaternion.EulerAngles(0, currentRotationAngle * Mathf.Deg2Rad, 0);

        Vector3 temppos = target.position;
        temppos.y += targetHeight;

        transform.position = temppos;


        // The camera is pulled back by distance along the heading from a point targetHeight above
        // the car, and its height is then replaced with the damped value.
        transform.position -= currentRotation * Vector3.forward * distance;

        camTrans = transform.position;

        transform.position = new Vector3(camTrans.x, currentHeight, camTrans.z);

        // Always look at the target
        transform.LookAt(temppos);
    }
}
