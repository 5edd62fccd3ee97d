// Stand-in for the iTween plug-in, which is not served: a small replacement written from this
// project's two callers. ValueTo tweens a float from "from" to "to" over "time" (1 s unless given),
// frame by frame as a component on its target, sending each value to "onupdate" (a method name or an
// Action<object>), then ends exactly on "to", sends "oncomplete" and removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Hashtable args;
	float elapsed;
	
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}
	
	public static void ValueTo(GameObject target, Hashtable args)
	{
		target.AddComponent<iTween>().args = args;
	}
	
	void Update()
	{
		float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		// With "ignoretimescale" the tween runs on unscaled time, so it goes on while the game is paused.
		elapsed += true.Equals(args["ignoretimescale"]) ? Time.unscaledDeltaTime : Time.deltaTime;
		float from = Convert.ToSingle(args["from"]);
		float to = Convert.ToSingle(args["to"]);
		float value = elapsed >= time ? to : from + (to - from) * Ease((string)args["easetype"], elapsed / time);
		if (args["onupdate"] is string)
			gameObject.SendMessage((string)args["onupdate"], value);
		else if (args["onupdate"] is Action<object>)
			((Action<object>)args["onupdate"])(value);
		if (elapsed < time)
			return;
		if (args["oncomplete"] is string)
			gameObject.SendMessage((string)args["oncomplete"]);
		gameObject.components.Remove(this);
		destroyed = true;
	}
	
	static float Ease(string easeType, float t)
	{
		switch ((easeType ?? "").ToLowerInvariant())
		{
		case "easeoutquart":
			return 1 - (1 - t) * (1 - t) * (1 - t) * (1 - t);
		case "easeoutbounce":
			if (t < 1 / 2.75f)
				return 7.5625f * t * t;
			if (t < 2 / 2.75f)
				return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
			if (t < 2.5f / 2.75f)
				return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
			return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
		default:
			return t;
		}
	}
}
