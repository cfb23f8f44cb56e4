using UnityEngine;
using System.Collections;
using DCUI;
using System.Collections.Generic;

/// <summary>
/// Game result control.
/// </summary>
public class GameResultControl : DCAnimSimpleObject
{
	/// <summary>
	/// The pass stamp object.
	/// </summary>
	public GameObject passStampObj;

	/// <summary>
	/// The prize label.
	/// </summary>
	public UILabel[] prizeLabel;

	/// <summary>
	/// The rank list name label.
	/// </summary>
	public UILabel[] rankListNameLabel;

	/// <summary>
	/// The rank list score label.
	/// </summary>
	public UILabel[] rankListScoreLabel;

	/// <summary>
	/// The rank list rank label.
	/// </summary>
	public UILabel[] rankListRankLabel;

	/// <summary>
	/// The next button label.
	/// </summary>
	public UILabel nextButtonLabel;

	/// <summary>
	/// The round number label.
	/// </summary>
	public UILabel roundNumLabel;

	/// <summary>
	/// The credit position.
	/// </summary>
	public GameObject creditPos;

	/// <summary>
	/// The record object.
	/// </summary>
	public GameObject recordObject;

	/// <summary>
	/// The prev button.
	/// </summary>
	public UIButton prevButton;

	/// <summary>
	/// The next button.
	/// </summary>
	public UIButton nextButton;

	/// <summary>
	/// The player record sprite.
	/// </summary>
	public UISprite playerRecordSprite;

	/// <summary>
	/// The record player top.
	/// </summary>
	public GameObject pRecordTop;

	/// <summary>
	/// The record player bottom.
	/// </summary>
	public GameObject pRecordBottom;

	/// <summary>
	/// The game pass flag.
	/// </summary>
	private bool gamePass;

	/// <summary>
	/// The is next button press.
	/// </summary>
	private bool isNextButtonPress = false;

	/// <summary>
	/// The rank list.
	/// </summary>
	private List<OppData> rankList;

	/// <summary>
	/// The player score.
	/// </summary>
	private int playerScore;

	/// <summary>
	/// The record page.
	/// </summary>
	private int recordPage;

	/// <summary>
	/// The player page.
	/// </summary>
	private int playerPage;

	/// <summary>
	/// Startup this instance.
	/// </summary>
	public override void startup ()
	{
		isNextButtonPress = false;
		// display runs first because the credit overlay must show the coins the prize has just
		// added.
		display();
		System.Collections.Hashtable table = new System.Collections.Hashtable();
		table.Add("pos",creditPos.transform.position);
		table.Add("bucks","no");
		table.Add("shopBtn","no");

		UIMenuControl.appendMenu(DCObjectType.credit,table);
		base.startup ();

		// Saves a second time, also for eliminated players whose result display does not save.
		GameControl.Instance.saveUserData();
	}

	/// <summary>
	/// 리스트에서 다음 페이지로 넘기기
	/// </summary>
	public void buttonAct_recordNext()
	{
		if(!isAvailablePage(recordPage + 1)) return;

		recordPage ++;

		updateRankList(recordPage);
	}

	/// <summary>
	/// 리스트에서 이전페이지로 넘기기
	/// </summary>
	public void buttonAct_recordPrev()
	{
		if(!isAvailablePage(recordPage -1)) return;
		
		recordPage --;
		
		updateRankList(recordPage);
	}

	/// <summary>
	/// Display this instance.
	/// </summary>
	private void display()
	{
		GameData gd = GameControl.Instance.gameData;
		UserData ud = GameControl.Instance.getUserData();
		RewardData rd = GameControl.Instance.rewardData;
		TournamentData td = GameControl.Instance.getTournamentData();
		CheckPointData cp = GameControl.Instance.getCheckPointData();

		int score = ud.LastScore;

		playerScore = score;

		int rank = gd.getRank(score);

		OppData od = new OppData();
		od.name = string.Format("[3EFF00]{0}[-]",
		                        GameControl.Instance.userName);
		od.score = score;

		// A rank at or above the clear line for this round passes; a larger number means
		// elimination.
		bool isPassed = rank <= rd.roundClearLine[
			cp.RoundsNum] ? true : false;

		// The ordered list must hold at least roundParticipant entries for the current round,
		// because the paging loops index it up to that count.
		rankList = GameControl.Instance.oppDataOrder(od,isPassed);

		recordPage = getRankPageOfScore(score);
		playerPage = recordPage;

		updateRankList(recordPage);

		roundNumLabel.text = string.Format("{0} {1}",Localization.Get("round"),cp.RoundsNum + 1);
		
		if(rank > rd.roundClearLine[cp.RoundsNum])
		{ // エリシノーター
			passStampObj.SetActive(false);
			gamePass = false;
		}
		else
		{ // 勝ち残り
			passStampObj.SetActive(true);
			gamePass = true;
			// Ranks above 10 share the prize at index 9, e.g. rank 3 uses index 2 and rank 14 uses
			// index 9.
			int prizeArrayNum = rank > 10 ? 9 : rank - 1;

			prizeLabel[0].text = 
				string.Format("{2} : [ffdd55]{0}[-] + {3} : [ffdd55]{1}[-]",
				              rd.roundClearPrize[prizeArrayNum],
				              td.bonusCoin,
				              Localization.Get("rankPrize"),
				              Localization.Get("roundBonus"));

			prizeLabel[1].text = string.Format("= (c)[ffdd55]{0}[-]",
			                                   rd.roundClearPrize[prizeArrayNum] + td.bonusCoin);

			ud.CoinNum += rd.roundClearPrize[prizeArrayNum] + td.bonusCoin;

			// Only a passed round adds to the banked rounds score.
			cp.RoundsScore += score;

			if(GameControl.Instance.tournamentType >= 0 && GameControl.Instance.tournamentType <= 3)
			{
				int rankLimit = 20000000 + GameControl.Instance.tournamentType * 10000000;

				if(cp.RoundsScore < rankLimit)
				{
					PlayGameServices.submitScore(DCConst.leaderboardID[GameControl.Instance.tournamentType],cp.RoundsScore);
				}
			}

			GameControl.Instance.saveUserData();
		}
	}
	
	/// <summary>
	/// Updates the round number.
	/// </summary>
	public void updateRoundNum()
	{
	}

	/// <summary>
	/// Determines whether this instance is available page the specified page.
	/// </summary>
	/// <returns><c>true</c> if this instance is available page the specified page; otherwise, <c>false</c>.</returns>
	/// <param name="page">Page.</param>
	public bool isAvailablePage(int page)
	{
		if(page < 0) return false; // 0보다 낮을 수는 없다.

		int participants = GameControl.Instance.rewardData.
			roundParticipant[GameControl.Instance.getCheckPointData().RoundsNum];

		// A page exists if it holds an entry, e.g. 25 participants give pages 0, 1 and 2, and page 3
		// is refused.
		if(page * 10 >= participants) return false; // 참가자 수를 넘을 수 없다.

		return true;
	}

	/// <summary>
	/// Gets the rank page of score.
	/// </summary>
	/// <returns>The rank page of score.</returns>
	/// <param name="score">Score.</param>
	public int getRankPageOfScore(int score)
	{
		int participants = GameControl.Instance.rewardData.
			roundParticipant[GameControl.Instance.getCheckPointData().RoundsNum];

		// If no entry has the player's score, scoreIndex stays at the participant count and points
		// past the last page.
		int scoreIndex = participants;

		for(int i = 0; i < participants; i++)
		{
			// The first entry with an equal score is taken, so a tie with an opponent may show a
			// page higher in the list.
			if(score == rankList[i].score)
			{
				scoreIndex = i;
				break;
			}
		}
		// Ten entries per page, e.g. index 23 is on page 2.
		return (int)(scoreIndex / 10f);
	}

	/// <summary>
	/// Updates the rank list.
	/// </summary>
	/// <param name="pageNum">Page number.</param>
	public void updateRankList(int pageNum)
	{
		if(isAvailablePage(pageNum - 1))
		{
			prevButton.isEnabled = true;
		}
		else
		{
			prevButton.isEnabled = false;
		}

		if(isAvailablePage(pageNum + 1))
		{
			nextButton.isEnabled = true;
		}
		else
		{
			nextButton.isEnabled = false;
		}

		bool isShow = false;

		playerRecordSprite.enabled = pageNum == playerPage ? true : false;
		
		for(int i = 0; i < rankListNameLabel.Length; i++)
		{ // Labelを全部空にする。

			rankListNameLabel[i].text = string.Empty;
			rankListRankLabel[i].text = string.Empty;
			rankListScoreLabel[i].text = string.Empty;
		}

		int startOffset = pageNum * 10;
		int participants = GameControl.Instance.rewardData.
			roundParticipant[GameControl.Instance.getCheckPointData().RoundsNum];

		int promotionLine = GameControl.Instance.rewardData.
			roundClearLine[GameControl.Instance.getCheckPointData().RoundsNum];

		int surplusRank = 1;
		for(int i = 0; i < participants; i++)
		{
			
			// Equal scores share a rank and the next different score skips ahead, e.g. 100, 90,
			// 90, 80 rank 1, 2, 2, 4.
			if(i != 0 && rankList[i -1].score != rankList[i].score)
			{
				surplusRank = i + 1;
			}
			if(i >= startOffset && i < startOffset + 10)
			{
				// isShow marks only the first matching row when several entries share the player's
				// score.
				if(rankList[i].score == playerScore && pageNum == playerPage && !isShow)
				{
					isShow = true;
					playerRecordSprite.transform.position =
						Vector3.Lerp(pRecordTop.transform.position,
						             pRecordBottom.transform.position,
						             (i-startOffset)/9f);

				}

				// Promotion colour is chosen by list position, not by the shared rank number.
				if(i < promotionLine)
				{
					rankListRankLabel[i - startOffset].text =
						DCUtility.getNumberSeqString(surplusRank,"ffee55","ffffff",false);
				}
				else
				{
					rankListRankLabel[i - startOffset].text =
						DCUtility.getNumberSeqString(surplusRank,"ff0000","ff0000",false);
				}
				rankListNameLabel[i - startOffset].text = 
					rankList[i].name;
				rankListScoreLabel[i - startOffset].text = 
					string.Format("[ffee55]{0}[-] pts",rankList[i].score);
			}
		}
		
		recordObject.animation.PlayQueued("ui-gameResult-record-pop",QueueMode.PlayNow);
	}

	/// <summary>
	/// ランクヘルプボタン
	/// </summary>
	public void button_rewardHelp()
	{
		UIMenuControl.appendMenu(DCObjectType.rewardHelp,null);
	}

	/// <summary>
	/// ネックストボタンを押したら
	/// </summary>
	public void buttonAct_next()
	{
		if(isNextButtonPress) return;
		isNextButtonPress = true;

		CheckPointData cp = GameControl.Instance.getCheckPointData();

		// The round advances even when the player was eliminated.
		cp.RoundsNum ++;

		// After five rounds (0..4) the season ends: the banked score is recorded, rounds reset and
		// the season is capped at 100.
		if(cp.RoundsNum > 4)
		{
			cp.Score = cp.RoundsScore;
			cp.RoundsNum = 0;
			cp.SeasonNum ++;

			if(cp.SeasonNum > 100)
				cp.SeasonNum = 100;
		}

		GameControl.Instance.saveUserData();

		if(gamePass)
		{
			// RoundsNum back at 0 means the season just ended, so the season result is shown
			// instead of round info.
			if(cp.RoundsNum == 0)
			{ // goto season result

				DCObject instObj = DCObjectProvider.Instance.getObject(DCObjectType.loading);
				instObj.OnActionImpact += nextSeasonResult;
				DCObjectProvider.Instance.startupObject(DCObjectType.loading);
			}
			else
			{ // goto next round info
				DCObject instObj = DCObjectProvider.Instance.getObject(DCObjectType.loading);
				instObj.OnActionImpact += nextRoundInfo;
				DCObjectProvider.Instance.startupObject(DCObjectType.loading);
			}
		}
		else
		{ // goto title
			DCObject instObj = DCObjectProvider.Instance.getObject(DCObjectType.loading);
			instObj.OnActionImpact += nextExit;
			DCObjectProvider.Instance.startupObject(DCObjectType.loading);
		}
	}

	/// <summary>
	/// ランキング表示設定をクリックしたら
	/// </summary>
	public void buttonAct_gpgRank()
	{
		PlayGameServices.showLeaderboards();
	}
	
	/// <summary>
	/// いっタイトルに戻ると
	/// </summary>
	public void buttonAct_exit()
	{
		Dictionary<string,string> table = new Dictionary<string,string>();
		table.Add("id","exit");
		table.Add("message",Localization.Get("switchMsg5"));
		
		DCObjectProvider.Instance.startupObjectToChild(DCObjectType.switchDlg,table,this);
	}
	
	/// <summary>
	/// Nexts the start.
	/// </summary>
	public void nextRoundInfo()
	{
		DCObject instObj = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		instObj.OnActionImpact -= nextRoundInfo;
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);

		GameControl.Instance.nextStep(DCGameStep.roundInfo);
		quit();
	}

	/// <summary>
	/// Switchs the control.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="msg">Message.</param>
	public void switchControl(string id, string msg)
	{
		if(id == "exit" && msg == "yes")
		{
			DCObject instObj = DCObjectProvider.Instance.getObject(DCObjectType.loading);
			instObj.OnActionImpact += nextExit;
			DCObjectProvider.Instance.startupObject(DCObjectType.loading);
		}
	}

	/// <summary>
	/// Message the specified msg and arg.
	/// </summary>
	/// <param name="msg">Message.</param>
	/// <param name="arg">Argument.</param>
	public override void message (DCMsgType msg, object arg)
	{
		switch(msg)
		{
		case DCMsgType.switchMessage:
			Dictionary<string,string> table = arg as Dictionary<string,string>;
			switchControl(table["id"],table["msg"]);
			break;
		}
	}
	
	/// <summary>
	/// Nexts the exit.
	/// </summary>
	public void nextExit()
	{
		DCObject instObj = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		instObj.OnActionImpact -= nextExit;
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);

		// Unlike the other transitions, this does not quit the screen itself.
		GameControl.Instance.nextStep(DCGameStep.titleIntro);
	}
	
	/// <summary>
	/// Nexts the start.
	/// </summary>
	public void nextSeasonResult()
	{
		DCObject instObj = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		instObj.OnActionImpact -= nextSeasonResult;
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);

		GameControl.Instance.nextStep(DCGameStep.seasonResult);
		quit();
	}
}
