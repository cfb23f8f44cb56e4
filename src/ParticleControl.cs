/*
 * Runs a particle system as a sprite piece: init applies the optional default material and starts
 * playback, and the quit check ends the piece once playback stops.
 */
using UnityEngine;

public class ParticleControl : SpritePieceControl {
	public ParticleSystem ptcSystem;
	public Material defaultMat;

	public ParticleControl () {
	}

	// Use this for initialization
	public override void init () {
		enabled = true;
		gc = GameControl.Instance;
		myTransform = transform;
		if (defaultMat != null) {
			ptcSystem.renderer.sharedMaterial = defaultMat;
		}
		ptcSystem.Play ();
	}

	public override void quitConditionCheck () {
		if (!ptcSystem.isPlaying) {
			enabled = false;
			quit ();		
		}
	}

	public void setMat (Material mat) {
		// Sets the shared material, so every renderer using that same material asset changes too.
		ptcSystem.renderer.sharedMaterial = mat;
	}	
}
