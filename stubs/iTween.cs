// Stand-in for the iTween tweening library: MoveTo, ScaleTo and FadeTo with the keys the game's
// scripts pass. Each call adds an iTween component to the target that waits out its delay, moves
// the value there over its time in scaled time with a plain ease, and removes itself when done.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutCirc, easeOutBounce, easeOutQuint, easeInCubic, spring }

	string kind;
	Hashtable args;
	float delay, time, elapsed;
	bool running;
	Vector3 from;

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, "fade", args); }

	static void Launch(GameObject target, string kind, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.delay = Number(args, "delay", 0);
		tween.time = Number(args, "time", 1);
	}

	static float Number(Hashtable args, string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	Vector3 Value
	{
		get
		{
			if (kind == "move") return transform.position;
			if (kind == "scale") return transform.localScale;
			return new Vector3(GetComponent<GUITexture>().color.a, 0, 0);
		}
		set
		{
			if (kind == "move") transform.position = value;
			else if (kind == "scale") transform.localScale = value;
			else
			{
				GUITexture texture = GetComponent<GUITexture>();
				texture.color = new Color(texture.color.r, texture.color.g, texture.color.b, value.x);
			}
		}
	}

	Vector3 Target
	{
		get
		{
			if (kind == "fade") return new Vector3(Number(args, "alpha", 0), 0, 0);
			return new Vector3(Number(args, "x", from.x), Number(args, "y", from.y), Number(args, "z", from.z));
		}
	}

	void Update()
	{
		if (!running)
		{
			delay -= Time.deltaTime;
			if (delay > 0) return;
			running = true;
			from = Value;
			// As iTween does, a tween that starts takes over from a running one of the same kind.
			foreach (Component other in gameObject.components.ToArray())
				if (other is iTween t && t != this && t.running && t.kind == kind)
					Destroy(t);
		}
		elapsed += Time.deltaTime;
		float done = time <= 0 ? 1 : Math.Min(1, elapsed / time);
		Value = Vector3.Lerp(from, Target, done);
		if (done >= 1) Destroy(this);
	}
}
