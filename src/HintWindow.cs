/*
 * Shows one hint page, chosen by an int argument or else by round number modulo page count (round
 * 4 with 3 pages shows page 1), and closes itself after dur seconds via a wait animation.
 */
using UnityEngine;

public class HintWindow : DCAnimSimpleObject {

	public GameObject[] hintPage;
	public float dur;

	public override void startup (object arg)
	{
		int idx = (int)arg;
		DCObject.tabSelect(hintPage, idx);
		base.startup(arg);
		DCAnimation.addWaitAnim(this.gameObject, dur, close);
	}

	public override void startup()
	{
		int idx = (GameControl.Instance.getCheckPointData().RoundsNum % hintPage.Length);
		DCObject.tabSelect(hintPage, idx);
		base.startup();
		DCAnimation.addWaitAnim(this.gameObject, dur, close);
	}

	public void close()
	{
		quit();
	}

	public override void quit ()
	{
		// Removes this object's animations, including the startup wait, before quitting.
		DCAnimation.removeAnimation(this.gameObject);
		base.quit();
	}

}
