// Stand-in for iTween: each tween is a component on the tweened object; eased values, callbacks by name, Catmull-Rom paths.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutQuad, easeInCirc, easeInOutCirc, easeOutExpo }

	static GameObject cameraFade;
	static float fadeAmount;

	string kind;
	Hashtable args;
	float time = 1f;
	float delay;
	float elapsed;
	float lastReal;
	EaseType ease = EaseType.easeOutExpo;
	bool realTime;
	bool started;
	bool done;
	bool local;
	Vector3 from3;
	Vector3 to3;
	Quaternion fromQ;
	Quaternion toQ;
	float fromF;
	float toF;
	float lookTime;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, "value", args); }

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }

	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args); }

	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }

	public static void LookTo(GameObject target, Hashtable args) { Launch(target, "look", args); }

	public static GameObject CameraFadeAdd()
	{
		if (cameraFade == null)
		{
			cameraFade = new GameObject("iTween Camera Fade");
			fadeAmount = 0f;
		}
		return cameraFade;
	}

	/// <summary>
	/// The fade only changes a static number; iTween's camera fade draws a full-screen texture,
	/// while here nothing is drawn.
	/// </summary>
	public static void CameraFadeTo(Hashtable args) { Launch(cameraFade, "fade", args); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.Kill();
	}

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		if (kind != "value")
			foreach (iTween t in target.GetComponents<iTween>())
				if (t.kind == kind && !t.done) t.Kill();
		iTween tw = target.AddComponent<iTween>();
		tw.kind = kind;
		tw.args = args;
		if (args.Contains("time")) tw.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tw.delay = Convert.ToSingle(args["delay"]);
		if (args.Contains("easetype")) tw.ease = (EaseType)args["easetype"];
		tw.realTime = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tw.local = args.Contains("islocal") && (bool)args["islocal"];
		tw.lastReal = Time.realtimeSinceStartup;
	}

	void Kill()
	{
		done = true;
		Destroy(this);
	}

	void Update()
	{
		if (done) return;
		float dt = Time.deltaTime;
		if (realTime)
		{
			dt = Time.realtimeSinceStartup - lastReal;
			lastReal = Time.realtimeSinceStartup;
		}
		if (delay > 0f)
		{
			delay -= dt;
			return;
		}
		if (!started)
		{
			started = true;
			Begin();
		}
		elapsed += dt;
		if (elapsed < time)
		{
			Apply(Ease(ease, elapsed / time));
			return;
		}
		Apply(1f);
		Kill();
		if (args.Contains("oncomplete"))
		{
			GameObject to = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			// Sends no argument; iTween passes an "oncompleteparams" value when one is given,
			// which this stub ignores.
			to.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
		}
	}

	// Takes the start values when the tween starts (after its delay).
	void Begin()
	{
		if (kind == "move")
		{
			from3 = local ? transform.localPosition : transform.position;
			// Reads only a "position" target; iTween's MoveTo also accepts a "path" and x, y, z
			// keys, which are ignored here.
			to3 = (Vector3)args["position"];
			if (args.Contains("speed")) time = Vector3.Distance(from3, to3) / Convert.ToSingle(args["speed"]);
			lookTime = args.Contains("looktime") ? Convert.ToSingle(args["looktime"]) : time;
			fromQ = transform.rotation;
			if (args.Contains("looktarget")) toQ = Quaternion.LookRotation(LookPoint() - transform.position);
		}
		else if (kind == "rotate")
		{
			fromQ = local ? transform.localRotation : transform.rotation;
			toQ = Quaternion.Euler((Vector3)args["rotation"]);
		}
		else if (kind == "look")
		{
			fromQ = transform.rotation;
			toQ = Quaternion.LookRotation(LookPoint() - transform.position);
		}
		else if (kind == "scale")
		{
			from3 = transform.localScale;
			to3 = (Vector3)args["scale"];
		}
		else if (kind == "value")
		{
			// Only float values are tweened; iTween's ValueTo also tweens Vector3, Color and Rect
			// values.
			fromF = Convert.ToSingle(args["from"]);
			toF = Convert.ToSingle(args["to"]);
		}
		else
		{
			fromF = fadeAmount;
			toF = Convert.ToSingle(args["amount"]);
		}
	}

	Vector3 LookPoint()
	{
		object t = args["looktarget"];
		return t is Transform ? ((Transform)t).position : (Vector3)t;
	}

	void Apply(float f)
	{
		if (kind == "move")
		{
			Vector3 p = Vector3.Lerp(from3, to3, f);
			if (local) transform.localPosition = p;
			else transform.position = p;
			if (args.Contains("looktarget")) transform.rotation = Quaternion.Slerp(fromQ, toQ, lookTime > 0f ? elapsed / lookTime : 1f);
		}
		else if (kind == "rotate")
		{
			Quaternion q = Quaternion.Slerp(fromQ, toQ, f);
			if (local) transform.localRotation = q;
			else transform.rotation = q;
		}
		else if (kind == "look")
		{
			transform.rotation = Quaternion.Slerp(fromQ, toQ, f);
		}
		else if (kind == "scale")
		{
			transform.localScale = Vector3.Lerp(from3, to3, f);
		}
		else if (kind == "value")
		{
			float v = Mathf.Lerp(fromF, toF, f);
			if (!args.Contains("onupdate")) return;
			GameObject to = args.Contains("onupdatetarget") ? (GameObject)args["onupdatetarget"] : gameObject;
			string method = (string)args["onupdate"];
			to.SendMessage(method, TakesInt(to, method) ? (object)(int)v : (object)v, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			fadeAmount = Mathf.Lerp(fromF, toF, f);
		}
	}

	// Whether the receiver's method of that name takes an int (else it gets the float).
	static bool TakesInt(GameObject go, string method)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && m.GetParameters().Length == 1) return m.GetParameters()[0].ParameterType == typeof(int);
		}
		return false;
	}

	static float Ease(EaseType e, float t)
	{
		switch (e)
		{
		case EaseType.easeOutQuad: return -t * (t - 2f);
		case EaseType.easeInCirc: return 1f - Mathf.Sqrt(1f - t * t);
		case EaseType.easeInOutCirc:
			t *= 2f;
			if (t < 1f) return -0.5f * (Mathf.Sqrt(1f - t * t) - 1f);
			t -= 2f;
			return 0.5f * (Mathf.Sqrt(1f - t * t) + 1f);
		case EaseType.easeOutExpo: return 1f - Mathf.Pow(2f, -10f * t);
		}
		return t;
	}

	public static float PathLength(Vector3[] path)
	{
		Vector3[] pts = Controls(path);
		int n = path.Length * 20;
		float length = 0f;
		Vector3 prev = Interp(pts, 0f);
		for (int i = 1; i <= n; i++)
		{
			Vector3 p = Interp(pts, (float)i / n);
			length += Vector3.Distance(prev, p);
			prev = p;
		}
		return length;
	}

	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		return Interp(Controls(path), percent);
	}

	public static void PutOnPath(GameObject target, Vector3[] path, float percent)
	{
		target.transform.position = PointOnPath(path, percent);
	}

	public static void PutOnPath(Transform target, Vector3[] path, float percent)
	{
		target.position = PointOnPath(path, percent);
	}

	// The nodes with one mirrored point added at each end, so the curve runs through every node.
	static Vector3[] Controls(Vector3[] path)
	{
		int last = path.Length - 1;
		Vector3[] pts = new Vector3[path.Length + 2];
		Array.Copy(path, 0, pts, 1, path.Length);
		pts[0] = path[0] + (path[0] - path[1]);
		pts[last + 2] = path[last] + (path[last] - path[last - 1]);
		return pts;
	}

	// Catmull-Rom: percent 0..1 spread evenly over the sections between the nodes.
	static Vector3 Interp(Vector3[] pts, float t)
	{
		int sections = pts.Length - 3;
		int i = Mathf.Min(Mathf.FloorToInt(t * sections), sections - 1);
		float u = t * sections - i;
		Vector3 a = pts[i];
		Vector3 b = pts[i + 1];
		Vector3 c = pts[i + 2];
		Vector3 d = pts[i + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}
}
