/*
 * Confirmation dialog for retrying a season. Startup caches the tournament type, its current
 * season number and the retry cost, and shows them. The retry button spends the cost and rolls the
 * checkpoint back by one season.
 */
using UnityEngine;

public class SeasonRetryConfirmControl : DCAnimSimpleObject {
	
	/* シーズン数*/
	public UILabel prevSeasonLabel;
	
	/* コスト表示　UILabel　*/
	public UILabel costLabel;
	
	private DCCost retryCost;
	private int tournamentType;
	private int seasonNum;
	
    public override void startup(){
		base.startup();
		tournamentType=GameControl.Instance.tournamentType;
		seasonNum=GameControl.Instance.userData.getCheckpointData(tournamentType).SeasonNum;
		retryCost=GameControl.Instance.getSeasonRetryCost(tournamentType);
		updateContents();
    }
	
	/* UI更新*/
	public void updateContents(){
		// Shows the season the retry returns to: for example, SeasonNum 3 displays 2.
		prevSeasonLabel.text=(seasonNum-1)+"";
		costLabel.text=retryCost.getCostString();
	}

	/* 閉じるボタン*/
	public void buttonAct_close(){
		this.quit();
    }

	/* 実行ボタン*/
	public void buttonAct_retry(){
		// Without enough credit nothing changes and the dialog stays open. On success the
		// tournament info screens are started so they show the lowered season, and then the dialog
		// closes.
		if(GameControl.Instance.userData.isExistCredit(retryCost)){
			GameControl.Instance.userData.consumeCredit(retryCost);
			GameControl.Instance.userData.getCheckpointData(tournamentType).SeasonNum--;
			GameControl.Instance.userData.getCheckpointData(tournamentType).RetrySeasonCount++;
			DCObjectProvider.Instance.startupObject(DCObjectType.tournamentInfo);
			DCObjectProvider.Instance.startupObject(DCObjectType.tournamentSimpleInfo);
		}else{
			return;
		}
		this.quit();
	}
}
