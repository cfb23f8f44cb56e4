/*
 * Plays a named time-scale curve. startTimeAnim selects a TimeScaleAnimEntity by id, FixedUpdate
 * writes the curve value into Time.timeScale each fixed step until length passes, and quit
 * restores normal speed.
 */
using UnityEngine;

public class TimeScaleAnimControl : DCObject
{
	private bool isStarted;

	private float oldTime;

	private float duration;

	private float timer;

	public TimeScaleAnimEntity[] timeScaleAnimEntity;

	private float originalFixedDeltaTime;

	private AnimationCurve timeScaleAnimCurve;

	private TimeScaleAnimEntity getTimeEntity(string id)
	{
		TimeScaleAnimEntity[] entities = this.timeScaleAnimEntity;
		for (int i = 0; i < entities.Length; i++)
		{
			TimeScaleAnimEntity entity = entities[i];
			if (entity.id == id)
			{
				return entity;
			}
		}
		return null;
	}

	public void startTimeAnim(string animID)
	{
		TimeScaleAnimEntity timeEntity = this.getTimeEntity(animID);
		if (timeEntity == null)
		{
			return;
		}
		// The unscaled fixed step is saved only when no animation is running, so a restart
		// mid-animation keeps the true original.
		if (!this.isStarted)
		{
			this.originalFixedDeltaTime = Time.fixedDeltaTime;
		}
		this.isStarted = true;
		this.timer = 0f;
		this.duration = timeEntity.length;
		this.timeScaleAnimCurve = timeEntity.timeScaleAnumCurve;
	}

	public override void startup()
	{
		this.startTimeAnim("clear");
	}

	private void FixedUpdate()
	{
		if (!this.isStarted)
		{
			return;
		}
		this.timer += Time.deltaTime;
		float scale = this.timeScaleAnimCurve.Evaluate(this.timer);
		Time.timeScale = scale;
		// Scaling the fixed step keeps physics steps per real second unchanged. For example, 0.02
		// at scale 0.5 becomes 0.01 game seconds, still one step every 0.02 real seconds.
		Time.fixedDeltaTime = this.originalFixedDeltaTime * scale;
		if (this.timer > this.duration)
		{
			this.quit();
		}
	}

	public override void quit()
	{
		if (this.isStarted)
		{
			this.isStarted = false;
			Time.fixedDeltaTime = this.originalFixedDeltaTime;
			Time.timeScale = 1f;
		}
	}
}
