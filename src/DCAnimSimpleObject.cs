using UnityEngine;
using System.Collections;

/// <summary>
/// A DCObject driven by one animation: its impact and end actions follow the animation, never
/// earlier than the frame after startup.
/// </summary>
public class DCAnimSimpleObject : DCObject
{
	public override void startup()
	{
		base.startup();
		StartCoroutine(playAction());
	}

	public override void startup(object arg)
	{
		base.startup(arg);
		StartCoroutine(playAction());
	}

	private IEnumerator playAction()
	{
		do {
			yield return null;
		} while (animation.isPlaying);
		actionImpactAction();
		actionEndAction();
	}

	public virtual void actionEndAction()
	{
	}
}
