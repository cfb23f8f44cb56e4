/*
 * Spawns waves of pooled targets along paths and reports when a run ends. A driver calls init,
 * then updateEntity each frame. When the interval elapses, updateEntity starts a wave, picks a
 * path and an optional offset path, and hands off to a mode. Sequence mode spawns targets one by
 * one, bomb mode spawns a whole group after a delay, and keepAmount tops the live count up by one.
 * forkTarget takes each target from DCObjectProvider, subscribes to its events and tracks it in
 * currentTargetList, and targetDisappear undoes this. When an end condition stops the entity,
 * onTargetEntityEnd fires, and onAllTargetEnd fires once the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class TargetGenEntity
{
	private GameData gd;

	public bool isStarted;
	public bool isAlive;
	private bool isPause;

	public bool isPrimaryTarget;

	public float duration = 10000f;

	public float bullsEyeRatio;

	public float speed = 0.2f;

	public float fireSpeed;

	public TargetGenType genType;

	public float optSequenceInterval;

	public float optBombInterval;

	public int genAmount = 1;

	public TargetEndType endType;

	/// <summary>
	/// Threshold for the downCount end type (targets shot down) and the genTime end type (waves
	/// started).
	/// </summary>
	public int optEndNum;

	/// <summary>
	/// Waves started since init. genAmountCurve is sampled at currentGenTimeNumber - 1, so the
	/// first wave reads the curve at 0.
	/// </summary>
	private int currentGenTimeNumber;

	private int currentDownNumber;

	/// <summary>
	/// Shared timer: it counts up between sequence spawns and counts down the bomb delay.
	/// </summary>
	private float currentSeqIntervalTimer;

	public string optOtherTargetGenID;

	private float currentTimer;

	public AnimationCurve genAmountCurve;

	/// <summary>
	/// Targets forked and not yet disappeared. Modes other than sequence and keepAmount start a
	/// wave only when this is zero.
	/// </summary>
	private int currentActiveAmount;

	private int currentGenAmount;

	public float interval = 1f;

	public DCObjectType[] genObj;

	public bool isRandomGen;

	public bool lockUseObj;

	private int genObjReadPoint;

	private DCObjectType currentGenObject;

	public AnimationCurve intervalCurve;

	public bool useSecondaryIntervalCurve;

	public AnimationCurve intervalCurve2;

	private float currentInterval;

	private float currentIntervalTimer;

	/// <summary>
	/// When gd.Life falls below this value, updateEntity treats the interval as elapsed on every
	/// frame.
	/// </summary>
	public float immediatlyGenByLife;

	public float immediatlyGenByRemainBall;

	public iTweenPathExtand[] pathObj;

	public bool lockUsePath;

	public bool lockPathRandomPos;

	public bool randomOffset;

	private iTweenPathExtand currentUsePath;

	/// <summary>
	/// Path points and speeds are sampled per wave, and per spawn unless lockUsePath is set.
	/// Targets share them when lockPathRandomPos is set.
	/// </summary>
	private Vector3[] currentPathTable;

	private float[] currentSpeedTable;

	public iTweenPathExtand[] offsetPath;

	public bool isRandomOffset;

	private int offsetPathReadPoint;

	/// <summary>
	/// Half-width of the random x/y jitter added to each target's offset. A value of 0 adds none.
	/// </summary>
	public float spreadAmount;

	private Vector3[] offsetPathPos;

	private iTweenPathExtand currentOffsetPath;

	private List<TargetControl> currentTargetList;

	private bool bombIsOn;

	public event DCHandler.HandlerArg onTargetEntityEnd;

	public event DCHandler.HandlerArg onAllTargetEnd;

	/// <summary>
	/// A handler already in the invocation list is not added again, so one end event never calls
	/// the same handler twice.
	/// </summary>
	public event DCHandler.HandlerArg OnTargetEntityEnd
	{
		add
		{
			if (this.onTargetEntityEnd == null || !this.onTargetEntityEnd.GetInvocationList().Contains(value))
			{
				this.onTargetEntityEnd += value;
			}
		}
		remove
		{
			this.onTargetEntityEnd -= value;
		}
	}

	public event DCHandler.HandlerArg OnAllTargetEnd
	{
		add
		{
			if (this.onAllTargetEnd == null || !this.onAllTargetEnd.GetInvocationList().Contains(value))
			{
				this.onAllTargetEnd += value;
			}
		}
		remove
		{
			this.onAllTargetEnd -= value;
		}
	}

	public void dataInit()
	{
		if (this.currentTargetList == null)
		{
			this.currentTargetList = new List<TargetControl>();
		}
		this.currentTargetList.Clear();
	}

	/// <summary>
	/// Stops updateEntity without raising either end event. By contrast, stop still lets
	/// onAllTargetEnd fire once the targets are gone.
	/// </summary>
	public void disableEntity()
	{
		this.isStarted = false;
		this.currentTimer = 0f;
	}

	/// <summary>
	/// Needs GameControl's gameData and a non-empty pathObj, because the index is drawn from
	/// 0..Length-1. It resets every counter, so an entity can be started again.
	/// </summary>
	public void init()
	{
		this.gd = GameControl.Instance.gameData;
		this.isStarted = true;
		this.isAlive = true;
		this.isPause = false;
		this.currentGenAmount = 0;
		this.currentActiveAmount = 0;
		this.currentTimer = 0f;
		// The first interval is interval times intervalCurve at time 0. For example, interval 1
		// and a curve value of 2 give 2 seconds. With the secondary curve, a random value between
		// the two curves' values is used instead.
		if (!this.useSecondaryIntervalCurve)
		{
			this.currentInterval = this.interval * this.intervalCurve.Evaluate(this.currentTimer);
		}
		else
		{
			this.currentInterval = this.interval * UnityEngine.Random.Range(this.intervalCurve.Evaluate(this.currentTimer), this.intervalCurve2.Evaluate(this.currentTimer));
		}
		this.bombIsOn = false;
		this.currentSeqIntervalTimer = 0f;
		this.currentIntervalTimer = 0f;
		this.genObjReadPoint = 0;
		this.offsetPathReadPoint = 0;
		this.currentDownNumber = 0;
		this.currentGenTimeNumber = 0;
		this.currentUsePath = this.pathObj[UnityEngine.Random.Range(0, this.pathObj.Length)];
		this.dataInit();
	}

	public void stop()
	{
		this.isAlive = false;
	}

	private void endProcess()
	{
		this.isAlive = false;
		if (this.onTargetEntityEnd != null)
		{
			this.onTargetEntityEnd(this, null);
		}
	}

	public void updateEntity()
	{
		if (!this.isStarted)
		{
			return;
		}
		// After stop or an end condition, this waits for every tracked target to disappear and
		// then fires onAllTargetEnd. Clearing isStarted keeps it from firing twice.
		if (!this.isAlive)
		{
			if (this.currentTargetList == null || this.currentTargetList.Count == 0)
			{
				this.isStarted = false;
				if (this.onAllTargetEnd != null)
				{
					this.onAllTargetEnd(this, null);
				}
			}
			return;
		}
		// currentTimer uses smoothDeltaTime and drives the curves and the duration end.
		// currentIntervalTimer uses raw deltaTime and gates waves. Both hold still while paused.
		this.currentTimer += ((!this.isPause) ? Time.smoothDeltaTime : 0f);
		this.currentIntervalTimer += ((!this.isPause) ? Time.deltaTime : 0f);
		// The end checks run before any spawn, so the frame that reaches a limit spawns nothing.
		if (this.endType == TargetEndType.downCount && this.currentDownNumber >= this.optEndNum)
		{
			this.endProcess();
			return;
		}
		if (this.endType == TargetEndType.genTime && this.currentGenTimeNumber >= this.optEndNum)
		{
			this.endProcess();
			return;
		}
		if (this.endType == TargetEndType.duration && this.currentTimer > this.duration)
		{
			this.endProcess();
			return;
		}
		if (this.gd.Life < this.immediatlyGenByLife)
		{
			this.currentIntervalTimer = this.currentInterval;
		}
		// Sequence and keep-amount modes start a new wave on every interval, and the other modes
		// wait until no target from this entity is active.
		if (this.currentIntervalTimer >= this.currentInterval && (this.genType == TargetGenType.sequence || this.genType == TargetGenType.keepAmount || this.currentActiveAmount == 0))
		{
			// The wave is counted before anything spawns, so genTime ends after optEndNum waves.
			this.currentGenTimeNumber++;
			if (!this.useSecondaryIntervalCurve)
			{
				this.currentInterval = this.interval * this.intervalCurve.Evaluate(this.currentTimer);
			}
			else
			{
				this.currentInterval = this.interval * UnityEngine.Random.Range(this.intervalCurve.Evaluate(this.currentTimer), this.intervalCurve2.Evaluate(this.currentTimer));
			}
			this.currentIntervalTimer = 0f;
			this.currentUsePath = this.pathObj[UnityEngine.Random.Range(0, this.pathObj.Length)];
			this.currentPathTable = this.currentUsePath.getPathRandomMove();
			this.currentSpeedTable = this.currentUsePath.getMySpeed();
			if (this.offsetPath != null && this.offsetPath.Length > 0)
			{
				if (this.isRandomOffset)
				{
					this.currentOffsetPath = this.offsetPath[UnityEngine.Random.Range(0, this.offsetPath.Length)];
				}
				else
				{
					this.currentOffsetPath = this.offsetPath[this.offsetPathReadPoint++];
					if (this.offsetPathReadPoint >= this.offsetPath.Length)
					{
						this.offsetPathReadPoint = 0;
					}
				}
				this.offsetPathPos = this.currentOffsetPath.getPathRandomMove();
			}
			// Sequence picks the first object type and resets its count, keepAmount may spawn one
			// target, and bomb arms the delayed group. Any other genType sets up nothing here.
			if (this.genType != TargetGenType.bomb)
			{
				if (this.genType != TargetGenType.keepAmount)
				{
					if (this.genType == TargetGenType.sequence)
					{
						this.currentGenObject = this.getTargetType();
						this.initPeriodSequence();
					}
				}
				else
				{
					this.initPeriodKeepAmount();
				}
			}
			else
			{
				this.initPeriodBomb();
			}
		}
		if (this.genType == TargetGenType.bomb && this.bombIsOn)
		{
			this.currentSeqIntervalTimer -= ((!this.isPause) ? Time.deltaTime : 0f);
			if (this.currentSeqIntervalTimer < 0f)
			{
				this.bombIsOn = false;
				this.currentGenObject = this.getTargetType();
				this.forkBomb();
			}
		}
		if (this.genType == TargetGenType.sequence)
		{
			// initPeriodSequence primes the timer to optSequenceInterval, so the first target
			// spawns in the same frame the wave starts. Later targets follow each time the timer
			// passes optSequenceInterval, until the curve-scaled genAmount is reached.
			this.currentSeqIntervalTimer += ((!this.isPause) ? Time.deltaTime : 0f);
			if (this.currentSeqIntervalTimer > this.optSequenceInterval && this.currentGenAmount < (int)(this.genAmount * this.genAmountCurve.Evaluate(this.currentGenTimeNumber - 1)))
			{
				this.currentSeqIntervalTimer = 0f;
				if (!this.lockUsePath)
				{
					this.currentUsePath = this.pathObj[UnityEngine.Random.Range(0, this.pathObj.Length)];
					this.currentPathTable = this.currentUsePath.getPathRandomMove();
					this.currentSpeedTable = this.currentUsePath.getMySpeed();
				}
				if (this.currentOffsetPath != null)
				{
					// This gives the percent along the offset path. With 5 targets, an open path
					// divides by 4, giving 0, 0.25 … 1. A closed path divides by 5, giving 0 …
					// 0.8. A single target on an open path divides by 0 and is placed at 0.5.
					int stepCount = (!this.currentOffsetPath.isClosedPath) ? ((int)(this.genAmount * this.genAmountCurve.Evaluate(this.currentGenTimeNumber - 1)) - 1) : ((int)(this.genAmount * this.genAmountCurve.Evaluate(this.currentGenTimeNumber - 1)));
					this.forkTarget((stepCount != 0) ? ((float)this.currentGenAmount / stepCount) : 0.5f);
				}
				else
				{
					this.forkTarget(0f);
				}
				this.currentGenAmount++;
				if (!this.lockUseObj)
				{
					this.currentGenObject = this.getTargetType();
				}
			}
		}
	}

	/// <summary>
	/// Takes an inactive pooled instance of currentGenObject. If the pool has none, the call does
	/// nothing and nothing is counted.
	/// </summary>
	public void forkTarget(float percent)
	{
		TargetControl target = DCObjectProvider.Instance.getObjectNotActive(this.currentGenObject) as TargetControl;
		if (target == null)
		{
			return;
		}
		Vector3 offset = (this.currentOffsetPath == null) ? Vector3.zero : this.currentOffsetPath.pointOnPathInLocal(this.offsetPathPos, percent);
		target.setOffset(offset + new Vector3(UnityEngine.Random.Range(this.spreadAmount * -1f, this.spreadAmount), UnityEngine.Random.Range(this.spreadAmount * -1f, this.spreadAmount), 0f));
		// With lockPathRandomPos, every target of the wave gets the same sampled table. Otherwise
		// each target receives the path itself.
		if (this.lockPathRandomPos)
		{
			target.setTargetMoveTable(this.currentPathTable, this.currentSpeedTable);
		}
		else
		{
			target.setTargetMoveTable(this.currentUsePath);
		}
		target.setSpeed(this.speed);
		// targetDisappear and clearAllTarget remove these handlers. currentActiveAmount and
		// currentTargetList are kept in step with them.
		target.OnTargetDisappear += new DCHandler.HandlerArg(this.targetDisappear);
		target.OnTargetDown += new DCHandler.HandlerArg(this.targetDown);
		target.OnAttackPlayer += new DCHandler.HandlerArg(this.targetAttackPlayer);
		target.setRandomOffset(this.randomOffset);
		target.startup();
		this.currentActiveAmount++;
		this.currentTargetList.Add(target);
	}

	/// <summary>
	/// Arms the bomb countdown. A wave that arrives while the countdown is armed adds nothing,
	/// though it still counts toward genTime.
	/// </summary>
	public void initPeriodBomb()
	{
		if (this.bombIsOn)
		{
			return;
		}
		this.bombIsOn = true;
		this.currentSeqIntervalTimer = this.optBombInterval;
	}

	/// <summary>
	/// Forks the whole group in one frame, using the same percent spacing as sequence mode with i
	/// in place of currentGenAmount.
	/// </summary>
	public void forkBomb()
	{
		for (int i = 0; i < (int)(this.genAmount * this.genAmountCurve.Evaluate(this.currentGenTimeNumber - 1)); i++)
		{
			if (!this.lockUsePath)
			{
				this.currentUsePath = this.pathObj[UnityEngine.Random.Range(0, this.pathObj.Length)];
				this.currentPathTable = this.currentUsePath.getPathRandomMove();
				this.currentSpeedTable = this.currentUsePath.getMySpeed();
			}
			if (this.currentOffsetPath != null)
			{
				int stepCount = (!this.currentOffsetPath.isClosedPath) ? ((int)(this.genAmount * this.genAmountCurve.Evaluate(this.currentGenTimeNumber - 1)) - 1) : ((int)(this.genAmount * this.genAmountCurve.Evaluate(this.currentGenTimeNumber - 1)));
				this.forkTarget((stepCount != 0) ? ((float)i / stepCount) : 0.5f);
			}
			else
			{
				this.forkTarget(0f);
			}
			if (!this.lockUseObj)
			{
				this.currentGenObject = this.getTargetType();
			}
		}
	}

	/// <summary>
	/// Adds at most one target per interval while the live count is below genAmount times the curve
	/// at currentTimer (seconds, not wave index). For example, genAmount 4 and a curve value of 0.5
	/// cap it at 2.
	/// </summary>
	public void initPeriodKeepAmount()
	{
		if (this.currentActiveAmount < (int)(this.genAmount * this.genAmountCurve.Evaluate(this.currentTimer)))
		{
			this.currentGenObject = this.getTargetType();
			this.forkTarget(UnityEngine.Random.Range(0f, 1f));
		}
	}

	public void initPeriodSequence()
	{
		this.currentGenAmount = 0;
		this.currentSeqIntervalTimer = this.optSequenceInterval;
	}

	/// <summary>
	/// Picks an entry at random, or round-robin with genObjReadPoint wrapping to 0. genObj must not
	/// be empty.
	/// </summary>
	public DCObjectType getTargetType()
	{
		DCObjectType result;
		if (this.isRandomGen)
		{
			result = this.genObj[UnityEngine.Random.Range(0, this.genObj.Length)];
		}
		else
		{
			result = this.genObj[this.genObjReadPoint++];
			if (this.genObjReadPoint >= this.genObj.Length)
			{
				this.genObjReadPoint = 0;
			}
		}
		return result;
	}

	public TargetControl getTarget()
	{
		TargetControl result = null;
		if (this.isRandomGen)
		{
			result = (DCObjectProvider.Instance.getObjectNotActive(this.genObj[UnityEngine.Random.Range(0, this.genObj.Length)]) as TargetControl);
		}
		else
		{
			result = (DCObjectProvider.Instance.getObjectNotActive(this.genObj[this.genObjReadPoint]) as TargetControl);
			this.genObjReadPoint++;
			if (this.genObjReadPoint >= this.genObj.Length)
			{
				this.genObjReadPoint = 0;
			}
		}
		return result;
	}

	/// <summary>
	/// Unsubscribes and deactivates every tracked target. The list and currentActiveAmount are left
	/// as they are until dataInit or init.
	/// </summary>
	public void clearAllTarget()
	{
		for (int i = 0; i < this.currentTargetList.Count; i++)
		{
			this.currentTargetList[i].OnTargetDisappear -= new DCHandler.HandlerArg(this.targetDisappear);
			this.currentTargetList[i].OnTargetDown -= new DCHandler.HandlerArg(this.targetDown);
			this.currentTargetList[i].OnAttackPlayer -= new DCHandler.HandlerArg(this.targetAttackPlayer);
			this.currentTargetList[i].gameObject.SetActive(false);
		}
	}

	public void clearDownAllTarget(bool isClearDown = true)
	{
		for (int i = 0; i < this.currentTargetList.Count; i++)
		{
			this.currentTargetList[i].targetDown(isClearDown);
		}
	}

	public void pauseAllTarget()
	{
		this.isPause = true;
		for (int i = 0; i < this.currentTargetList.Count; i++)
		{
			this.currentTargetList[i].pauseTarget();
		}
	}

	public void resumeAllTarget()
	{
		this.isPause = false;
		for (int i = 0; i < this.currentTargetList.Count; i++)
		{
			this.currentTargetList[i].resumeTarget();
		}
	}

	/// <summary>
	/// Beyond downing each target, isClearDown also clears isStarted, so updateEntity stops and
	/// onAllTargetEnd is not raised.
	/// </summary>
	public void downAllTarget(bool isClearDown = true)
	{
		for (int i = 0; i < this.currentTargetList.Count; i++)
		{
			this.currentTargetList[i].targetDown(isClearDown);
		}
		if (isClearDown)
		{
			this.isStarted = false;
		}
	}

	public void breakAllTarget()
	{
		for (int i = 0; i < this.currentTargetList.Count; i++)
		{
			this.currentTargetList[i].breakDown();
		}
	}

	public void splashDamage(TargetControl source, float range, float damage)
	{
		for (int i = 0; i < this.currentTargetList.Count; i++)
		{
			this.currentTargetList[i].splashDamage(source, range, damage);
		}
	}

	/// <summary>
	/// Counts shoot-downs for the downCount end type, then forwards the target to GameControl.
	/// </summary>
	public void targetDown(object target, object arg)
	{
		this.currentDownNumber++;
		GameControl.Instance.targetDown(target as TargetControl);
	}

	public void targetAttackPlayer(object target, object arg)
	{
		GameControl.Instance.targetAttackPlayer((target as TargetControl).targetData);
	}

	/// <summary>
	/// Undoes forkTarget's bookkeeping. This lets modes that wait for zero live targets start
	/// again, lets keepAmount refill, and lets the final onAllTargetEnd fire.
	/// </summary>
	public void targetDisappear(object target, object arg)
	{
		TargetControl targetControl = target as TargetControl;
		targetControl.OnTargetDisappear -= new DCHandler.HandlerArg(this.targetDisappear);
		targetControl.OnTargetDown -= new DCHandler.HandlerArg(this.targetDown);
		targetControl.OnAttackPlayer -= new DCHandler.HandlerArg(this.targetAttackPlayer);
		this.currentActiveAmount--;
		this.currentTargetList.Remove(target as TargetControl);
		if (this.currentActiveAmount < 0)
		{
			this.currentActiveAmount = 0;
		}
	}
}
