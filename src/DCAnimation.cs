/*
 * Timers are kept in one static list, and the first add creates a persistent Runner whose Update
 * feeds Time.deltaTime to update. A wait has count 0, so only onEnd fires, once elapsed reaches
 * duration. A count fires onStep at count evenly spaced times, then onEnd. removeAnimation drops
 * every timer of a target, even from inside a callback.
 */
using UnityEngine;
using System.Collections.Generic;
using DCHandler;

/// <summary>
/// Timers kept per GameObject and run each frame on scaled time: plain waits and counts that step
/// a number from one value to another.
/// </summary>
public static class DCAnimation
{
	private class Anim
	{
		public GameObject target;
		public float duration;
		public float elapsed;
		public int from, to, count, stepDone;
		public HandlerInt onStep;
		public Handler onEnd;
	}

	private class Runner : MonoBehaviour
	{
		void Update()
		{
			DCAnimation.update(Time.deltaTime);
		}
	}

	private static List<Anim> anims = new List<Anim>();
	/// <summary>
	/// One runner, kept across level loads, serves every level.
	/// </summary>
	private static Runner runner;

	private static void add(Anim anim)
	{
		if (runner == null) {
			GameObject go = new GameObject("DCAnimation");
			Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<Runner>();
		}
		anims.Add(anim);
	}

	public static void addWaitAnim(GameObject target, float duration, Handler onEnd)
	{
		add(new Anim { target = target, duration = duration, onEnd = onEnd });
	}

	/// <summary>
	/// Steps count evenly spaced values from..to over duration, the last step being to.
	/// </summary>
	public static void addCountAnim(GameObject target, int from, int to, int count, float duration, HandlerInt onStep, Handler onEnd)
	{
		add(new Anim { target = target, duration = duration, from = from, to = to, count = count, onStep = onStep, onEnd = onEnd });
	}

	public static void removeAnimation(GameObject target)
	{
		anims.RemoveAll(a => a.target == target);
	}

	/// <summary>
	/// Only waits (count 0) are counted; the longest remaining time is returned, 0 when there are
	/// none.
	/// </summary>
	public static float getWaitAnimsRemainDuration(GameObject target)
	{
		float remain = 0;
		foreach (Anim a in anims)
			if (a.target == target && a.count == 0) remain = Mathf.Max(remain, a.duration - a.elapsed);
		return remain;
	}

	private static void update(float deltaTime)
	{
		// The loop runs over a copy so callbacks may add or remove timers; Contains skips any
		// removed earlier in this frame.
		foreach (Anim a in anims.ToArray()) {
			if (!anims.Contains(a)) continue;
			a.elapsed += deltaTime;
			// With from 0, to 100, count 4 and duration 1, steps fire at 0.25, 0.5, 0.75 and 1
			// with 25, 50, 75 and 100; one long frame can fire several steps.
			while (a.stepDone < a.count && a.elapsed >= a.duration * (a.stepDone + 1) / a.count) {
				a.stepDone++;
				int value = a.from + Mathf.RoundToInt((a.to - a.from) * (float)a.stepDone / a.count);
				if (a.onStep != null) a.onStep(value);
				if (!anims.Contains(a)) break;
			}
			if (anims.Contains(a) && a.elapsed >= a.duration) {
				// The timer is removed before onEnd, so onEnd can add a new timer for the same
				// target.
				anims.Remove(a);
				if (a.onEnd != null) a.onEnd();
			}
		}
	}
}
