using UnityEngine;

/// <summary>
/// Shows the average frame rate over each updateInterval of real time, unaffected by
/// Time.timeScale.
/// </summary>
public class FPSCounter : MonoBehaviour {
	public float updateInterval = 1.0f;
	/// <summary>
	/// Starting value returned before the first interval completes.
	/// </summary>
	private float fps = 15f;

	private float accum = 0; // FPS accumulated over the interval
	private float frames = 0;// Frames drawn over the interval
	private float timeleft;// Left time for current interval
	private float lastSample;
	/// <summary>
	/// Completed intervals; HasFPS needs three before trusting the reading.
	/// </summary>
	private int gotIntervals = 0;
	/// <summary>
	/// Set by the first Update, which runs in Start's frame and only takes the sample.
	/// </summary>
	private bool sampled = false;

	// Use this for initialization
	void Start () {
		timeleft = updateInterval;
		lastSample = Time.realtimeSinceStartup;
	}

	float GetFPS()
	{
		return fps;
	}
	// Returns whether or not more than two intervals of frames have been calculated.
	bool HasFPS()
	{
		return gotIntervals > 2;
	}

	// Update is called once per frame
	void Update () {
		if(!sampled) { sampled = true; lastSample = Time.realtimeSinceStartup; return; }
		// Count frames
		frames++;

		// Measure interval length
		float sample = Time.realtimeSinceStartup;
		// Real time between frames; for example, 0.02 s adds 50 to accum.
		float delta = sample - lastSample;
		lastSample = sample;

		// Reduce left time
		timeleft -= delta;

		// Accumulate FPS
		accum += 1f/delta;

		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0f ) {
			// display two fractional digits (f2 format)
			fps = accum/frames;
			// Mean of per-frame rates, not frames divided by time; for example, frames of 0.01 s
			// and 0.03 s give (100+33.3)/2 = 66.7. Needs a GUIText on the same object.
			guiText.text = "FPS=" + fps.ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;

			gotIntervals++;
		}
	}
}
