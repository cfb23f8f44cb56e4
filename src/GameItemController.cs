/*
 * Clears leftover particles from the optional particle system before base startup.
 */
using UnityEngine;

public class GameItemController : TargetControl {
	
	public ParticleSystem ps;

	public override void startup ()
	{
		if(ps != null) ps.Clear();
		
		base.startup ();
	}
	
	
}
