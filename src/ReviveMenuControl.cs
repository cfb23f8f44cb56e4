/*
 * Offers restarting a tournament's season at one of four cost tiers from
 * GameControl.seasonRestartCost, each keeping a percentage of the checkpoint score. startup takes
 * the tournament id as its argument, fills the cost and message labels, and opens the credit
 * display at pointCredit. A tier button asks for confirmation, or offers the shop when the player
 * lacks the credit. Every answer returns through message to switchControl; a confirmed restart
 * spends the credit, resets the season and saves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReviveMenuControl : DCAnimSimpleObject {

	private int tournamentID;

	public UILabel[] messageLabel;

	public UILabel[] costLabel;

	public GameObject pointCredit;

	public override void startup (object arg)
	{
		// The argument must be a boxed int; any other type makes the cast throw
		// InvalidCastException.
		this.tournamentID = (int)arg;
		this.updateData();

		Hashtable param = new Hashtable();
		param.Add("pos", this.pointCredit.transform.position);
		UIMenuControl.appendMenu(DCObjectType.credit, param);

		base.startup (arg);
	}
	
	public void updateData()
	{
		// Assumes seasonRestartCost has at least as many entries as each label array.
		for(int i = 0; i < costLabel.Length; i++)
		{
			costLabel[i].text = GameControl.Instance.seasonRestartCost[i].getCostString();
		}
		
		int score = GameControl.Instance.userData.getCheckpointData(tournamentID).Score;
		for(int i = 0; i < messageLabel.Length; i++)
		{
			// Magnitude is the percentage of score kept, e.g. score 2350 with magnitude 40 shows
			// floor(2350 * 40 / 100) = 940.
			float per = GameControl.Instance.seasonRestartCost[i].magnitude;
			messageLabel[i].text = string.Format(Localization.Get("keepScore"),
			                                     per, 
			                                     Mathf.FloorToInt(score * per / 100));
		}
	}

	public void buttonAct_quit()
	{
		UIMenuControl.outMenu();
	}

	/// <summary>
	/// Buttons r1 to r4 map to tier indexes 0 to 3.
	/// </summary>
	public void buttonAct_r1()
	{
		this.activeRestart(0);
	}
	
	public void buttonAct_r2()
	{
		this.activeRestart(1);
	}
	
	public void buttonAct_r3()
	{
		this.activeRestart(2);
	}
	
	public void buttonAct_r4()
	{
		this.activeRestart(3);
	}
	
	public void activeRestart(int n)
	{
		UpgradeCost restartCost = GameControl.Instance.seasonRestartCost[n];

		int score = GameControl.Instance.userData.getCheckpointData(tournamentID).Score;

		// Dialog ids encode the follow-up: rs plus the tier index for a restart, bs for the bucks
		// shop, cn for the coin shop.
		if(GameControl.Instance.userData.isExistCredit(restartCost))
		{
			DCObjectProvider.Instance.startupObjectToChild(DCObjectType.switchDlg, 
			                                               new Dictionary<string, string>{
				{"id"	  , "rs"+n},
				{"message", string.Format(Localization.Get("restartSeasonMsg"), restartCost.magnitude, Mathf.FloorToInt(score * restartCost.magnitude / 100))},
			}, 
			                                               this);
		}else{
			// Any cost type other than bucks is sent to the coin shop.
			if(restartCost.costType == DCCostType.bucks)
			{
				DCObjectProvider.Instance.startupObjectToChild(DCObjectType.switchDlg, 
				                                               new Dictionary<string, string>{
					{"id"	  , "bs"},
					{"message", Localization.Get("switchMsg2")},
				}, 
				                                               this);
			}else{
				DCObjectProvider.Instance.startupObjectToChild(DCObjectType.switchDlg, 
				                                               new Dictionary<string, string>{
					{"id"	  , "cn"},
					{"message", Localization.Get("switchMsg3")},
				}, 
				                                               this);
			}

		}
	}

	public void excuteRestart(int n)
	{
		UpgradeCost restartCost = GameControl.Instance.seasonRestartCost[n];

		int score = GameControl.Instance.userData.getCheckpointData(tournamentID).Score;
		// The kept score is taken before the checkpoint score is overwritten below.
		int keepScore = Mathf.FloorToInt(score * restartCost.magnitude / 100);

		// Credit is spent only after the confirmation dialog, and activeRestart checked it was
		// available before offering that dialog.
		GameControl.Instance.userData.consumeCredit(restartCost);

		// restart round
		CheckPointData checkPointData = GameControl.Instance.userData.getCheckpointData(tournamentID);
		// The checkpoint goes back to season 1 with only the kept part of the score.
		checkPointData.SeasonNum = 1;
		checkPointData.Score = keepScore;

		GameControl.Instance.saveUserData();
		UIMenuControl.outMenu();
	}

	public void switchControl(string id, string msg)
	{
		// Any answer other than yes, and any unknown id, does nothing.
		if(msg == "yes")
		{
			switch(id)
			{
			case "bs" :
				UIMenuControl.overPopMenu(DCObjectType.shop, ShopControl.ItemCategory.bucks);
				break;
			case "cn" :
				UIMenuControl.overPopMenu(DCObjectType.shop, ShopControl.ItemCategory.coin);
				break;
			case "rs0" :
				this.excuteRestart(0);
				break;
			case "rs1" :
				this.excuteRestart(1);
				break;
			case "rs2" :
				this.excuteRestart(2);
				break;
			case "rs3" :
				this.excuteRestart(3);
				break;
			}
		}
	}
	
	public override void message (DCMsgType msg, object arg)
	{	// call from DCObjectProvider
		switch(msg)
		{
		case DCMsgType.switchMessage :
			Dictionary<string, string> param = arg as Dictionary<string, string>;
			// Expects both id and msg keys; a missing key makes the indexer throw
			// KeyNotFoundException.
			this.switchControl(param["id"], param["msg"]);
			break;
		}
	}

}
