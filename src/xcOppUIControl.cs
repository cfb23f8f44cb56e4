/*
 * Keeps a text-only rank panel current. Every checkInterval seconds, updateRank advances the
 * opponent simulation and records the player's rank in gameData. It then writes the player's line
 * plus the nearest opponents above and below, or three dashes when a side has none.
 */
using UnityEngine;

public class xcOppUIControl : DCAnimSimpleObject {

	public UILabel prevLable;
	public UILabel youLabel;
	public UILabel nextLebal;

	public Transform pointPrev, pointYou, pointNext;

	private float timer;

	public float checkInterval = 2.0f;

	public void updateRank()
	{

		GameControl.Instance.gameData.currentBullsRatio = TargetProvider.Instance.getBullsEyeRatio();
		GameControl.Instance.gameData.currentFireSpeed = TargetProvider.Instance.getFireSpeed();
		// Each call simulates a fixed checkInterval of time, including the startup call, rather
		// than the time actually elapsed.
		GameControl.Instance.gameData.simulOppData(checkInterval);
		
		int myScore = GameControl.Instance.userData.LastScore;
		int myRank = GameControl.Instance.gameData.getRank(myScore);
		GameControl.Instance.gameData.lastRank = myRank;
		
		youLabel.text = string.Format("{0}. You\n{1}", myRank, myScore);
		
		OppData prevOpp, nextOpp;
		nextOpp = null;
		
		prevOpp = GameControl.Instance.gameData.getOppByScoreNear(myScore, true);
		if(prevOpp != null)
		{
			myRank = GameControl.Instance.gameData.getRank(prevOpp.score);
			prevLable.text = string.Format("{0}. {1}\n{2}", myRank, prevOpp.name, prevOpp.score);
		}
		else
		{
			prevLable.text = "---";
		}
		
		
		
		nextOpp = GameControl.Instance.gameData.getOppByScoreNear(myScore, false);
		if(nextOpp != null)
		{
			myRank = GameControl.Instance.gameData.getRank(nextOpp.score);
			// The lower neighbor's shown rank is its getRank result plus one.
			nextLebal.text = string.Format("{0}. {1}\n{2}",myRank+1, nextOpp.name, nextOpp.score);
		}
		else
		{
			nextLebal.text = "---";
		}
	}

	public override void startup ()
	{
		base.startup ();

		timer = 0;

		updateRank();
	}

	void Update () {
		if(!isStarted) return;
		
		timer += Time.deltaTime;
		// Refreshes when accumulated time exceeds checkInterval, then restarts the count from 0.
		if(timer > checkInterval)
		{
			timer = 0;
			updateRank();
		}
	}

}
