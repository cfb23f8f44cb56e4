using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DCUI;

/// <summary>
/// 敗北画面制御
/// </summary>
public class EliminatedControl : DCAnimSimpleObject
{
	/// <summary>
	/// The rounds rank label.
	/// </summary>
	public UILabel roundsRankLabel;

	/// <summary>
	/// The name of the gun.
	/// </summary>
	public UILabel gunNameLabel;

	/// <summary>
	/// The cost label.
	/// </summary>
	public UILabel costLabel;

	/// <summary>
	/// The round number label.
	/// </summary>
	public UILabel roundNumLabel;

	/// <summary>
	/// The round number only label.
	/// </summary>
	public UILabel roundNumOnlyLabel;

	/// <summary>
	/// The gun anchor.
	/// </summary>
	public GameObject gunAnchor;

	/// <summary>
	/// The credit anchor.
	/// </summary>
	public GameObject creditAnchor;

	/// <summary>
	/// The rank.
	/// </summary>
	private int rank;

	/// <summary>
	/// The round number.
	/// </summary>
	private int roundNum;

	/// <summary>
	/// The is next button press.
	/// </summary>
	private bool isNextButtonPress = false;

	/// <summary>
	/// Startup this instance.
	/// </summary>
	public override void startup ()
	{
		isNextButtonPress = false;
		display();
		updateGunObject();
		base.startup ();
		// The credit overlay is appended after base startup, placed at creditAnchor and with bucks
		// hidden.
		updateCredit();
	}

	/// <summary>
	/// Quit this instance.
	/// </summary>
	public override void quit ()
	{
		base.quit ();
	}

	/// <summary>
	/// Display this instance.
	/// </summary>
	private void display()
	{
		UserData ud = GameControl.Instance.userData;
		GameData gd = GameControl.Instance.gameData;
		CheckPointData cp = GameControl.Instance.getCheckPointData();

		roundNum = ud.getCheckpointData(GameControl.Instance.tournamentType).RoundsNum;
		// The rank comes from this game's score alone, before the player is added to the opponent
		// list.
		rank = gd.getRank(ud.LastScore);

		OppData od = new OppData();
		od.name = "Player";
		od.score = ud.LastScore;
		
		GameControl.Instance.oppDataOrder(od,false);
		
		// The current round number indexes the retry cost table, so it needs an entry for every
		// round.
		DCCost dcc = GameControl.Instance.retryRoundCost[roundNum];
		
		
		// Rounds are stored from 0 and shown from 1.
		roundNumLabel.text = string.Format("ROUND {0}",roundNum + 1);
		roundNumOnlyLabel.text = (roundNum + 1).ToString();
		roundsRankLabel.text = string.Format("Score : [ffdd55]{0}[-] / Rank : [ffdd55]{1}[-]",ud.LastScore,rank);
		costLabel.text = dcc.getCostString();
		gunNameLabel.text = Localization.Get(GameControl.Instance.getItemData(GameControl.Instance.userData.getGroupedEquipedItem("GN")).itemName);

		if(GameControl.Instance.tournamentType >= 0 && GameControl.Instance.tournamentType <= 3)
		{
			// Scores at or above the limit are not submitted, e.g. type 2 gives 20000000 + 2 *
			// 10000000 = 40000000.
			int rankLimit = 20000000 + GameControl.Instance.tournamentType * 10000000;
			// The submitted total is the banked rounds score plus the score of the round just
			// lost.
			int curScore = cp.RoundsScore + ud.LastScore;
			if(curScore < rankLimit)
			{
				PlayGameServices.submitScore(DCConst.leaderboardID[GameControl.Instance.tournamentType],curScore);
			}
		}
	}

	/// <summary>
	/// Updates the gun object.
	/// </summary>
	public void updateGunObject()
	{
		foreach(Transform trans in gunAnchor.transform)
		{
			Destroy(trans.gameObject);
		}
		
		ItemData id = GameControl.Instance.getItemData(GameControl.Instance.userData.getGroupedEquipedItem("GN"));
		
		GameObject resource = DCResourceManager.getObject(id.referencePath);
		
		GameObject ins = Instantiate(resource) as GameObject;
		ins.transform.parent = gunAnchor.transform;
		ins.transform.localScale = Vector3.one;
		ins.transform.localRotation = Quaternion.identity;
		ins.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Updates the credit.
	/// </summary>
	public void updateCredit()
	{
		System.Collections.Hashtable table = new System.Collections.Hashtable();
		table.Add("pos",creditAnchor.transform.position);
		table.Add("bucks","no");
		UIMenuControl.appendMenu(DCObjectType.credit,table);
	}

	/// <summary>
	/// リトイボタンを押したら
	/// </summary>
	public void buttonAct_retry()
	{
		// Guards against a double tap, which would charge twice; it is reset in startup and when the
		// credit falls short.
		if(isNextButtonPress) return; else isNextButtonPress = true;

		DCCost dcc = GameControl.Instance.retryRoundCost[roundNum];
		
		// Credit is consumed before loading starts; when there is not enough, a switch menu with
		// id "eli" offers the coin shop.
		if(GameControl.Instance.userData.isExistCredit(dcc))
		{
			GameControl.Instance.userData.consumeCredit(dcc);

			DCObject instObj = DCObjectProvider.Instance.getObject(DCObjectType.loading);
			instObj.OnActionImpact += nextStep;
			DCObjectProvider.Instance.startupObject(DCObjectType.loading);
		}
		else
		{
			isNextButtonPress = false;
			Dictionary<string,string> table = new Dictionary<string,string>();
			table.Add("id","eli");
			table.Add("message",Localization.Get("switchMsg3"));

			DCObjectProvider.Instance.startupObjectToChild(DCObjectType.switchDlg,table,this);
		}
	}

	/// <summary>
	/// Nexts the step.
	/// </summary>
	public void nextStep()
	{
		DCObject instObj = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		// The handler is detached before loading quits so it fires only once.
		instObj.OnActionImpact -= nextStep;
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);

		GameControl.Instance.nextStep(DCGameStep.roundInfo);
		quit();
	}

	/// <summary>
	/// スイッチコントロールからのメッセージ受取コンテンツUI
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="msg">Message.</param>
	public void switchControl(string id, string msg)
	{
		// Only replies that carry this screen's "eli" id are handled.
		if(id != "eli") return;

		if(msg == "yes")
		{ // coin shop
			UIMenuControl.popMenu(DCObjectType.shop,ShopControl.ItemCategory.coin);
		}
	}

	/// 어떤 메시지를 누를 때 기능
	/// <summary>
	/// シグナルアクションhandler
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
	/// タイトルボタン
	/// </summary>
	public void buttonAct_title()
	{
		DCObject instObj = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		instObj.OnActionImpact += nextExit;
		DCObjectProvider.Instance.startupObject(DCObjectType.loading);
	}

	/// <summary>
	/// いっタイトルに戻ろう
	/// </summary>
	public void nextExit()
	{
		DCObject instObj = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		instObj.OnActionImpact -= nextExit;
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);

		GameControl.Instance.nextStep(DCGameStep.titleIntro);
		quit();
	}

	/// <summary>
	/// 銃入替ボタン
	/// </summary>
	public void buttonAct_gunReplace()
	{
		UIMenuControl.popMenu(DCObjectType.shop,ShopControl.ItemCategory.gun);
	}
}
