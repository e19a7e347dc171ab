// Stand-in for iTween, the outside tweening library: Hash, RotateBy and MoveTo, written from their
// callers in src/. The tween is a component on the object that turns or moves it evenly frame by
// frame, then sends "oncomplete" to the object by name.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 from, to, turns;
	Quaternion start;
	bool rotate, unscaled;
	float time = 1, elapsed;
	string oncomplete;

	public static Hashtable Hash (params object[] args) {
		var h = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h [args [i]] = args [i + 1];
		return h;
	}

	/// <summary>Turns by "x", "y", "z" whole turns, about the object's own axes.</summary>
	public static void RotateBy (GameObject target, Hashtable args) {
		var t = Launch (target, args);
		t.rotate = true;
		t.start = target.transform.rotation;
		t.turns = new Vector3 (Get (args, "x", 0), Get (args, "y", 0), Get (args, "z", 0)) * 360;
	}

	/// <summary>Moves to the position "x", "y", "z"; an axis not named stays.</summary>
	public static void MoveTo (GameObject target, Hashtable args) {
		var t = Launch (target, args);
		Vector3 p = t.from = target.transform.position;
		t.to = new Vector3 (Get (args, "x", p.x), Get (args, "y", p.y), Get (args, "z", p.z));
	}

	static iTween Launch (GameObject target, Hashtable args) {
		var t = target.AddComponent<iTween> ();
		t.time = Get (args, "time", 1);
		t.unscaled = args ["ignoretimescale"] is true;
		t.oncomplete = args ["oncomplete"] as string;
		return t;
	}

	static float Get (Hashtable args, string key, float otherwise) => args [key] == null ? otherwise : Convert.ToSingle (args [key]);

	void Update () {
		elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		float f = Math.Min (elapsed / time, 1);
		if (rotate)
			transform.rotation = start * Quaternion.Euler (turns * f);
		else
			transform.position = from + (to - from) * f;
		if (f >= 1) {
			Destroy (this);
			if (oncomplete != null)
				gameObject.SendMessage (oncomplete);
		}
	}
}
