// Stand-in for the iTween plug-in: each tween is an iTween component on its target that moves,
// scales or colours it linearly over "time" after "delay", then sends the "oncomplete" message,
// with "oncompleteparams", to "oncompletetarget" (or the target). Not the plug-in's code; written
// from the scripts' calls.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		easeOutExpo,
		easeInOutExpo
	}

	public enum LoopType
	{
		none,
		loop,
		pingPong
	}

	private enum Kind
	{
		Position,
		Scale,
		Color,
		Shake
	}

	private Kind kind;
	private Vector3 from;
	private Vector3 to;
	private Color fromColor;
	private Color toColor;
	private float duration;
	private float delay;
	private float elapsed;
	private bool pingPong;
	private string oncomplete;
	private GameObject oncompletetarget;
	private object oncompleteparams;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return hash;
	}

	private static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		// Only pingPong repeats here; a looptype of loop ends after one run, whereas iTween starts
		// it again each time.
		tween.pingPong = args.ContainsKey("looptype") && (LoopType)args["looptype"] == LoopType.pingPong;
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args["oncompletetarget"] as GameObject;
		tween.oncompleteparams = args["oncompleteparams"];
		return tween;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, Kind.Position);
		tween.to = (Vector3)args["position"];
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, Kind.Position);
		tween.to = target.transform.position + (Vector3)args["amount"];
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, Kind.Scale);
		tween.to = (Vector3)args["scale"];
	}

	public static void ColorTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, Kind.Color);
		tween.toColor = (Color)args["color"];
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		iTween tween = Launch(target, Hash("time", time), Kind.Shake);
		tween.to = amount;
	}

	// Ends every tween.
	public static void Stop()
	{
		foreach (UnityEngine.Object tween in FindObjectsOfType(typeof(iTween)))
			DestroyImmediate(tween);
	}

	void Update()
	{
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			if (delay > 0)
				return;
		}
		if (elapsed == 0)
		{
			from = kind == Kind.Scale ? transform.localScale : transform.position;
			if (kind == Kind.Color)
				fromColor = renderer.material.color;
		}
		elapsed += Time.deltaTime;
		// No easetype is read, so every tween here is linear; iTween uses easeOutExpo when none is
		// given.
		float t = duration <= 0 ? 1 : Math.Min(1f, elapsed / duration);
		if (pingPong)
			t = 1f - Math.Abs((elapsed / Math.Max(duration, 1e-6f)) % 2f - 1f);
		Apply(t);
		if (t >= 1 && !pingPong)
		{
			DestroyImmediate(this);
			if (!string.IsNullOrEmpty(oncomplete))
				(oncompletetarget != null ? oncompletetarget : gameObject).SendMessage(oncomplete, oncompleteparams, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void Apply(float t)
	{
		switch (kind)
		{
		case Kind.Position:
			transform.position = from + (to - from) * t;
			break;
		case Kind.Scale:
			transform.localScale = from + (to - from) * t;
			break;
		case Kind.Color:
			renderer.material.color = new Color(fromColor.r + (toColor.r - fromColor.r) * t, fromColor.g + (toColor.g - fromColor.g) * t,
				fromColor.b + (toColor.b - fromColor.b) * t, fromColor.a + (toColor.a - fromColor.a) * t);
			break;
		case Kind.Shake:
			transform.position = t >= 1 ? from : from + Vector3.Scale(UnityEngine.Random.insideUnitSphere, to);
			break;
		}
	}
}
