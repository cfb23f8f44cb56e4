/*
 * Serializable entry pairing an id with a length and a time-scale curve.
 */
using System;
using UnityEngine;

[Serializable]
public class TimeScaleAnimEntity
{
	public string id;

	public float length;

	public AnimationCurve timeScaleAnumCurve;
}
