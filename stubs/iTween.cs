// Stand-in for the iTween plug-in: ScaleTo takes its end scale at once (there is no renderer here),
// then sends "oncomplete" to "oncompletetarget", as iTween does when the tween ends.
using System;
using System.Collections;
using UnityEngine;

public class iTween {
	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Vector3 scale = target.transform.localScale;
		target.transform.localScale = new Vector3(Convert.ToSingle(args["x"] ?? scale.x), Convert.ToSingle(args["y"] ?? scale.y), scale.z);
		if (args["oncomplete"] is string method) {
			((args["oncompletetarget"] as GameObject) ?? target).SendMessage(method);
		}
	}
}
