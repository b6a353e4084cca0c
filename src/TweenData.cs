/*
 * Defines serializable tween descriptors for position, rotation and alpha. Each constructor fixes
 * its tweenType and pairs a public target tweenValue with a private start value exposed as a
 * property. The start value's field is private, so Unity does not serialize it.
 */
using UnityEngine;

[System.Serializable]
public class TweenPositionObject : BaseTweenObject
{
	public Vector3 tweenValue=new Vector3();
	private Vector3 _startValue;

	public TweenPositionObject()
	{
		this.tweenType = TweenType.TweenPosition;
	}

	public Vector3 startValue
	{
		set { _startValue = value;}
		get {return _startValue;}
	}
}

[System.Serializable]
public class TweenRotationObject : BaseTweenObject
{
	public Vector3 tweenValue=new Vector3();
	private Vector3 _startValue;
	
	public TweenRotationObject()
	{
		this.tweenType = TweenType.TweenRotation;
	}
	
	public Vector3 startValue
	{
		set { _startValue = value;}
		get {return _startValue;}
	}
}

[System.Serializable]
public class TweenAlphaObject : BaseTweenObject
{
	public float tweenValue;
	private float _startValue;
	
	public TweenAlphaObject()
	{
		this.tweenType = TweenType.TweenAlpha;
	}
	
	public float startValue
	{
		set { _startValue = value;}
		get {return _startValue;}
	}
}
