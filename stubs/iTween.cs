// Stands in for iTween, the tweening plugin, which no registry serves: a small replacement written from
// its callers in the game. A tween is an iTween component on its target, driven by its own Update and
// removed when done; disabling it stops it.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	float from, to, time, elapsed;
	bool rotate;
	string easetype, onupdate, oncomplete;

	// Key, value, key, value…
	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	// Tweens from "from" to "to" over "time", sending "onupdate" with each value and "oncomplete" at the end.
	public static void ValueTo (GameObject target, Hashtable args) {
		Launch (target, args, Convert.ToSingle (args["from"]), Convert.ToSingle (args["to"]), false);
	}

	// Turns the target's local z angle, the short way, to "z" over "time", then sends "oncomplete".
	public static void RotateTo (GameObject target, Hashtable args) {
		float z = target.transform.localRotation.eulerAngles.z;
		float turn = (Convert.ToSingle (args["z"]) - z) % 360f;
		if (turn > 180f) {
			turn -= 360f;
		} else if (turn < -180f) {
			turn += 360f;
		}
		Launch (target, args, z, z + turn, true);
	}

	static void Launch (GameObject target, Hashtable args, float from, float to, bool rotate) {
		iTween tween = target.AddComponent<iTween> ();
		tween.from = from;
		tween.to = to;
		tween.rotate = rotate;
		tween.time = Convert.ToSingle (args["time"]);
		tween.easetype = args["easetype"] as string;
		tween.onupdate = args["onupdate"] as string;
		tween.oncomplete = args["oncomplete"] as string;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float t = time > 0f ? Math.Min (elapsed / time, 1f) : 1f;
		if (easetype == "easeInOutSine") {
			t = (float)(1.0 - Math.Cos (Math.PI * t)) / 2f;
		}
		float value = from + (to - from) * t;
		if (rotate) {
			Vector3 angles = transform.localRotation.eulerAngles;
			transform.localRotation = Quaternion.Euler (angles.x, angles.y, value);
		} else if (onupdate != null) {
			gameObject.SendMessage (onupdate, value);
		}
		if (elapsed >= time) {
			if (oncomplete != null) {
				gameObject.SendMessage (oncomplete);
			}
			Destroy (this);
		}
	}
}
