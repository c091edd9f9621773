// Stand-in for the iTween tween library: a small working replacement. Each tween is a component on
// its target that the frame loop moves; easing is taken as linear. As it ends it sends oncomplete
// to oncompletetarget (by default the target).
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string kind;
	Hashtable args;
	float elapsed;
	bool begun;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo (GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void FadeTo (GameObject target, Hashtable args) { Launch(target, "fade", args); }
	public static void RotateTo (GameObject target, Hashtable args) { Launch(target, "rotate", args); }
	public static void ValueTo (GameObject target, Hashtable args) { Launch(target, "value", args); }

	public static void Stop (GameObject target)
	{
		foreach (var tween in target.components.OfType<iTween>().ToList())
			Destroy(tween);
	}

	static void Launch (GameObject target, string kind, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
	}

	float Number (string key, float otherwise)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
	}

	bool IsLocal { get { return args["islocal"] is bool local && local; } }

	void Update ()
	{
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0);
		if (elapsed < delay)
			return;
		if (!begun) {
			begun = true;
			from = Read();
			// Only x, y and z set a move's goal; a position argument, which iTween's MoveTo also
			// takes, is ignored here.
			to = kind == "scale" ? (Vector3)args["scale"]
				: kind == "fade" ? new Vector3(Number("alpha", 0), 0, 0)
				: kind == "value" ? new Vector3(Number("to", 0), 0, 0)
				: new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
		}
		float time = Number("time", 1);
		float t = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
		Write(from + (to - from) * t);
		if (t < 1)
			return;
		Destroy(this);
		if (args["oncomplete"] is string method)
			(args["oncompletetarget"] as GameObject ?? gameObject).SendMessage(method);
	}

	Vector3 Read ()
	{
		switch (kind) {
			case "move": return IsLocal ? transform.localPosition : transform.position;
			case "scale": return transform.localScale;
			case "rotate": return transform.localEulerAngles;
			case "fade": return new Vector3(renderer.material.color.a, 0, 0);
			default: return new Vector3(Number("from", 0), 0, 0);
		}
	}

	void Write (Vector3 value)
	{
		switch (kind) {
			case "move":
				if (IsLocal) transform.localPosition = value; else transform.position = value;
				break;
			case "scale": transform.localScale = value; break;
			case "rotate": transform.localEulerAngles = value; break;
			case "fade":
				var color = renderer.material.color;
				color.a = value.x;
				renderer.material.color = color;
				break;
			default:
				// Both ends ints: the value goes out as an int.
				object sent = args["from"] is int && args["to"] is int ? (object)(int)Math.Round(value.x) : value.x;
				gameObject.SendMessage((string)args["onupdate"], sent);
				break;
		}
	}
}
