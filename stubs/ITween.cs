// Stand-in of the iTween library: a tween is a component that moves or scales its object linearly
// over game time; a new one stops the one of the same kind already on that object.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	string tweenName;
	bool move;
	Vector3 from, to;
	float time, start;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, true, position, time, null); }
	public static void MoveAdd(GameObject target, Vector3 amount, float time) { Launch(target, true, target.transform.position + amount, time, null); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { Launch(target, false, scale, time, null); }

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		var s = target.transform.localScale;
		// Keys other than x, y, z, time and name are ignored in this stub, unlike iTween, which
		// also honours delay and easetype.
		Launch(target, false, new Vector3(Get(args, "x", s.x), Get(args, "y", s.y), Get(args, "z", s.z)), Get(args, "time", 1), (string)args["name"]);
	}

	public static void StopByName(string name)
	{
		foreach (var tween in FindObjectsOfType<iTween>().Where(t => t.tweenName == name)) Destroy(tween);
	}

	static float Get(Hashtable args, string key, float value) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : value; }

	static void Launch(GameObject target, bool move, Vector3 to, float time, string name)
	{
		// When a tween of the same kind is replaced, it stays where it stopped.
		foreach (var old in target.components.OfType<iTween>().Where(t => t.move == move).ToArray()) Destroy(old);
		if (time <= 0) { Set(target.transform, move, to); return; }
		var tween = target.AddComponent<iTween>();
		tween.tweenName = name;
		tween.move = move;
		tween.from = move ? target.transform.position : target.transform.localScale;
		tween.to = to;
		tween.time = time;
		tween.start = Time.time;
	}

	static void Set(Transform transform, bool move, Vector3 value)
	{
		if (move) transform.position = value; else transform.localScale = value;
	}

	void Update()
	{
		// Progress is linear in this stub, while iTween eases with easeOutExpo by default.
		float done = Math.Min(1, (Time.time - start) / time + 1e-4f);
		Set(transform, move, from + (to - from) * done);
		if (done >= 1) Destroy(this);
	}
}
