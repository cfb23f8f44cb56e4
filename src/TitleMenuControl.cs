/*
 * Runs the title screen. On startup it places the credit menu at creditPos, builds the equipped
 * gun model under gunAnchor and requests leaderboard scores to fill the rank label. Buttons open
 * Play Games leaderboards and achievements, the shop, options or the stats screen. Start launches
 * the loading object with nextStep hooked to its OnActionImpact. nextStep unhooks itself, closes
 * loading, advances to selectTournament and quits this menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DCUI;

public class TitleMenuControl : DCAnimSimpleObject
{
	public UILabel rankLabel;
	public GameObject gunAnchor;
	public UILabel gunNameLabel;
	public GameObject creditPos;
	
	public override void startup ()
	{
		base.startup ();
		
		Hashtable initArgs = new Hashtable();
		initArgs.Add("pos", creditPos.transform.position);
		UIMenuControl.appendMenu(DCObjectType.credit, initArgs);

		gunUpdate();

		// The rank label is filled when the rookie board's scores arrive.
		GPGManager.loadScoresSucceededEvent -= loadScoresSucceededEvent;
		// Removing the handler before adding it keeps a single subscription even when startup runs
		// more than once.
		GPGManager.loadScoresSucceededEvent += loadScoresSucceededEvent;
		// Requests all-time scores for the first board in leaderboardID; the result arrives later
		// through loadScoresSucceededEvent.
		PlayGameServices.loadScoresForLeaderboard(DCConst.leaderboardID[0], GPGLeaderboardTimeScope.AllTime, false, false);
	}
	
	public override void quit ()
	{
		base.quit ();
	}
	
	/// <summary>
	/// Public so the shown gun can be rebuilt after the equipped "GN" item changes; old children
	/// are cleared first, so only one model stays under the anchor.
	/// </summary>
	public void gunUpdate()
	{
		// 내장비 업데이트
		string currentEquipedItemID = GameControl.Instance.userData.getGroupedEquipedItem("GN");
		ItemData gunItem = GameControl.Instance.getItemData(currentEquipedItemID);

		// 총 삭제
		foreach(Transform child in gunAnchor.transform)
		{
			// Unity defers Destroy until the end of the frame, so removing children while
			// iterating the anchor does not disturb the loop.
			Destroy(child.gameObject);
		}
		
		// 총 Refresh
		GameObject gunObject = DCResourceManager.getObject(gunItem.referencePath);
		GameObject gunModel = Instantiate(gunObject) as GameObject;
		// Resetting the local transform after parenting puts the model exactly on the anchor,
		// whatever transform the prefab was saved with.
		gunModel.transform.parent = gunAnchor.transform;
		gunModel.transform.localScale = Vector3.one;
		gunModel.transform.localPosition = Vector3.zero;
		gunModel.transform.localRotation = Quaternion.identity;
		gunNameLabel.text = Localization.Get(gunItem.itemName);
	}

	void loadScoresSucceededEvent(List<GPGScore> scores)
	{
		Debug.Log("loadScoresSucceededEvent");
		// Find returns null when the player is not in the loaded list; the label then shows "-"
		// instead of a rank.
		var myScore = scores.Find(score => score.playerId == GameControl.Instance.userID);
		if(myScore == null) rankLabel.text = string.Format("Rookie tournament : [ffdd55]#{0}[-]", "-");
		else rankLabel.text = string.Format("Rookie tournament : [ffdd55]#{0}[-]", myScore.rank);
	}
	
	public void nextStep()
	{
		DCObject loadingObject = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		// Unhooking before closing stops a later use of the shared loading object from calling
		// nextStep again.
		loadingObject.OnActionImpact -= nextStep;
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);
		
		GameControl.Instance.nextStep(DCGameStep.selectTournament);
		quit ();
	}

	public void buttonAct_GlobalRank ()
	{
		PlayGameServices.showLeaderboards();
	}
	public void buttonAct_achievement ()
	{
		PlayGameServices.showAchievements();
	}
	public void buttonAct_Start ()
	{
		DCObject loadingObject = DCObjectProvider.Instance.getObject(DCObjectType.loading);
		// This subscription is removed again inside nextStep.
		loadingObject.OnActionImpact += nextStep;
		DCObjectProvider.Instance.startupObject(DCObjectType.loading);
	}

	public void buttonAct_Shop ()
	{
		UIMenuControl.popMenu(DCObjectType.shop, null);
	}
	
	public void buttonAct_option ()
	{
		UIMenuControl.popMenu(DCObjectType.optionMenu, null);
	}
	
	public void buttonAct_replaceGun ()
	{
		ShopControl sc = DCObjectProvider.Instance.getObject(DCObjectType.shop) as ShopControl;
		// Pre-selects the currently equipped gun so the shop opens on it within the gun category.
		sc.selectGunItem(GameControl.Instance.userData.getGroupedEquipedItem("GN"));
		UIMenuControl.popMenu(DCObjectType.shop, ShopControl.ItemCategory.gun);
	}

	public void buttonAct_gameStat ()
	{
		DCObjectProvider.Instance.startupObject(DCObjectType.background, true);
		DCObjectProvider.Instance.startupObject(DCObjectType.gameStat);
		DCObjectProvider.Instance.quitObject(DCObjectType.credit);
		quit();
	}
}
