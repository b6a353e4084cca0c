// Replacement for the iTween animation library, written from the game's calls: MoveTo, RotateTo,
// ScaleTo and FadeTo with the keys the scripts pass. Each call adds an iTween to the object that
// advances in its Update; every tween runs linear.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }
	public enum LoopType { none, loop, pingPong }

	string kind;
	Hashtable args;
	bool local, realTime, paused, begun;
	float time, delay, elapsed, lastReal;
	LoopType loop;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		// An odd last argument is dropped here; iTween logs an error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) Destroy(t);
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.paused = true;
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.paused = false;
	}

	/// <summary>A new tween of the same kind replaces the one running on the object.</summary>
	static void Launch(GameObject target, string kind, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>())
			if (running.kind == kind) Destroy(running);
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1;
		t.delay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0;
		t.local = args.Contains("islocal") && (bool)args["islocal"];
		t.realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		t.loop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		t.lastReal = Time.realtimeSinceStartup;
		if (t.delay <= 0) t.Advance(0);
	}

	void Update()
	{
		float step = realTime ? Time.realtimeSinceStartup - lastReal : Time.deltaTime;
		lastReal = Time.realtimeSinceStartup;
		if (!paused) Advance(step);
	}

	void Advance(float step)
	{
		if (!begun)
		{
			delay -= step;
			if (delay > 0) return;
			step = -delay;
			begun = true;
			from = Value();
			to = from;
			if (kind == "fade") to.x = Convert.ToSingle(args["alpha"]);
			foreach (string axis in new[] { "x", "y", "z" })
				if (kind != "fade" && args.Contains(axis)) Axis(ref to, axis, Convert.ToSingle(args[axis]));
		}
		elapsed += step;
		if (elapsed < time)
		{
			// Only linear here; iTween's default ease is easeOutExpo.
			Apply(from + (to - from) * (elapsed / time));
			return;
		}
		Apply(to);
		if (loop == LoopType.none)
		{
			Destroy(this);
			if (args.Contains("oncomplete"))
			{
				GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				target.SendMessage((string)args["oncomplete"]);
			}
			return;
		}
		elapsed = time > 0 ? elapsed % time : 0;
		if (loop == LoopType.pingPong)
		{
			Vector3 back = from;
			from = to;
			to = back;
		}
		else Apply(from);
	}

	static void Axis(ref Vector3 v, string axis, float value)
	{
		if (axis == "x") v.x = value;
		else if (axis == "y") v.y = value;
		else v.z = value;
	}

	Vector3 Value()
	{
		switch (kind)
		{
			case "move": return local ? transform.localPosition : transform.position;
			case "rotate": return local ? transform.localEulerAngles : transform.eulerAngles;
			case "scale": return transform.localScale;
			// Fades only this object's renderer; iTween also fades children by default.
			default: return new Vector3(renderer.material.color.a, 0, 0);
		}
	}

	void Apply(Vector3 v)
	{
		switch (kind)
		{
			case "move": if (local) transform.localPosition = v; else transform.position = v; break;
			case "rotate": if (local) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
			case "scale": transform.localScale = v; break;
			default:
				Color c = renderer.material.color;
				renderer.material.color = new Color(c.r, c.g, c.b, v.x);
				break;
		}
	}
}
