/*
 * Starts one endless iTween animation on this object when the scene begins, chosen by the
 * inspector fields. objectType picks moving, rotating or scaling, and loopType picks ping-pong or
 * restarting loops.
 */
using UnityEngine;

public class objectShake : MonoBehaviour {
	public float speed;
	public float moveTo;
	/// <summary>
	/// Used as the iTween hash key with moveTo as its value, so it must name a parameter the chosen
	/// tween accepts; "x", for example, makes moveTo the target x.
	/// </summary>
	public string moveDirection;
	public enum looptype{pingpong,loop};
	public enum objecttype {move, rotate, scale};
	public looptype loopType;
	public objecttype objectType;
	/// <summary>
	/// Seconds before the tween begins.
	/// </summary>
	public float delay=1;





	// Use this for initialization
	void Start () {
		startAnim();
	}
	

	
	/// <summary>
	/// Each of the six enum combinations issues exactly one tween. All six use linear easing and
	/// local space.
	/// </summary>
	void startAnim() {
		if(objectType == objecttype.move) {
			if(loopType == looptype.pingpong) {
				iTween.MoveTo(gameObject,iTween.Hash(moveDirection,moveTo,"time",speed,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"islocal",true,"delay",delay));
			}
			else if(loopType == looptype.loop) {
				iTween.MoveTo(gameObject,iTween.Hash(moveDirection,moveTo,"time",speed,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop,"islocal",true,"delay",delay));
			}
		}
		else if(objectType == objecttype.rotate) {
			if(loopType == looptype.pingpong) {
				iTween.RotateTo(gameObject,iTween.Hash(moveDirection,moveTo,"time",speed,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"islocal",true,"delay",delay));
			}
			else if(loopType == looptype.loop) {
				iTween.RotateTo(gameObject,iTween.Hash(moveDirection,moveTo,"time",speed,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop,"islocal",true,"delay",delay));
			}
		}
		else if(objectType == objecttype.scale) {
			if(loopType == looptype.pingpong) {
				iTween.ScaleTo(gameObject,iTween.Hash(moveDirection,moveTo,"time",speed,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong,"islocal",true,"delay",delay));
			}
			else if(loopType == looptype.loop) {
				iTween.ScaleTo(gameObject,iTween.Hash(moveDirection,moveTo,"time",speed,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop,"islocal",true,"delay",delay));
			}
		}
	}
	
	
	

	/// <summary>
	/// These act on whatever GameObject is passed, not only this one, by forwarding to iTween's
	/// Stop, Resume and Pause.
	/// </summary>
	void stopAnim (GameObject goObj) {
		iTween.Stop(goObj);
	}
	
	void resumeAnim (GameObject goObj) {
		iTween.Resume(goObj);
	}
	
	void pauseAnim (GameObject goObj) {
		iTween.Pause(goObj);
	}
	

}
