/*
 * Serializable stage settings: range, tag, priority and colour, plus background, target, goal and
 * ball-number strings, each gated by its use flag.
 */
using UnityEngine;
using LitJson;

[System.Serializable]
public class StageData {

	//GIVEN DATA
	public string stageRange;
	public string tag;
	public int priority;

	public Color colData;

	public bool useBGData = true;
	public string bgData;

	public bool useTargetData = true;
	public string targetSetString;
	public StageDataControl tControl;

	public bool useGoalData;
	public string stageGoal;

	public bool useBallNumber;
	public string stageBallNumber;
}
