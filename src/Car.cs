/*
 * Drives a player car by turning arrow keys, touch flags or device tilt into a motor speed and a
 * wheel steering rotation. Update only records key presses and releases in the isAccelerate, ideal
 * and isBrake flags. FixedUpdate reads those flags each physics step, ramps motorInput, adds
 * acceleration and drag to motorSpeed, and copies it to the driven Wheel components. Trigger and
 * collision handlers call the GamePlay object found in Start to fail or clear the level, and blast
 * knocks the wheels off as loose rigid bodies.
 */
using UnityEngine;

public class Car : MonoBehaviour
{  
    public Transform wheelFL;
    public Transform wheelFR;
    public Transform wheelBL;
    public Transform wheelBR;
    public bool frontWheelSteering = true;
    public bool rearWheelSteering;
    public bool frontWheelDrive = true;
    public bool rearWheelDrive = true;
    public Vector3 centerOfMass;
	public float minSteeringAngle = 6;
    public float maxSteeringAngle = 50;
    public float highSpeed = 19;
    public float motorMass = 1;
    public float motorDrag = 1;
    public float maxAcceleration = 60;
    public float maxMotorSpeed = 40;
    public float minTorque = 35.0f;
    public float maxTorque = 45.0f;
    public float maxReverseSpeed = 10;
    public float steeringInputIncr = 1.0f;
    public float motorInputIncr = 1.0f;
    
    private Wheel scriptWheelFL;
    private Wheel scriptWheelFR;
    private Wheel scriptWheelBL;
    private Wheel scriptWheelBR;  
    public float steeringInput;
    public float motorInput;
    public float motorTorque;
    public float motorAccel;
    public float motorSpeed;
	public float steeringAngle;
    /// <summary>
    /// Reset to false in Awake because static values outlive a scene reload.
    /// </summary>
    public static bool isGameOver=false;
    public static bool isLevelCleared=false;
	public bool isTurnLeft;
	public bool isTurnRight;
	/// <summary>
	/// While true, FixedUpdate lowers a positive motorSpeed by 2 each step and lets engine pitch
	/// fall toward 0.9.
	/// </summary>
	public bool ideal;
    public bool isAccelerate;
	public bool isBrake;
	public bool nos;
	/// <summary>
	/// While true, a negative motorSpeed rises by 1 each physics step.
	/// </summary>
	public bool backidel;
    private bool boostActive30;
    private bool boostActive50;
    private float boosttime;
	private GamePlay objGame;
	public AudioSource mainCarsound;
	public float vlmmaincarsound;
	
    void Awake() 
    {
		isGameOver=false;
		isLevelCleared=false;
        // Each wheel Transform must carry a Wheel component, or the assignments below throw.
        scriptWheelFL = wheelFL.GetComponent<Wheel>();
        scriptWheelFR = wheelFR.GetComponent<Wheel>();
        scriptWheelBL = wheelBL.GetComponent<Wheel>();
        scriptWheelBR = wheelBR.GetComponent<Wheel>();
        
        scriptWheelFL.car = this;
        scriptWheelFR.car = this;
        scriptWheelBL.car = this;
        scriptWheelBR.car = this;

    }
 
	void  Start()
	{	
		nos=true;
		boostActive30=false;
		boostActive50=false;
		rigidbody.centerOfMass = centerOfMass;
		
		if (frontWheelDrive) 		
			scriptWheelFL.driven = scriptWheelFR.driven = true;
	
		if (rearWheelDrive)		
			scriptWheelBL.driven = scriptWheelBR.driven = true;
	
			
		// A "carsnd" value of 1 uses the inspector volume and 0 mutes. Any other value leaves the
		// AudioSource volume as it was.
		if(PlayerPrefs.GetInt("carsnd")==1)
		{
			mainCarsound.volume=vlmmaincarsound;
		}
		else if(PlayerPrefs.GetInt("carsnd")==0)
		{
			mainCarsound.volume=0;
		}
        
		// Needs a scene object named "scriptObject" with a GamePlay component, which the trigger
		// and blast handlers call.
		objGame = GameObject.Find("scriptObject").GetComponent<GamePlay>();
	}
	
	void LateUpdate()
	{
	}
	
    void  Update()
    {
        #region Input Controls 
		
		// The else-if chain handles one arrow event per frame, so a down-arrow event in the same
		// frame as an up-arrow event is skipped.
		if(Input.GetKeyDown(KeyCode.UpArrow))
        	{
				// Only a constraint that freezes exactly X or exactly Z matches, because combined
				// enum flags equal neither value.
				if (rigidbody.constraints == RigidbodyConstraints.FreezePositionX || rigidbody.constraints == RigidbodyConstraints.FreezePositionZ)
				{
					transform.rigidbody.constraints = RigidbodyConstraints.None;
				}
				isAccelerate=true;
				ideal=false;
				isBrake=false;
			}
		 else if(Input.GetKeyUp(KeyCode.UpArrow))
        	{
				isAccelerate=false;
				ideal=true;
				motorInput=0;
			}
	     else if(Input.GetKeyDown(KeyCode.DownArrow))
        	{
				if (rigidbody.constraints == RigidbodyConstraints.FreezePositionX || rigidbody.constraints == RigidbodyConstraints.FreezePositionZ)
				{
					transform.rigidbody.constraints = RigidbodyConstraints.None;
				}
				isBrake=true;
				isAccelerate=false;
			
			}
		else if(Input.GetKeyUp(KeyCode.DownArrow))
        	{
				isBrake=false;
				motorInput=0;
			}
    }
        #endregion

    void  FixedUpdate()
    {
		// Any other "control" value leaves steeringInput unchanged.
		if(Application.platform==RuntimePlatform.OSXEditor)
		{
	 		steeringInput =  Input.GetAxis("Horizontal");
		}
		else if(PlayerPrefs.GetInt("control")==2 || PlayerPrefs.GetInt("control")==3)
		{
			// Turning moves steeringInput by 2 × steeringInputIncr per second and releasing eases
			// it back toward 0. The bound is checked before the add, so it can pass ±1 by one
			// step; at 0.02 s and an incr of 1 that is 0.04.
			if(isTurnLeft)
		 	{
		 		if(steeringInput>=-1)
		 			steeringInput += Time.deltaTime * -steeringInputIncr*2;
		 	}
		 	else
		 	{ 
		 		if(steeringInput<0)
		 			steeringInput += Time.deltaTime * steeringInputIncr*2;
		 	}
		 	if(isTurnRight)
		 	{
		 		if(steeringInput<=1)
		 		steeringInput += Time.deltaTime * steeringInputIncr*2;
		 	}
		 	else
		 	{
		 		if(steeringInput>0)
		 			steeringInput += Time.deltaTime * -steeringInputIncr*2;
			}
		}
		else if(PlayerPrefs.GetInt("control")==0 || PlayerPrefs.GetInt("control")==1)
		{

	// Tilt only steers while the normalized x is within ±0.5, so steering spans -1.25 to 1.25.
	// Outside that band the last value is kept.
	if(Input.acceleration.normalized.x<=0.5f)
	{
	if(Input.acceleration.normalized.x>=-0.5f)
	{
		if(Input.deviceOrientation==DeviceOrientation.LandscapeRight || Screen.orientation==ScreenOrientation.LandscapeRight)
		steeringInput = Input.acceleration.normalized.x*2.5f;
		else if(Input.deviceOrientation==DeviceOrientation.LandscapeLeft || Screen.orientation==ScreenOrientation.LandscapeLeft)
			steeringInput = Input.acceleration.normalized.x*2.5f;
	}
	}
        }

       // Also adds 2 per step to a negative motorSpeed so reverse ends quickly, and raises pitch
       // by 0.015 per step up to about 1.6.
       if (isAccelerate)
        { 
            if ( motorInput <= 1) motorInput += Time.deltaTime * motorInputIncr;
			if(motorSpeed<0)	
			{
				motorSpeed += 2;
			}
	if(!mainCarsound.isPlaying)
			mainCarsound.Play();
		
		if(mainCarsound.pitch<1.6f)
		{
			mainCarsound.pitch+=0.015f;
		}
				
		}
	
		if (ideal)
        {
			  if ( motorSpeed > 0){
					motorSpeed-=2f;
					}
		
			if(mainCarsound.pitch>0.9f)
			{
			mainCarsound.pitch-=0.015f;
			}
		}
		
	if (backidel)
        {
			if(motorSpeed<0)
				motorSpeed ++;
			
		}
       // motorInput has no clamp here and keeps falling for as long as the brake is held while
       // moving forward.
       if (isBrake)
        {
            	if (motorSpeed > 0)
				motorInput -= Time.deltaTime * (motorInputIncr*4);
			else if (motorSpeed < 0)
				motorInput += Time.deltaTime * -(motorInputIncr/10);
		}
            
        #region Steering 
		{
			// steeringAngle is set later in this method, so steering uses the previous step's
			// value.
			Quaternion _rot;
		if (frontWheelSteering)
		{
		
	        // The direction is x = input × angle / 90 and z = 1 − |x|. An input of 1 at 45° gives
	        // (0.5, 0, 0.5), a 45° yaw. An input of 0.5 gives (0.25, 0, 0.75), about 18.4°.
	        _rot = Quaternion.LookRotation(new Vector3(steeringInput * (steeringAngle / 90), 0, 1 - Mathf.Abs(steeringInput * (steeringAngle / 90))));
		 	wheelFR.localRotation= _rot;
	        wheelFL.localRotation= _rot;
	 	}
	 	
	    if (rearWheelSteering)
	    {
	        // The sign of x is flipped so the rear wheels turn against the front wheels.
	        _rot = Quaternion.LookRotation(new Vector3(-steeringInput * (steeringAngle / 90), 0, 1 - Mathf.Abs(steeringInput * (steeringAngle / 90))));
	 		wheelBR.localRotation= _rot;
	        wheelBL.localRotation= _rot;   
		}
		}
        #endregion

        if (frontWheelDrive || rearWheelDrive)
        {
        
			// Mathf.Lerp clamps t, so reverse speed uses the full maxTorque/30. With defaults, the
			// value is 1.5 × |motorInput| at rest, and the floor of 1 keeps the divisions below
			// from growing large.
			motorTorque = Mathf.Lerp(maxTorque/30.0f, minTorque/30.0f, motorSpeed / maxMotorSpeed) * Mathf.Abs(motorInput);
			if(motorTorque<1)
			{
				motorTorque = 1;
			}
            // With defaults, a motorSpeed of 20 out of 40 gives an acceleration of 30.
            motorAccel = Mathf.Lerp(maxAcceleration, 0, motorSpeed / maxMotorSpeed);
            // The steering limit narrows from maxSteeringAngle at rest to minSteeringAngle at
            // highSpeed and above.
            steeringAngle = Mathf.Lerp(maxSteeringAngle, minSteeringAngle, rigidbody.velocity.magnitude / highSpeed);
           
                // Outside the range (−maxReverseSpeed, maxMotorSpeed), neither acceleration nor
                // drag applies. Only the flag branches above move motorSpeed then.
                if (motorSpeed < maxMotorSpeed && motorSpeed > -maxReverseSpeed) motorSpeed += motorInput * motorAccel / motorMass * Time.fixedDeltaTime;
         
            if (frontWheelDrive)
                scriptWheelFL.speed = scriptWheelFR.speed = motorSpeed;
            if (rearWheelDrive)
                scriptWheelBL.speed = scriptWheelBR.speed = motorSpeed;
			
            // Drag runs after the wheels are set, so they receive this step's speed before drag.
            // With a speed of 20, drag 1, torque 1 and a step of 0.02, motorSpeed drops by 0.4.
            if (motorSpeed < maxMotorSpeed && motorSpeed > -maxReverseSpeed) motorSpeed += -motorSpeed * motorDrag / motorTorque * Time.fixedDeltaTime;  
		}       
			
    }
    
    #region External Forces 
    public  void  AddForceOnMotor(float force)
    {
        // A force of 3 at a torque of 1.5 adds 2.
        motorSpeed += force / motorTorque;
    }
    #endregion   
   
   void OnTriggerEnter (Collider collider) 
    {      
      	// Each level-ending branch sets GamePlay.gameOver after calling GamePlay.
      	if(collider.tag=="overcol")
		{
		 	objGame.LevelFail();
			GamePlay.gameOver=true;
		}
		else if(collider.tag=="smcom")
		{
		 	Time.timeScale = 0;
		 	objGame.LevelClear();
			GamePlay.gameOver=true;
		}
		else if(collider.tag=="slowm")
		{
			// The "slowm" object needs at least one child.
			collider.gameObject.transform.GetChild(0).gameObject.SetActive(true);
			Time.timeScale =0.3f;
		}
    }
	void OnTriggerExit (Collider collider) 
	{
		if(collider.name=="finishBox")
		{
		}
	}
	 void OnCollisionEnter(Collision collision) 
    {
		if (collision.gameObject.tag=="bld" || collision.gameObject.tag=="bldt")
		{
			blast ();
			Debug.Log ("touchBld");
		}
		}
	
public void blast()
	{
		// This guard makes a later blast return without doing anything.
		if(GamePlay.gameOver)
			return;
		objGame.LevelFail();
		GamePlay.gameOver=true;
		wheelBL.gameObject.AddComponent<Rigidbody>();
		wheelBR.gameObject.AddComponent<Rigidbody>();
		wheelFL.gameObject.AddComponent<Rigidbody>();
		wheelFR.gameObject.AddComponent<Rigidbody>();
		wheelBL.gameObject.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		wheelBR.gameObject.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		wheelFR.gameObject.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		wheelFL.gameObject.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
		// Unparenting frees the wheels from the car, and they fall on their new rigidbodies.
		wheelBL.gameObject.transform.parent = null;
		wheelBR.gameObject.transform.parent = null;
		wheelFL.gameObject.transform.parent = null;
		wheelFR.gameObject.transform.parent = null;
		}
}
