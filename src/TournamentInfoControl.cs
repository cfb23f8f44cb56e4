/*
 * Tournament info screen. On startup it fills the reward and season labels from the current
 * tournament and checkpoint data, places the season panel, and shows or hides the season retry
 * button together with a credit popup. With enough credit, the retry button opens the confirmation
 * dialog; otherwise it opens a switch dialog that offers the shop. That dialog's answer comes back
 * through message and switchControl, which opens the bucks or coin shop category. Next moves to
 * round info, and previous returns to tournament selection behind the loading object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TournamentInfoControl : DCAnimSimpleObject {
	
	public GameObject retryButtonObj;
		
	/* シーンオブジェクト関連 */
	public GameObject seasonInfoObj;
	public GameObject pointSeasonPoint1;
	public GameObject pointSeasonPoint2;
	
	/* 報酬関連 */
	public UILabel roundBonusLabel;
	public UILabel[] tournamentWinLabel;
	
	/* シーズン情報 */
	public UILabel seasonNumLabel;
	public UILabel seasonScoreLabel;
	
	/* シーズン初期化条件 */
	public UILabel retrySeasonLabel;
	public UILabel retrySeasonCostLabel;
	
	/* ポインタ関連 */
	public UILabel seasonStartLabel;
	
	public GameObject pointBuckCredit;
	public GameObject pointCoinCredit;
	
	/// <summary>
	/// Set once nextStep has run, so that a repeated call is ignored. It is reset on each startup.
	/// </summary>
	private bool isNextButtonPress;
	
    public override void startup(){
		
		this.isNextButtonPress=false;
		
		this.display();
		base.startup();
		
		this.updateRetrySeasonbutton();

		DCUtility.soundPop(this.gameObject,"steelChain");
    }
	
	/// <summary>
	/// Moves straight to round info without showing the loading object or quitting this screen.
	/// </summary>
	public void buttonAct_next(){
		GameControl.Instance.nextStep(DCGameStep.roundInfo);
    }
	
	/* プロセスを次に移す(SE用) */
	public void nextStep(){
		//2重防止
		if(this.isNextButtonPress){
			return;	
		}
		this.isNextButtonPress=true;
		
		DCObject loading=DCObjectProvider.Instance.getObject(DCObjectType.loading);
		// Removing a delegate that was never added does nothing in C#, so this line is harmless
		// either way.
		loading.OnActionImpact-=nextStep;
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);
		GameControl.Instance.nextStep(DCGameStep.roundInfo);
		this.quit();
    }

	public void buttonAct_prev(){
		DCObject loading=DCObjectProvider.Instance.getObject(DCObjectType.loading);
		loading.OnActionImpact+=nextPrev;
		DCObjectProvider.Instance.startupObject(DCObjectType.loading);
    }
	public void nextPrev(){
		
		DCObject loading=DCObjectProvider.Instance.getObject(DCObjectType.loading);
		loading.OnActionImpact-=nextPrev;
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);
		GameControl.Instance.nextStep(DCGameStep.selectTournament);
		this.quitForced();
    }
	
	/* 情報表示初期化 */
	private void display(){
		TournamentData tData=GameControl.Instance.getTournamentData();
		CheckPointData cPointData=GameControl.Instance.getCheckPointData();
		
		roundBonusLabel.text="(c)"+tData.bonusCoin;
		
		// Three prize tiers are shown. A tier with a bucks prize shows bucks and coins on two
		// lines; otherwise it shows coins only. The [rrggbb]...[-] pairs are NGUI colour tags.
		for(int n=0; n<3; n++){
			if(tData.bucksPrize[n]>0){
				tournamentWinLabel[n].text="+(b)[ffee55]"+tData.bucksPrize[n]
											+"[-]\n[ffdd55](c)"+tData.coinPrize[n]+"[-]";
			}else{
				tournamentWinLabel[n].text="+[ffdd55](c)"+tData.coinPrize[n]+"[-]";
			}
		}
		
		// Season 1 uses the first anchor position and any other season uses the second.
		if(cPointData.SeasonNum==1){
			seasonInfoObj.transform.localPosition=pointSeasonPoint1.transform.localPosition;
		}else{
			seasonInfoObj.transform.localPosition=pointSeasonPoint2.transform.localPosition;
		}
		
		this.seasonNumLabel.text=cPointData.SeasonNum+"";
		this.seasonStartLabel.text=cPointData.SeasonNum+" "+Localization.Get("startSeason");
		this.seasonScoreLabel.text=cPointData.Score+"";
	}
	
	public void updateRetrySeasonbutton(){
		CheckPointData cPointData=GameControl.Instance.getCheckPointData();
		// A retry needs an earlier season, so at season 1 or below the button is hidden and any
		// credit popup is quit. For example, SeasonNum 4 shows "3/" followed by the localized
		// "pass" text.
		if(cPointData.SeasonNum<=1){
			this.retryButtonObj.SetActive(false);
			DCObjectProvider.Instance.quitObject(DCObjectType.credit);
			return;
		}else{
			this.retryButtonObj.SetActive(true);
		}
		this.retrySeasonLabel.text=(cPointData.SeasonNum-1)+"/"+Localization.Get("pass");
		this.retrySeasonCostLabel.text=GameControl.Instance.getSeasonRetryCost(GameControl.Instance.tournamentType).getCostString();
		
		//WIG補充ポップアップ
		if(GameControl.Instance.getSeasonRetryCost(GameControl.Instance.tournamentType).costType==DCCostType.bucks){
			UIMenuControl.appendMenu(DCObjectType.credit,new System.Collections.Hashtable(){{"pos",this.pointBuckCredit.transform.position},{"coin","no"}});
			
		}else{
			UIMenuControl.appendMenu(DCObjectType.credit,new System.Collections.Hashtable(){{"pos",this.pointCoinCredit.transform.position},{"bucks","no"}});
		}
	}
	
	/// <summary>
	/// Only the switch dialog ids "bs" and "cs" are handled. On "yes" the id picks the bucks or
	/// coin shop category; any other answer does nothing.
	/// </summary>
	public void switchControl(string id,string msg){
		if(id!="bs" && id!="cs"){
		    return;
		}

		if(msg=="yes"){
			if(id=="bs"){
				UIMenuControl.popMenu(DCObjectType.shop,ShopControl.ItemCategory.bucks);
			}else{
				UIMenuControl.popMenu(DCObjectType.shop,ShopControl.ItemCategory.coin);
			}
		}
	}
	
	public override void message(DCMsgType msg,object arg){
		switch(msg){
		case DCMsgType.switchMessage:
			// The argument must be a Dictionary<string, string> with "id" and "msg" keys.
			// Otherwise the as-cast yields null and the indexer throws, or a missing key throws.
			Dictionary<string, string> argDict=arg as Dictionary<string, string>;
			this.switchControl(argDict["id"],argDict["msg"]);
		    break;
			
		}
	}
	
	public void buttonAct_retrySeason(){
		CheckPointData t=GameControl.Instance.getCheckPointData();

		// When credit is short, the switch dialog is opened as a child of this screen. Its id
		// matches the cost type, so the answer routed back through message opens the matching
		// shop.
		if(GameControl.Instance.userData.isExistCredit(GameControl.Instance.getSeasonRetryCost(GameControl.Instance.tournamentType))){
			DCObjectProvider.Instance.startupObject(DCObjectType.seasonRetryDlg);
		}else{
			if(GameControl.Instance.getSeasonRetryCost(GameControl.Instance.tournamentType).costType==DCCostType.bucks){
				DCObjectProvider.Instance.startupObjectToChild(DCObjectType.switchDlg
					,new System.Collections.Generic.Dictionary<string, string>(){{"id","bs"},{"message",Localization.Get("switchMsg2")}}
					,this);
			}else{
				DCObjectProvider.Instance.startupObjectToChild(DCObjectType.switchDlg
					,new System.Collections.Generic.Dictionary<string, string>(){{"id","cs"},{"message",Localization.Get("switchMsg3")}}
					,this);
			}
		}
	}
}
