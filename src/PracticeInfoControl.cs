/*
 * Practice info screen that, on startup, takes the extra speedloader count from the equipped gun
 * and sets the practice count to 3. Next or previous starts the shared loading object, and when
 * its OnActionImpact fires the handler moves the game to the stage start message or back to
 * tournament selection.
 */
using UnityEngine;

public class PracticeInfoControl : DCAnimSimpleObject {
	public override void startup(){
		base.startup();
		// The item equipped in group "GN" selects the gun property.
		GunProperty gProperty=GameControl.Instance.getGunProperty(GameControl.Instance.userData.getGroupedEquipedItem("GN"));
		GameControl.Instance.gameData.AdditionalSpeedloadNum=gProperty.additionalSpeedloader;
		GameControl.Instance.gameData.PracticeSPLoaderNum=3;
	}
	public void buttonAct_next(){
		DCObject loading=DCObjectProvider.Instance.getObject(DCObjectType.loading);
		loading.OnActionImpact+=nextStep;
		DCObjectProvider.Instance.startupObject(DCObjectType.loading);
	}
	public void nextStep(){

		DCObject loading=DCObjectProvider.Instance.getObject(DCObjectType.loading);
		// Unsubscribing stops this handler from firing again the next time the loading object is
		// started from elsewhere.
		loading.OnActionImpact-=nextStep;
		DCObjectProvider.Instance.quitObject(DCObjectType.loading);
		GameControl.Instance.nextStep(DCGameStep.stageStartMsg);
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
		this.quit();
	}
}
