// Replacement for the iTween animation plug-in: MoveTo, RotateTo and ValueTo, each a component on
// the target that runs in scaled time and is removed at its end. ValueTo sends each value to the
// target's "onupdate" method and, at the end, calls "oncomplete" (an empty name calls nothing).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Rotate, Value }

	Kind kind;
	object from;
	object to;
	float time = 1f;
	float elapsed;
	string easetype = "easeOutExpo";
	string onupdate;
	string oncomplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		// An odd number of arguments silently drops the last one here, whereas iTween logs an
		// error and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	static iTween Launch(GameObject target, Kind kind, object from, object to, Hashtable args)
	{
		iTween tween = (iTween)target.AddComponent(typeof(iTween));
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		if (args.ContainsKey("time")) tween.time = System.Convert.ToSingle(args["time"]);
		if (args.ContainsKey("easetype")) tween.easetype = (string)args["easetype"];
		tween.onupdate = args["onupdate"] as string;
		tween.oncomplete = args["oncomplete"] as string;
		return tween;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, target.transform.position, args["position"], args);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		// Each angle turns the short way round.
		Vector3 start = target.transform.eulerAngles;
		Vector3 end = start + new Vector3(Turn(start.x, rotation.x), Turn(start.y, rotation.y), Turn(start.z, rotation.z));
		Launch(target, Kind.Rotate, start, end, Hash("time", time));
	}

	static float Turn(float from, float to) { return ((to - from) % 360f + 540f) % 360f - 180f; }

	public static void ValueTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Value, args["from"], args["to"], args);
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1f;
		float e = Ease(t);
		switch (kind)
		{
			case Kind.Move:
				transform.position = Vector3.LerpUnclamped((Vector3)from, (Vector3)to, e);
				break;
			case Kind.Rotate:
				transform.eulerAngles = Vector3.LerpUnclamped((Vector3)from, (Vector3)to, e);
				break;
			case Kind.Value:
				if (!string.IsNullOrEmpty(onupdate)) gameObject.SendMessage(onupdate, Value(e), SendMessageOptions.DontRequireReceiver);
				break;
		}
		if (t < 1f) return;
		Destroy(this);
		enabled = false;
		if (!string.IsNullOrEmpty(oncomplete)) gameObject.SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
	}

	object Value(float e)
	{
		if (from is Vector2)
		{
			Vector2 a = (Vector2)from, b = (Vector2)to;
			return a + (b - a) * e;
		}
		float f = System.Convert.ToSingle(from);
		return f + (System.Convert.ToSingle(to) - f) * e;
	}

	float Ease(float t)
	{
		switch (easetype)
		{
			case "linear": return t;
			case "easeInOutQuad": return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			// Any ease name besides these two falls back to the exponential ease-out here, unlike
			// iTween, which has its own curve for each named type.
			default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}
}
