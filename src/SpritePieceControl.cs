using UnityEngine;

/// <summary>
/// An effect piece: startup runs init, and each frame quitConditionCheck decides when it ends.
/// </summary>
public class SpritePieceControl : DCObject
{
	public float lifeTime = 1f;
	public GameControl gc;
	public Transform myTransform;
	private float timer;

	public override void startup()
	{
		base.startup();
		timer = 0;
		init();
	}

	public virtual void init()
	{
		gc = GameControl.Instance;
		myTransform = transform;
	}

	public virtual void quitConditionCheck()
	{
		if (timer > lifeTime) quit();
	}

	void Update()
	{
		if (!isStarted) return;
		timer += Time.deltaTime;
		quitConditionCheck();
	}
}
