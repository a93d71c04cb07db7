// Stand-in for iTween and iTweenPath (Bob Berkebile's tweening library): MoveTo along a path of named
// nodes with a time or a speed, a delay and an ease (a new move replacing the object's running one), then
// the oncomplete message; iTweenPath registers the scene's named paths.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, spring, easeOutBounce, easeOutExpo }

	Vector3[] path;
	float[] seg;
	float length;
	float duration, delay, elapsed;
	EaseType ease;
	string oncomplete;
	object oncompleteparams;
	GameObject oncompletetarget;

	/// <summary>Moves the object through the path's points (or to "position"), over "time" or at "speed" units a second.</summary>
	public static void MoveTo(GameObject target, Hashtable args)
	{
		// As iTween's conflict check: a new move stops the one the object is running.
		foreach (iTween running in target.GetComponents<iTween>()) { running.enabled = false; Destroy(running); }
		iTween tween = target.AddComponent<iTween>();
		tween.path = args.ContainsKey("path") ? (Vector3[])args["path"] : new Vector3[] { target.transform.position, (Vector3)args["position"] };
		tween.seg = new float[Math.Max(tween.path.Length - 1, 0)];
		for (int i = 0; i < tween.seg.Length; i++) tween.length += tween.seg[i] = Vector3.Distance(tween.path[i], tween.path[i + 1]);
		tween.duration = args.ContainsKey("speed") ? tween.length / Number(args["speed"]) : args.ContainsKey("time") ? Number(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? Number(args["delay"]) : 0f;
		tween.ease = args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompleteparams = args["oncompleteparams"];
		tween.oncompletetarget = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : target;
	}

	static float Number(object o) { return Convert.ToSingle(o); }

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		float t = duration <= 0 ? 1f : Mathf.Clamp01((elapsed - delay) / duration);
		transform.position = PointAt(Ease(t));
		if (t < 1f) return;
		Destroy(this);
		enabled = false;
		if (oncomplete == null || oncompletetarget == null) return;
		if (oncompleteparams != null) oncompletetarget.SendMessage(oncomplete, oncompleteparams);
		else oncompletetarget.SendMessage(oncomplete);
	}

	/// <summary>The point a fraction u of the way along the path (u may overshoot for the spring and bounce).</summary>
	Vector3 PointAt(float u)
	{
		if (path.Length == 1) return path[0];
		float d = u * length;
		for (int i = 0; i < seg.Length; i++)
		{
			if (d <= seg[i] || i == seg.Length - 1)
				return Vector3.LerpUnclamped(path[i], path[i + 1], seg[i] > 0 ? d / seg[i] : 1f);
			d -= seg[i];
		}
		return path[path.Length - 1];
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.linear:
				return t;
			case EaseType.spring:
				return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * (float)Math.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
			case EaseType.easeOutBounce:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default:
				return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
		}
	}
}

/// <summary>A named path of nodes in the scene; GetPath finds it by name, whatever the case.</summary>
public class iTweenPath : MonoBehaviour
{
	public static readonly Dictionary<string, iTweenPath> paths = new Dictionary<string, iTweenPath>();
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	void OnEnable() { paths[pathName.ToLower()] = this; }

	public static Vector3[] GetPath(string requestedName)
	{
		iTweenPath p;
		return paths.TryGetValue(requestedName.ToLower(), out p) ? p.nodes.ToArray() : null;
	}
}
