using UnityEngine;

/// <summary>
/// Background music: plays its AudioSource looping at the music setting while started.
/// </summary>
public class DCAudioControl : DCObject
{
	public override void startup()
	{
		base.startup();
		audio.loop = true;
		audio.volume = GameControl.Instance.musicVolmue;
		audio.Play();
	}

	public override void quit()
	{
		audio.Stop();
		base.quit();
	}
}
