// Replaces iTween (the tweening plugin). Each tween is an iTween component on the tweened object: after `delay` it
// moves, scales or rotates the transform over game time (Time.deltaTime) with its easing, then sends `oncomplete`
// (with `oncompleteparams`) to `oncompletetarget`, else to the tweened object. A tween that starts replaces a running
// one of the same kind on the object; tweens of other kinds run together.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInBack, easeOutBack, easeInExpo, easeOutExpo, easeInOutCubic, easeOutCubic, easeOutQuart, spring, bounceOut }

	string kind; // "move", "scale", "rotate"
	Hashtable args;
	float time = 1f, delay, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	bool islocal, started, paused, done;
	Vector3 from, to;
	Vector3[] points; // a path with an extra control point at each end

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, "scale", Hash("scale", scale, "time", time)); }
	public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, "rotate", Hash("rotation", rotation, "time", time)); }

	// sets the scale to the one given at once and tweens back to the current one
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		Vector3 original = target.transform.localScale;
		target.transform.localScale = Target(args, "scale", original, false);
		args["scale"] = original;
		Launch(target, "scale", args);
	}

	public static void Pause(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.paused = true; }
	public static void Resume(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.paused = false; }
	public static void Stop(GameObject target) { foreach (iTween t in target.GetComponents<iTween>()) t.Dispose(); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween t = (iTween)target.AddComponent(typeof(iTween));
		t.kind = kind;
		t.args = args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		if (args.Contains("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) t.delay = Convert.ToSingle(args["delay"]);
		if (args.Contains("islocal")) t.islocal = (bool)args["islocal"];
		object e = args["easetype"];
		if (e is string) t.ease = (EaseType)Enum.Parse(typeof(EaseType), (string)e, true);
		else if (e != null) t.ease = (EaseType)e;
	}

	void Dispose()
	{
		done = true;
		Destroy(this);
	}

	void Update()
	{
		if (done || paused)
			return;
		if (!started) {
			delay -= Time.deltaTime;
			if (delay > 0f)
				return;
			Begin();
		}
		elapsed += Time.deltaTime;
		float t = time > 0f ? Math.Min(elapsed / time, 1f) : 1f;
		Apply(Ease(ease, t));
		if (t >= 1f)
			Complete();
	}

	void Begin()
	{
		started = true;
		foreach (iTween other in GetComponents<iTween>())
			if (other != this && other.started && !other.done && other.kind == kind)
				other.Dispose();
		if (kind == "move") {
			from = islocal ? transform.localPosition : transform.position;
			object path = args["path"];
			if (path is Transform[]) {
				Transform[] ts = (Transform[])path;
				path = Array.ConvertAll(ts, x => islocal ? x.localPosition : x.position);
			}
			if (path is Vector3[])
				points = PathPoints(from, (Vector3[])path);
			else
				to = Target(args, "position", from, islocal);
		} else if (kind == "scale") {
			from = transform.localScale;
			to = Target(args, "scale", from, false);
		} else {
			from = islocal ? transform.localEulerAngles : transform.eulerAngles;
			Vector3 target = Target(args, "rotation", from, islocal);
			to = new Vector3(from.x + Turn(from.x, target.x), from.y + Turn(from.y, target.y), from.z + Turn(from.z, target.z));
		}
	}

	// the Vector3 (or a Transform's) under key, else `current` with the axes given by x/y/z
	static Vector3 Target(Hashtable args, string key, Vector3 current, bool local)
	{
		object v = args[key];
		if (v is Vector3)
			return (Vector3)v;
		if (v is Transform) {
			Transform t = (Transform)v;
			return key == "scale" ? t.localScale : key == "rotation" ? (local ? t.localEulerAngles : t.eulerAngles) : (local ? t.localPosition : t.position);
		}
		if (args.Contains("x")) current.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) current.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) current.z = Convert.ToSingle(args["z"]);
		return current;
	}

	// the shortest turn from one angle to another, in degrees
	static float Turn(float a, float b)
	{
		float d = (b - a) % 360f;
		return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
	}

	// the path from the current position (when it is not at its start), with a mirrored control point at each end
	static Vector3[] PathPoints(Vector3 current, Vector3[] path)
	{
		List<Vector3> p = new List<Vector3>();
		if (path.Length == 0 || current != path[0])
			p.Add(current);
		p.AddRange(path);
		if (p.Count == 1)
			p.Add(current);
		p.Insert(0, p[0] + (p[0] - p[1]));
		int n = p.Count;
		p.Add(p[n - 1] + (p[n - 1] - p[n - 2]));
		return p.ToArray();
	}

	void Apply(float e)
	{
		Vector3 v = points != null ? OnPath(e) : from + (to - from) * e;
		if (kind == "scale")
			transform.localScale = v;
		else if (kind == "move" && islocal)
			transform.localPosition = v;
		else if (kind == "move")
			transform.position = v;
		else if (islocal)
			transform.localEulerAngles = v;
		else
			transform.eulerAngles = v;
	}

	// Catmull-Rom spline through the path's points, e = 0..1 over the whole path
	Vector3 OnPath(float e)
	{
		int sections = points.Length - 3;
		int i = Math.Max(0, Math.Min((int)Math.Floor(e * sections), sections - 1));
		float u = e * sections - i;
		Vector3 a = points[i], b = points[i + 1], c = points[i + 2], d = points[i + 3];
		return new Vector3(Spline(a.x, b.x, c.x, d.x, u), Spline(a.y, b.y, c.y, d.y, u), Spline(a.z, b.z, c.z, d.z, u));
	}

	static float Spline(float a, float b, float c, float d, float u)
	{
		return 0.5f * (2f * b + (c - a) * u + (2f * a - 5f * b + 4f * c - d) * u * u + (3f * b - a - 3f * c + d) * u * u * u);
	}

	void Complete()
	{
		Dispose();
		string message = args["oncomplete"] as string;
		if (string.IsNullOrEmpty(message))
			return;
		GameObject target = args["oncompletetarget"] as GameObject ?? gameObject;
		if (!target)
			return;
		if (args.Contains("oncompleteparams"))
			target.SendMessage(message, args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
	}

	// the eased fraction of the way (0 at t = 0, 1 at t = 1)
	static float Ease(EaseType type, float t)
	{
		if (t >= 1f)
			return 1f;
		const float back = 1.70158f;
		float u = 1f - t;
		switch (type) {
		case EaseType.easeInBack: return t * t * ((back + 1f) * t - back);
		case EaseType.easeOutBack: return 1f - u * u * ((back + 1f) * u - back);
		case EaseType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
		case EaseType.easeOutExpo: return 1f - (float)Math.Pow(2, -10 * t);
		case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * u * u * u;
		case EaseType.easeOutCubic: return 1f - u * u * u;
		case EaseType.easeOutQuart: return 1f - u * u * u * u;
		case EaseType.spring: return 1f - (float)(Math.Cos(4.5 * Math.PI * t) * Math.Exp(-6 * t));
		case EaseType.bounceOut: return Bounce(t);
		default: return t;
		}
	}

	// a ball dropped from 1 bouncing on 0 three times, landing at t = 1, measured upside down
	static float Bounce(float t)
	{
		const float k = 7.5625f, w = 2.75f;
		if (t < 1f / w) return k * t * t;
		if (t < 2f / w) { t -= 1.5f / w; return k * t * t + 0.75f; }
		if (t < 2.5f / w) { t -= 2.25f / w; return k * t * t + 0.9375f; }
		t -= 2.625f / w;
		return k * t * t + 0.984375f;
	}
}
