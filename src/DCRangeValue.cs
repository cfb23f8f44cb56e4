using UnityEngine;
using System;

/// <summary>
/// A ratio (100 = 1.0) that goes from start to end while a number goes from fromN to toN,
/// clamped to min..max.
/// </summary>
[Serializable]
public class DCRangeValue
{
	public float start, end, min, max, fromN, toN;

	public DCRangeValue(float start, float end, float min, float max, float fromN, float toN)
	{
		this.start = start;
		this.end = end;
		this.min = min;
		this.max = max;
		this.fromN = fromN;
		this.toN = toN;
	}

	public float getCurrentRatio(int value)
	{
		float t = toN == fromN ? 0f : Mathf.Clamp01((value - fromN) / (toN - fromN));
		return Mathf.Clamp(Mathf.Lerp(start, end, t), min, max) / 100f;
	}
}
