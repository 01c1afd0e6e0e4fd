// Stand-in for iTween (the tweening plug-in): Hash, MoveTo/ScaleTo/RotateTo/PunchScale/ShakePosition/Stop with the
// Hashtable keys the game uses (case-insensitive). Each tween is a component that moves its value on the frame clock
// (Update, Time.deltaTime) and then calls `oncomplete` by name on its target, as iTween does.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInSine, easeInCubic, easeOutCubic, easeInBack, easeOutBack, easeInBounce, easeOutBounce, easeOutExpo }
	public enum LoopType { none, loop, pingPong }

	/// <summary>
	/// An odd trailing argument is silently dropped here, whereas iTween logs an error and returns
	/// null.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { launch(target, "scale", args); }
	public static void RotateTo(GameObject target, Hashtable args) { launch(target, "rotate", args); }
	public static void PunchScale(GameObject target, Hashtable args) { launch(target, "punchscale", args); }
	public static void ShakePosition(GameObject target, Hashtable args) { launch(target, "shakeposition", args); }

	public static void Stop(GameObject target)
	{
		if (!target) return;
		foreach (iTween t in target.GetComponents<iTween>()) t.dispose();
	}

	static void launch(GameObject target, string type, Hashtable args)
	{
		if (!target) return;
		iTween t = target.AddComponent<iTween>();
		t.type = type;
		t.args = new Dictionary<string, object>();
		// Keys not read below, such as onstart, onupdate or ignoretimescale, are kept but never
		// acted on, unlike iTween, which calls those callbacks and honours the time setting.
		foreach (DictionaryEntry e in args) t.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		t.delay = t.num("delay", 0);
		// easetype and looptype must be the enum values here, and the casts throw on anything
		// else, whereas iTween also accepts their names as strings.
		t.ease = t.args.ContainsKey("easetype") ? (EaseType)t.args["easetype"] : EaseType.easeOutExpo;
		t.loop = t.args.ContainsKey("looptype") ? (LoopType)t.args["looptype"] : LoopType.none;
		t.islocal = t.args.ContainsKey("islocal") && (bool)t.args["islocal"];
	}

	string type;
	Dictionary<string, object> args;
	float delay, time, running;
	EaseType ease;
	LoopType loop;
	bool islocal, begun, done, reverse;
	Vector3 from, to, amount;
	Vector3[] path;

	float num(string key, float dflt) { return args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : dflt; }

	void Update()
	{
		if (done) return;
		if (args == null) { dispose(); return; }   // a copy made by Instantiate: iTween's arguments are not copied
		if (!begun)
		{
			if (delay > 0) { delay -= Time.deltaTime; if (delay > 0) return; }
			begin();
		}
		running += Time.deltaTime;
		float p = time <= 0 ? 1 : Mathf.Clamp01(running / time);
		apply(reverse ? 1 - p : p);
		if (p >= 1) complete();
	}

	void begin()
	{
		begun = true;
		// as iTween's conflict check: a new tween of the same kind replaces the one running on the object
		foreach (iTween o in GetComponents<iTween>())
			if (o != this && o.begun && !o.done && o.type == type) o.dispose();
		Transform tr = transform;
		if (type == "move") from = islocal ? tr.localPosition : tr.position;
		else if (type == "rotate") from = islocal ? tr.localEulerAngles : tr.eulerAngles;
		else if (type == "scale" || type == "punchscale") from = tr.localScale;
		else from = islocal ? tr.localPosition : tr.position;
		to = from;
		// Only MoveTo takes a whole target, through position. iTween's scale and rotation keys for
		// ScaleTo and RotateTo, and amount for PunchScale and ShakePosition, are ignored here, so
		// those tweens take their targets only from x, y and z.
		if (type == "move" && args.ContainsKey("position"))
		{
			object pos = args["position"];
			to = pos is Transform ? (islocal ? ((Transform)pos).localPosition : ((Transform)pos).position) : (Vector3)pos;
		}
		if (type == "punchscale" || type == "shakeposition")
		{
			to = Vector3.zero;
			amount = new Vector3(num("x", 0), num("y", 0), num("z", 0));
		}
		else
		{
			if (args.ContainsKey("x")) to.x = num("x", 0);
			if (args.ContainsKey("y")) to.y = num("y", 0);
			if (args.ContainsKey("z")) to.z = num("z", 0);
		}
		float dist = Vector3.Distance(from, to);
		if (type == "move" && args.ContainsKey("path"))
		{
			List<Vector3> pts = new List<Vector3>((Vector3[])args["path"]);
			if (!args.ContainsKey("movetopath") || (bool)args["movetopath"]) pts.Insert(0, from);
			path = pts.ToArray();
			dist = 0;
			for (int i = 1; i < path.Length; i++) dist += Vector3.Distance(path[i - 1], path[i]);
		}
		if (type == "rotate")
			to = new Vector3(clerp(from.x, to.x, 1), clerp(from.y, to.y, 1), clerp(from.z, to.z, 1));
		time = args.ContainsKey("speed") ? dist / num("speed", 1) : num("time", 1);
	}

	void apply(float p)
	{
		Transform tr = transform;
		if (type == "punchscale")
		{
			tr.localScale = from + new Vector3(punch(amount.x, p), punch(amount.y, p), punch(amount.z, p));
			return;
		}
		if (type == "shakeposition")
		{
			Vector3 d = p >= 1 ? Vector3.zero : amount * (1 - p);
			Vector3 v = from + new Vector3(Random.Range(-d.x, d.x), Random.Range(-d.y, d.y), Random.Range(-d.z, d.z));
			if (islocal) tr.localPosition = v; else tr.position = v;
			return;
		}
		float e = eased(p);
		Vector3 val;
		// Moves along straight segments between the points, each segment taking an equal share of
		// progress whatever its length. iTween instead follows a curved spline through the points.
		if (path != null && path.Length > 1)
		{
			float s = Mathf.Clamp(e, 0, 1) * (path.Length - 1);
			int i = Mathf.Min((int)s, path.Length - 2);
			val = path[i] + (path[i + 1] - path[i]) * (s - i);
		}
		else val = from + (to - from) * e;
		if (type == "scale") tr.localScale = val;
		else if (type == "rotate") { if (islocal) tr.localEulerAngles = val; else tr.eulerAngles = val; }
		else if (islocal) tr.localPosition = val;
		else tr.position = val;
	}

	void complete()
	{
		if (loop == LoopType.none) dispose();
		else
		{
			running = 0;
			if (loop == LoopType.pingPong) reverse = !reverse;
		}
		if (!args.ContainsKey("oncomplete")) return;
		GameObject target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		object param = args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null;
		if (target) target.SendMessage((string)args["oncomplete"], param, SendMessageOptions.DontRequireReceiver);
	}

	void dispose()
	{
		done = true;
		Destroy(this);
	}

	float eased(float t)
	{
		const float s = 1.70158f;
		switch (ease)
		{
			case EaseType.easeInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: t -= 1; return t * t * t + 1;
			case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
			case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
			case EaseType.easeInBounce: return 1 - bounce(1 - t);
			case EaseType.easeOutBounce: return bounce(t);
			case EaseType.easeOutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			default: return t;
		}
	}

	static float bounce(float t)
	{
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + .75f; }
		if (t < 2.5 / 2.75) { t -= 2.25f / 2.75f; return 7.5625f * t * t + .9375f; }
		t -= 2.625f / 2.75f; return 7.5625f * t * t + .984375f;
	}

	static float punch(float amplitude, float t)
	{
		if (t <= 0 || t >= 1) return 0;
		const float period = 0.3f;
		return amplitude * Mathf.Pow(2, -10 * t) * Mathf.Sin(t * (2 * Mathf.PI) / period);
	}

	// shortest way round for angles, as iTween's clerp
	static float clerp(float start, float end, float t)
	{
		if (end - start < -180) return start + (360 - start + end) * t;
		if (end - start > 180) return start - (360 - end + start) * t;
		return start + (end - start) * t;
	}
}
