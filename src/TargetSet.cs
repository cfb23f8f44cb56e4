/*
 * Spawns targets from a fixed pool of TargetControl objects, deciding every updateInterval seconds
 * whether to start one more. The decision uses curves over elapsed set time and over the player's
 * last stage to get a cap on live targets and a spawn chance. Inactive pool objects are picked
 * round-robin or at random, subscribed to for down, attack and disappear events, and started; the
 * disappear event lowers the live count again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TargetSet
{
	private UserData ud;

	public string targetSetID;

	public float duration;

	private float timeSinceStart;

	public bool randomSelectMode;

	private float speed;

	public TargetControl[] targetObjs;

	public iTweenPathExtand[] pathCollection;

	private int targetPickOffset;

	public AnimationCurve genProbabilityCurve;

	public AnimationCurve balanceNumCurve;

	public AnimationCurve genRatioByStageCurve;

	public AnimationCurve balanceRatioByStageCurve;

	public AnimationCurve genIntervalCurve;

	private int currentTargetNum;

	public float updateInterval;

	private float currentTime;

	public float startDelay;

	public void init()
	{
		this.ud = GameControl.Instance.userData;
		this.speed = 1f;
		this.timeSinceStart = 0f;
		this.currentTargetNum = 0;
		// Starting at updateInterval minus startDelay makes the first check come after startDelay:
		// an interval of 2 and a delay of 0.5 start the counter at 1.5.
		this.currentTime = this.updateInterval - this.startDelay;
	}

	public void updateTargetSet(float setTime)
	{
		this.currentTime += Time.smoothDeltaTime * this.speed;
		if (this.currentTime < this.updateInterval)
		{
			return;
		}
		this.currentTime = 0f;
		// The cap is floored: a curve value of 3.7 times a stage ratio of 1 allows 3 live targets.
		int balanceNum = Mathf.FloorToInt(this.balanceNumCurve.Evaluate(setTime) * this.balanceRatioByStageCurve.Evaluate(this.ud.LastStage));
		int genProbability = Mathf.FloorToInt(this.genProbabilityCurve.Evaluate(setTime) * this.genRatioByStageCurve.Evaluate(this.ud.LastStage) * 100f);
		// Random.Range with ints excludes 100, so a probability of 25 passes for values 0 to 24, a
		// 25 percent chance.
		if (this.currentTargetNum < balanceNum && UnityEngine.Random.Range(0, 100) < genProbability)
		{
			this.forkNewTarget();
		}
	}

	public void forkNewTarget()
	{
		TargetControl target;
		if (this.randomSelectMode)
		{
			target = this.getRandomTargetObj();
		}
		else
		{
			target = this.getTargetObj();
		}
		if (target == null)
		{
			return;
		}
		this.currentTargetNum++;
		// The events' add accessors skip handlers already registered, so reusing a pool object
		// does not stack subscriptions.
		target.OnTargetDisappear += new DCHandler.HandlerArg(this.targetDisappear);
		target.OnTargetDown += new DCHandler.HandlerArg(this.targetDown);
		target.OnAttackPlayer += new DCHandler.HandlerArg(this.targetAttackPlayer);
		target.startup();
	}

	/// <summary>
	/// Scans from the slot after the last pick to the end, then wraps to the start, and returns the
	/// first inactive object. Null slots are skipped, and null is returned when every object is
	/// active.
	/// </summary>
	public TargetControl getTargetObj()
	{
		if (this.targetPickOffset >= this.targetObjs.Length)
		{
			this.targetPickOffset = 0;
		}
		for (int i = this.targetPickOffset; i < this.targetObjs.Length; i++)
		{
			if (this.targetObjs[i] != null)
			{
				if (!this.targetObjs[i].gameObject.activeSelf)
				{
					this.targetPickOffset = i + 1;
					return this.targetObjs[i];
				}
			}
		}
		for (int j = 0; j < this.targetPickOffset; j++)
		{
			if (this.targetObjs[j] != null)
			{
				if (!this.targetObjs[j].gameObject.activeSelf)
				{
					this.targetPickOffset = j + 1;
					return this.targetObjs[j];
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Tries indices in random order without repeats until it finds an inactive object, and returns
	/// null if none is found.
	/// </summary>
	public TargetControl getRandomTargetObj()
	{
		List<int> indexList = new List<int>();
		for (int i = 0; i < this.targetObjs.Length; i++)
		{
			indexList.Add(i);
		}
		while (indexList.Count > 0)
		{
			int listIndex = UnityEngine.Random.Range(0, indexList.Count);
			int targetIndex = indexList[listIndex];
			if (!this.targetObjs[targetIndex].gameObject.activeSelf)
			{
				return this.targetObjs[targetIndex];
			}
			indexList.RemoveAt(listIndex);
		}
		return null;
	}

	public void clearAllTarget()
	{
		for (int i = 0; i < this.targetObjs.Length; i++)
		{
			if (this.targetObjs[i].gameObject.activeSelf)
			{
				this.targetObjs[i].quit();
			}
		}
	}

	public void clearDownAllTarget()
	{
		for (int i = 0; i < this.targetObjs.Length; i++)
		{
			if (this.targetObjs[i].gameObject.activeSelf)
			{
				this.targetObjs[i].targetDown(true);
			}
		}
	}

	public void pauseAllTarget()
	{
		this.speed = 0f;
		for (int i = 0; i < this.targetObjs.Length; i++)
		{
			if (this.targetObjs[i].gameObject.activeSelf)
			{
				this.targetObjs[i].pauseTarget();
			}
		}
	}

	public void resumeAllTarget()
	{
		this.speed = 1f;
		for (int i = 0; i < this.targetObjs.Length; i++)
		{
			if (this.targetObjs[i].gameObject.activeSelf)
			{
				this.targetObjs[i].resumeTarget();
			}
		}
	}

	public void splashDamage(TargetControl source, float range, float damage)
	{
		for (int i = 0; i < this.targetObjs.Length; i++)
		{
			if (this.targetObjs[i].gameObject.activeSelf)
			{
				this.targetObjs[i].splashDamage(source, range, damage);
			}
		}
	}

	public void targetDown(object target, object arg)
	{
		GameControl.Instance.targetDown(target as TargetControl);
	}

	public void targetAttackPlayer(object target, object arg)
	{
		GameControl.Instance.targetAttackPlayer((target as TargetControl).targetData);
	}

	public void targetDisappear(object target, object arg)
	{
		// The count never goes below zero.
		this.currentTargetNum--;
		if (this.currentTargetNum < 0)
		{
			this.currentTargetNum = 0;
		}
	}
}
