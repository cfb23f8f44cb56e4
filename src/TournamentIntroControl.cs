/*
 * Tournament intro screen that shows the current tournament's name, sprite and season number and
 * plays a background camera animation chosen by tournament type. After a 0.1 second wait, the next
 * button moves to tournament info behind the loading object and resets the camera.
 */
using UnityEngine;

public class TournamentIntroControl : DCAnimSimpleObject {
	
	/* 情報表示オブジェクト */
	public string[] tournamentSpriteName;
	public UISprite tournamentSprite;
	public UILabel tournamentNameLabel;
	
	public UILabel seasonNumLabel;
	public GameObject seasonData;
	
	private bool waitFlag;

	public override void startup(){
		DCObject aimSys=DCObjectProvider.Instance.getObject(DCObjectType.aimSystem);
		TournamentData tData=GameControl.Instance.getTournamentData();
		tournamentNameLabel.text=Localization.Get(tData.name);
		seasonNumLabel.text=GameControl.Instance.userData.getCheckpointData(GameControl.Instance.tournamentType).SeasonNum.ToString();

		// tournamentType indexes tournamentSpriteName directly, so the array needs an entry for
		// every type in use.
		this.tournamentSprite.spriteName=this.tournamentSpriteName[GameControl.Instance.tournamentType];
		this.tournamentSprite.MakePixelPerfect();
		
		// Types 0 to 3 show the season panel, each with its own camera pop animation, while type 4
		// hides the panel. Any other type changes neither.
		switch(GameControl.Instance.tournamentType){
		case 0:
			seasonData.SetActive(true);
			aimSys.animation.Play("bg-cam-factory1-pop");
			break;
		case 1:
			seasonData.SetActive(true);
			aimSys.animation.Play("bg-cam-gunRoom-pop");
			break;
		case 2:
			seasonData.SetActive(true);
			aimSys.animation.Play("bg-cam-factory2-pop");
			break;
		case 3:
			seasonData.SetActive(true);
			aimSys.animation.Play("bg-cam-factory3-pop");
			break;
		case 4:
			seasonData.SetActive(false);
			aimSys.animation.Play("bg-cam-field4-pop");
			break;
		}
		
		this.waitFlag=false;
		// Existing animations on this object are cleared before the wait is added. When the wait
		// ends, waitOver sets waitFlag.
		DCAnimation.removeAnimation(this.gameObject.gameObject);
		DCAnimation.addWaitAnim(this.gameObject,0.1f,waitOver);
		
		base.startup();
    }
	
	public void waitOver(){
		this.waitFlag=true;
	}
	
	/// <summary>
	/// Presses that come before the wait ends are ignored.
	/// </summary>
	public void buttonAct_next(){
		if(!this.waitFlag){
			return;
		}
		
		DCObject loading=DCObjectProvider.Instance.getObject(DCObjectType.loading);
		loading.OnActionImpact+=nextStep;
		DCObjectProvider.Instance.startupObject(DCObjectType.loading);
    }
	
	/* プロセスを次に移す(SE用) */
	public void nextStep(){
		//背景をフィックスに戻す
		DCObject aimSys=DCObjectProvider.Instance.getObject(DCObjectType.aimSystem);
		// Returns the background camera to its fixed animation before the intro is left.
		aimSys.animation.Play("bg-cam-fix");

		DCObject loading=DCObjectProvider.Instance.getObject(DCObjectType.loading);
		loading.OnActionImpact-=nextStep;
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);
		GameControl.Instance.nextStep(DCGameStep.tournamentInfo);
		this.quit();
    }
}
