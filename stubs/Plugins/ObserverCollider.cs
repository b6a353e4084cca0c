// Replacement for the ObserverCollider touch script, written from the game's calls: a button's
// touch down and up, raised from OnMouseDown and OnMouseUp, carry the touched collider.
using UnityEngine;

public delegate void ObserverColliderTouchEventHandler(ObserverTouch touch);

public class ObserverTouch
{
	public Collider TouchCollider;
}

public class ObserverCollider : MonoBehaviour
{
	public event ObserverColliderTouchEventHandler TouchDown;
	public event ObserverColliderTouchEventHandler TouchUp;

	void OnMouseDown()
	{
		if (TouchDown != null) TouchDown(new ObserverTouch { TouchCollider = collider });
	}

	void OnMouseUp()
	{
		if (TouchUp != null) TouchUp(new ObserverTouch { TouchCollider = collider });
	}
}
