/*
 * Drives the in-game HUD for one timed round: a 45-second countdown, a live rank panel placing the
 * player between the nearest opponents above and below, a bulls-eye combo label and a speed loader
 * count. startup resets tracking state and subscribes updateRank, updateBullsEyeCombo and
 * updateSpeedLoaderNum to score, combo and loader events, then draws everything once. Update
 * counts the clock down and refreshes the rank every checkInterval seconds. Once the clock reaches
 * zero, it waits gameOverWait seconds before moving to the instant result step. Rank, neighbor
 * names and two banner flags persist across calls so animations play only on change.
 */
using UnityEngine;

public class MainUIControl : DCAnimSimpleObject {

	// time dial
	public UISlider timeGaugeObject;
	public UILabel timeLabel;
	public UILabel bullsEyeComboLabel;


	/// <summary>
	/// Negative while the round runs; set to 0 when the clock runs out, then counts up toward
	/// gameOverWait.
	/// </summary>
	private float gameOverTimer;
	private GameData gd;
	
	public float gameOverWait = 1.0f;
	public float checkInterval = 2.0f;

	public GameObject prevScoreAnchor;
	public GameObject myScoreAnchor;
	public GameObject nextScoreAnchor;
	public GameObject distToPrev;
	public GameObject distToNext;
	public UILabel[] prevScoreLabel;
	public UILabel[] myScoreLabel;
	public UILabel[] nextScoreLabel;
	public UILabel distToPrevLabel;
	public UILabel distToNextLabel;
	public UILabel speedLoaderNumLabel;

	public UISprite prevReloadMark;
	public UISprite prevBullsMark;

	public UISprite nextReloadMark;
	public UISprite nextBullsMark;

	public Color roundPassColor, roundFaileColor;

	public GameObject trophyMarkObj;
	public UISprite trophySprite;
	public GameObject roundPassObject;
	public UISprite roundPassSprite;
	public UILabel roundPassLabel;

	private CheckPointData cpd;
	public UITweener bullsEyeComboTween;

	/// <summary>
	/// Seconds since the last opponent simulation; accumulated in Update and consumed and reset by
	/// updateRank, so event-triggered updates simulate only the time actually passed.
	/// </summary>
	public float simuleTime;

	#region public method

	/// <summary>
	/// Tracks which round banner is showing so the pass or failure popup plays only when the state
	/// flips; noData means neither has been shown this round.
	/// </summary>
	private enum MsgRoundPassFlag
	{
		noData = 0,
		pass,
		failure,
	}

	private float timer;
	/// <summary>
	/// Rank from the previous updateRank call; 0 means there was none, which suppresses rank-change
	/// animations on the first update.
	/// </summary>
	private int myOldRank;
	private int oldScore;
	private string oldNextRanker;
	private string oldPrevRanker;
	/// <summary>
	/// Clear line cached at startup for the banner logic; ranks at or below it pass.
	/// </summary>
	private int clearLine;

	private bool msgTrophyOn;
	private MsgRoundPassFlag msgRoundPassFlag;


	public void updateRank()
	{
		// Feeds the player's current bulls-eye ratio and fire speed into gameData before
		// simulOppData advances the opponents by simuleTime.
		GameControl.Instance.gameData.currentBullsRatio = TargetProvider.Instance.getBullsEyeRatio();
		GameControl.Instance.gameData.currentFireSpeed = TargetProvider.Instance.getFireSpeed();

		GameControl.Instance.gameData.simulOppData(simuleTime);
		int roundClearLine = GameControl.Instance.rewardData.roundClearLine[GameControl.Instance.userData.getCheckpointData(GameControl.Instance.tournamentType).RoundsNum];

		// Reset right after simulating so the same elapsed time is not applied twice.
		simuleTime = 0;

		int myScore = GameControl.Instance.userData.LastScore;
		int myRank = GameControl.Instance.gameData.getRank(myScore);
		int tempRank = myRank;
		GameControl.Instance.gameData.lastRank = myRank;

		myScoreLabel[0].text = DCUtility.getNumberSeqString(myRank, true);
		// Rank colors use the clear line of the current tournament type's checkpoint: with a clear
		// line of 10, rank 10 gets roundPassColor and rank 11 roundFaileColor.
		myScoreLabel[0].color = (myRank <= roundClearLine) ? roundPassColor : roundFaileColor;

		myScoreLabel[1].text = GameControl.Instance.userName;
		myScoreLabel[2].text =  myScore.ToString();

		OppData prevOpp, nextOpp;
		nextOpp = null;

		// From here myRank holds each neighbor's rank; the player's own rank stays in tempRank.
		prevOpp = GameControl.Instance.gameData.getOppByScoreNear(myScore, true);
		if(prevOpp != null)
		{
			myRank = GameControl.Instance.gameData.getRank(prevOpp.score);
			prevScoreAnchor.SetActive(true);
			prevScoreLabel[0].text = DCUtility.getNumberSeqString(myRank, true);
			prevScoreLabel[0].color = (myRank <= roundClearLine) ? roundPassColor : roundFaileColor;
			
			prevScoreLabel[1].text = prevOpp.name;
			prevScoreLabel[2].text = prevOpp.score.ToString();

			prevReloadMark.gameObject.SetActive(prevOpp.reloadState);
			prevBullsMark.gameObject.SetActive(!prevOpp.reloadState && prevOpp.bullsState);

			distToPrev.SetActive(true);
			// The upper neighbor's gap shows as a positive difference, e.g. 1500 against the
			// player's 1200 shows +300.
			distToPrevLabel.text = string.Format("+{0}", (prevOpp.score - myScore).ToString());
		}
		else
		{
			prevScoreAnchor.SetActive(false);
			distToPrev.SetActive(false);
		}



		nextOpp = GameControl.Instance.gameData.getOppByScoreNear(myScore, false);
		if(nextOpp != null)
		{
			myRank = GameControl.Instance.gameData.getRank(nextOpp.score);
			if(!nextScoreAnchor.activeSelf) nextScoreAnchor.SetActive(true);
			// The lower neighbor's shown rank is its getRank result plus one, and the pass color
			// is tested against that same adjusted value.
			nextScoreLabel[0].text = DCUtility.getNumberSeqString(myRank+1, true);
			nextScoreLabel[0].color = (myRank + 1 <= roundClearLine) ? roundPassColor : roundFaileColor;
			
			nextScoreLabel[1].text = nextOpp.name;
			nextScoreLabel[2].text = nextOpp.score.ToString();
			nextReloadMark.gameObject.SetActive(nextOpp.reloadState);
			nextBullsMark.gameObject.SetActive(!nextOpp.reloadState && nextOpp.bullsState);
			distToNext.SetActive(true);
			distToNextLabel.text = string.Format("-{0}", (myScore - nextOpp.score).ToString());
		}
		else
		{
			nextScoreAnchor.SetActive(false);
			distToNext.SetActive(false);
		}


		// Rank up means the number fell: old rank 5 and new rank 3 plays rankUp on the player's
		// row and rankDown on both neighbors; a rise in number plays the reverse.
		if(myOldRank != 0)
		{
			if(myOldRank > tempRank)
			{	// up
				myScoreAnchor.animation.Play("ui-mainUI-rankUp");
				prevScoreAnchor.animation.Play("ui-mainUI-rankDown");
				nextScoreAnchor.animation.Play("ui-mainUI-rankDown");
			}
			else if(myOldRank < tempRank)
			{	// down
				myScoreAnchor.animation.Play("ui-mainUI-rankDown");
				prevScoreAnchor.animation.Play("ui-mainUI-rankUp");
				nextScoreAnchor.animation.Play("ui-mainUI-rankUp");
			}
		}


		// Trophy and pass banners are evaluated only when at least one neighbor exists.
		if(prevOpp != null || nextOpp != null)
		{
			switch(tempRank)
			{
			case 1:
			case 2:
			case 3:
				// Ranks 1 to 3 show the matching trophy sprite; it pops when first shown or when
				// the rank moves within the top three, e.g. from 3 to 2.
				if(!msgTrophyOn || myOldRank != tempRank)
				{
					trophySprite.spriteName = "img_trophy" + tempRank;
					trophySprite.MakePixelPerfect();
					trophyMarkObj.animation.PlayQueued("ui-mainUI-trophy-pop", QueueMode.PlayNow);
					msgTrophyOn = true;
				}
				break;
			default :
				// Leaving the top three plays the out animation once and clears the flag.
				if(msgTrophyOn)
				{
					trophyMarkObj.animation.PlayQueued("ui-mainUI-trophy-out", QueueMode.PlayNow);
					msgTrophyOn = false;
				}
				break;
			}
			
			// The banner pops only on a transition from noData or failure to pass, with the
			// rank-in sound; the failure branch below mirrors this without a sound.
			if(tempRank <= clearLine)
			{
				if(msgRoundPassFlag == MsgRoundPassFlag.noData || msgRoundPassFlag == MsgRoundPassFlag.failure)
				{
					DCUtility.soundPop("rankIn");
					msgRoundPassFlag = MsgRoundPassFlag.pass;
					roundPassLabel.text = Localization.Get("pass");
					roundPassSprite.spriteName = "img_strip01";
					roundPassLabel.MakePixelPerfect();
					roundPassObject.animation.PlayQueued("ui-mainUI-roundPass-pop", QueueMode.PlayNow);
				}
			}
			
			if(tempRank > clearLine)
			{
				if(msgRoundPassFlag == MsgRoundPassFlag.noData || msgRoundPassFlag == MsgRoundPassFlag.pass)
				{
					msgRoundPassFlag = MsgRoundPassFlag.failure;
					roundPassLabel.text = Localization.Get("failure");
					roundPassSprite.spriteName = "img_strip02";
					roundPassLabel.MakePixelPerfect();
					roundPassObject.animation.PlayQueued("ui-mainUI-roundPass-pop", QueueMode.PlayNow);
				}
			}
			
		}

		// With an unchanged rank, a new neighbor name still animates that row; the empty-string
		// checks skip this on the first update after startup, when no names are recorded.
		if(myOldRank == tempRank)
		{
			if(prevOpp != null && oldPrevRanker != string.Empty && oldPrevRanker != prevOpp.name)
			{
				prevScoreAnchor.animation.Play("ui-mainUI-rankUp");
			}
			if(nextOpp != null && oldNextRanker != string.Empty && oldNextRanker != nextOpp.name)
			{
				nextScoreAnchor.animation.Play("ui-mainUI-rankDown");
			}
		}

		// Names are overwritten only when a neighbor exists, so a missing neighbor keeps the last
		// recorded name.
		if(prevOpp != null) oldPrevRanker = prevOpp.name;
		if(nextOpp != null) oldNextRanker = nextOpp.name;
		myOldRank = tempRank;
		oldScore = myScore;
	}

	public void updateBullsEyeCombo()
	{
		// A combo of 0 hides the label; any other value restarts the tween from the beginning so
		// each change replays it.
		if(GameControl.Instance.gameData.BullsEyeComobo == 0)
		{
			bullsEyeComboLabel.gameObject.SetActive(false);
		}else
		{
			bullsEyeComboLabel.gameObject.SetActive(true);
			bullsEyeComboTween.ResetToBeginning();
			bullsEyeComboTween.PlayForward();
			bullsEyeComboLabel.text = string.Format("{0} combo",
			                                        GameControl.Instance.gameData.BullsEyeComobo.ToString());
		}
	}

	#endregion



	#region inherit method

	public override void startup ()
	{
		// Marks the round as running; Update treats any value of 0 or more as game over.
		gameOverTimer = -1;
		base.startup ();
		gd = GameControl.Instance.gameData;
		// The round length is fixed at 45 seconds here and in the gauge math, so the gauge is
		// remaining time over 45, e.g. 22.5 seconds gives 0.5.
		gd.Timer = 45.0f;
		timeGaugeObject.value = gd.Timer / 45.0f;
		timeLabel.text = gd.Timer.ToString("0.0");

		cpd = GameControl.Instance.getCheckPointData();

		clearLine = GameControl.Instance.rewardData.roundClearLine[cpd.RoundsNum];

		// Event subscriptions redraw score, combo and loader changes immediately, between the
		// periodic rank refreshes.
		GameControl.Instance.gameData.OnBullsComboChange += updateBullsEyeCombo;
		updateBullsEyeCombo();

		GameControl.Instance.userData.OnLastScoreChange += updateRank;
		GameControl.Instance.userData.OnSpeedLoaderChange += updateSpeedLoaderNum;

		GameControl.Instance.gameData.OnAdditionalSpeedloadNum += updateSpeedLoaderNum;

		// Banner and tracking fields are reset before the first updateRank, so that call treats
		// every state as new and skips rank-change animations.
		msgTrophyOn = false;
		msgRoundPassFlag = MsgRoundPassFlag.noData;
		trophyMarkObj.animation.PlayQueued("ui-mainUI-trophy-hide", QueueMode.PlayNow);
		roundPassObject.animation.PlayQueued("ui-mainUI-roundPass-hide", QueueMode.PlayNow);

		timer = 0;
		myOldRank = 0;
		oldScore = 0;
		oldNextRanker = oldPrevRanker = string.Empty;

		updateRank();
		updateSpeedLoaderNum();

		simuleTime = 0;
	}
	
	void Update () {
		if(!isStarted) return;

		// Once the clock has run out only the game over wait runs; the refresh and countdown below
		// are skipped.
		if(gameOverTimer >= 0)
		{
			gameOverTimer += Time.deltaTime;
			if(gameOverTimer > gameOverWait)
			{
				int myScore = GameControl.Instance.userData.LastScore;
				int myRank = gd.getRank(myScore);

				RewardData rd = GameControl.Instance.rewardData;
				CheckPointData cpd = GameControl.Instance.getCheckPointData();


				if(myRank > rd.roundClearLine[cpd.RoundsNum])
				{
					GameControl.Instance.nextStep(DCGameStep.instantResult);
				}else{
					GameControl.Instance.nextStep(DCGameStep.instantResult);
				}
			}
			return;
		}

		// timer drives the periodic refresh, while simuleTime keeps growing until any updateRank
		// call, periodic or event-triggered, consumes it.
		timer += Time.deltaTime;
		simuleTime += Time.deltaTime;
		if(timer > checkInterval)
		{
			timer = 0;
			updateRank();
		}


		// Counts down with smoothed frame time and clamps at 0, which makes the exact equality
		// test below reliable for starting the game over wait.
		gd.Timer -= Time.smoothDeltaTime;
		if(gd.Timer < 0.0f) gd.Timer = 0.0f;

		timeGaugeObject.value = gd.Timer / 45.0f;
		timeLabel.text = gd.Timer.ToString("0.0");

		if(gd.Timer == 0.0f) gameOverTimer = 0.0f;
	}


	public void buttonAct_pauseMenu()
	{
		DCObjectProvider.Instance.startupObject(DCObjectType.pauseMenu);
	}

	private void updateSpeedLoaderNum()
	{
		// Type 4 shows the practice loader count, other types the player's owned count; both add
		// the round's additional loaders.
		if(GameControl.Instance.tournamentType == 4)
		{
			speedLoaderNumLabel.text = (GameControl.Instance.gameData.PracticeSPLoaderNum + GameControl.Instance.gameData.AdditionalSpeedloadNum).ToString();
		}else{
			speedLoaderNumLabel.text = (GameControl.Instance.userData.SpeedLoaderNum + GameControl.Instance.gameData.AdditionalSpeedloadNum).ToString();
		}
	}
	
	#endregion

}
