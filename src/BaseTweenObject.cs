using UnityEngine;

public enum TweenType { TweenPosition, TweenRotation, TweenAlpha }

/// <summary>
/// Base of the tween data classes in TweenData.cs; tweenType tells which one an object is.
/// </summary>
[System.Serializable]
public class BaseTweenObject
{
	public TweenType tweenType;
}
