/*
 * Base play controller that runs each frame while playing, ends the round as a loss when life
 * reaches 0, and counts down frame-based reservations that call hook methods.
 */
using UnityEngine;

public class PlayModel : DCAnimSimpleObject {

	public enum PlayState {
		wait = 0,
		play = 1,
		stop = 2
	}
	public int ballCountCheckReservation;
	public int oldRemainBirdCount;
	public int massiveDownCheckReservation;

	protected GameData gd;
	protected GameControl gc;
	protected UserData ud;
	public PlayState playState;

	public virtual void OnGameStart() {}
	public virtual void OnGameWin() {}
	public virtual void OnGameLose() {}

	public virtual void updatePlay() {
		if(playState != PlayState.play) {
			return;
		}
		
		if (gd.IsPause == 0) {
			gd.Life -= Time.smoothDeltaTime * 0;
		}
		
		if(gd.Life <= 0) {
			gd.Life = 0;
			OnGameLose();
			// Leaving the play state stops updatePlay, so OnGameLose runs once.
			playState = PlayState.wait;
			return;
		}
	}
	
	public virtual void ballCountToLose() {}

	public void checkMassiveDown() {
	}

	void Update() {
		updatePlay();

		//ボールが引っかかって失敗することを防ぐ
		if (ballCountCheckReservation > 0) {
			// Counts frames: a reservation of 3 calls ballCountToLose on the third Update.
			ballCountCheckReservation--;

			if (ballCountCheckReservation <= 0) {
				ballCountToLose();
			}
		}
		if (massiveDownCheckReservation > 0) {
			massiveDownCheckReservation--;
			
			if (massiveDownCheckReservation <= 0) {
				checkMassiveDown();
			}
		}
	}
	
	public override void startup() {
		oldRemainBirdCount = 0;
		gc = GameControl.Instance;
		// gd must be set before gd.Life = 1, which also raises onLifeChange.
		gd = gc.gameData;
		ud = gc.userData;
		ballCountCheckReservation = 0;
		gd.Life = 1;
		playState = PlayState.play;
		OnGameStart();

		base.startup();
	}
}
