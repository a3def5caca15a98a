// Stand-in for iTween, the tween library: MoveTo, RotateTo and ScaleTo move an object's position,
// rotation or scale to a target over "time" seconds or at "speed" units a second, after "delay",
// then send "onComplete" to "onCompleteTarget" (the object itself by default). Eases are not
// shaped; each tween runs at an even pace.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeInOutBack, easeInOutSine }

	string type;
	Hashtable args;
	float elapsed, duration = -1;
	Vector3 from, to;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) {
			hash[args[i].ToString().ToLower()] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Launch(target, "position", args);
	}

	public static void RotateTo (GameObject target, Hashtable args) {
		Launch(target, "rotation", args);
	}

	public static void ScaleTo (GameObject target, Hashtable args) {
		Launch(target, "scale", args);
	}

	static void Launch (GameObject target, string type, Hashtable args) {
		iTween tween = target.AddComponent<iTween>();
		tween.type = type;
		tween.args = args;
	}

	float Number (string key, float fallback) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	Vector3 Value {
		get {
			if (type == "position") {
				return args.ContainsKey("islocal") && (bool)args["islocal"] ? transform.localPosition : transform.position;
			}
			return type == "rotation" ? transform.eulerAngles : transform.localScale;
		}
		set {
			if (type == "rotation") {
				transform.eulerAngles = value;
			}
			else if (type == "scale") {
				transform.localScale = value;
			}
			else if (args.ContainsKey("islocal") && (bool)args["islocal"]) {
				transform.localPosition = value;
			}
			else {
				transform.position = value;
			}
		}
	}

	void Update () {
		elapsed += Time.deltaTime;
		float delay = Number("delay", 0);
		if (elapsed < delay) {
			return;
		}
		if (duration < 0) {
			from = Value;
			to = args.ContainsKey(type) ? (Vector3)args[type]
				: new Vector3(Number("x", from.x), Number("y", from.y), Number("z", from.z));
			duration = args.ContainsKey("speed") ? Vector3.Distance(from, to) / Number("speed", 1) : Number("time", 1);
		}
		float t = duration > 0 ? Math.Min(1, (elapsed - delay) / duration) : 1;
		Value = Vector3.Lerp(from, to, t);
		if (t >= 1) {
			Destroy(this);
			if (args.ContainsKey("oncomplete")) {
				GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
				receiver.SendMessage((string)args["oncomplete"]);
			}
		}
	}
}
