// Stand-in for the iTween library: MoveTo moves the object in a straight line to "x"/"y" over
// "time" seconds (one when not given) after "delay", on the game clock, then sends "oncomplete".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from, to;
	float delay, time, clock;
	string oncomplete;
	object oncompleteparams;

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween> ();
		tween.from = tween.to = target.transform.position;
		if (args.Contains ("x")) tween.to.x = Convert.ToSingle (args["x"]);
		if (args.Contains ("y")) tween.to.y = Convert.ToSingle (args["y"]);
		tween.delay = Convert.ToSingle (args["delay"] ?? 0);
		tween.time = Convert.ToSingle (args["time"] ?? 1);
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompleteparams = args["oncompleteparams"];
	}

	void Update () {
		clock += Time.deltaTime;
		float t = Mathf.Clamp01 ((clock - delay) / time);
		transform.position = from + (to - from) * t;
		if (t < 1) return;
		enabled = false;
		if (oncomplete != null) SendMessage (oncomplete, oncompleteparams);
	}
}
