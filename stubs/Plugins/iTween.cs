// Stand-in for iTween: moves and turns happen at once (no easing or timing); PutOnPath places along a path.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInCirc, easeOutSine }

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		bool local = IsLocal(args);
		Vector3 v = local ? target.transform.localPosition : target.transform.position;
		v = Apply(args, "position", v);
		if (local) target.transform.localPosition = v; else target.transform.position = v;
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		bool local = IsLocal(args);
		Vector3 v = local ? target.transform.localEulerAngles : target.transform.eulerAngles;
		v = Apply(args, "rotation", v);
		if (local) target.transform.localEulerAngles = v; else target.transform.eulerAngles = v;
	}

	// Nothing runs over time, so there is nothing to stop.
	public static void Stop(GameObject target) {}

	// Places the object at percent (0..1) of the path's length, walking straight between the points.
	public static void PutOnPath(GameObject target, Vector3[] path, float percent, Vector3 offset)
	{
		if (path == null || path.Length == 0) return;
		float total = 0f;
		for (int i = 1; i < path.Length; i++) total += Vector3.Distance(path[i - 1], path[i]);
		float left = Mathf.Clamp01(percent) * total;
		Vector3 point = path[0];
		for (int i = 1; i < path.Length; i++)
		{
			float step = Vector3.Distance(path[i - 1], path[i]);
			point = path[i];
			if (left <= step && step > 0f) { point = Vector3.Lerp(path[i - 1], path[i], left / step); break; }
			left -= step;
		}
		target.transform.position = point + offset;
	}

	static bool IsLocal(Hashtable args)
	{
		return args.Contains("islocal") && (bool)args["islocal"];
	}

	// The whole vector under `whole`, then any single "x", "y", "z" on top of it.
	static Vector3 Apply(Hashtable args, string whole, Vector3 v)
	{
		if (args.Contains(whole)) v = (Vector3)args[whole];
		if (args.Contains("x")) v.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) v.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) v.z = Convert.ToSingle(args["z"]);
		return v;
	}
}
