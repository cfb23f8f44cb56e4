/*
 * Pauses the game by zeroing Time.timeScale while this menu is up, restoring it on quit. Exiting
 * asks for confirmation through a switch dialog opened as this menu's child, whose answer comes
 * back through message. A yes starts the shared loading object with a handler attached. That
 * handler detaches itself, closes loading, advances to the practice result or eliminated step, and
 * quits the menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseMenuControl : DCAnimSimpleObject {

	public override void startup ()
	{
		base.startup ();

		Time.timeScale = 0;
	}

	public override void quit ()
	{
		base.quit ();

		Time.timeScale = 1;
	}

	public void buttonAct_resume()
	{
		quit();
	}

	public void buttonAct_exitGame()
	{
		DCObjectProvider.Instance.startupObjectToChild(DCObjectType.switchDlg, 
                                                       new Dictionary<string, string>{
                                                             {"id"	  , "exitGame"},
															 {"message", Localization.Get("switchMsg1")},
															 }, 
		                                               this);
	}

	public void swtichControl(string id, string msg)
	{
		// Only the exitGame dialog is handled; any answer other than yes leaves the game paused.
		if(id != "exitGame") return;
		if(msg == "yes")
		{
			// Type 4 exits to the practice result; other types treat exiting as elimination.
			if(GameControl.Instance.tournamentType == 4)
			{
				DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
				loading.OnActionImpact += nextPracticeResult;
				DCObjectProvider.Instance.startupObject(DCObjectType.loading);
				
				// Normal time is restored here rather than waiting for quit, which runs only later
				// from the loading callback.
				Time.timeScale = 1.0f;
			}else{
				DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
				loading.OnActionImpact += nextEliminated;
				DCObjectProvider.Instance.startupObject(DCObjectType.loading);
				
				Time.timeScale = 1.0f;
			}
		}
	}

	public void nextPracticeResult()
	{
		DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		loading.OnActionImpact -= nextPracticeResult;
		
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);
		
		GameControl.Instance.nextStep(DCGameStep.practiceResult);
		quit();
	}

	public void nextEliminated()
	{
		DCObject loading = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		loading.OnActionImpact -= nextEliminated;

		DCObjectProvider.Instance.quitObject(DCObjectType.loading);

		GameControl.Instance.nextStep(DCGameStep.eliminated);
		quit();
	}

	public override void message (DCMsgType msg, object arg)
	{	// call from DCObjectProvider
		switch(msg)
		{
		case DCMsgType.switchMessage :
			Dictionary<string, string> param = arg as Dictionary<string, string>;
			// Expects a dictionary with both id and msg keys; a missing key makes the indexer
			// throw KeyNotFoundException, and a non-dictionary argument leaves param null.
			this.swtichControl(param["id"], param["msg"]);
			break;
		}
	}

}
