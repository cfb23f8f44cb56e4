/*
 * Drives the in-game HUD. startup resets the timer to 45 seconds and subscribes the score and
 * combo labels to their change events. Update counts the timer down and draws the gauge and
 * seconds label. When the timer reaches zero, Update waits gameOverWait seconds and then advances
 * to stageResult.
 */
using UnityEngine;

public class TopUIControl : DCAnimSimpleObject
{
	public Transform timeGaugeObject;
	public UILabel timeLabel;
	public UILabel scoreLabel;
	public UILabel bulletNumLabel;
	public UILabel bullsEyeComboLabel;
	public float gameOverWait = 1f;

	private GameData gd;
	private float gameOverTimer;

	public UITweener bullsEyeComboTween;

	public void updateScore()
	{
		scoreLabel.text = GameControl.Instance.userData.LastScore.ToString();
	}

	public void updateBullsEyeCombo()
	{
		// A zero combo hides the label; any other value shows it and restarts the tween, so each
		// change replays the animation.
		if (GameControl.Instance.gameData.BullsEyeComobo == 0)
		{
			bullsEyeComboLabel.gameObject.SetActive(false);
		}
		else
		{
			bullsEyeComboLabel.gameObject.SetActive(true);
			bullsEyeComboTween.ResetToBeginning();
			bullsEyeComboTween.PlayForward();
			bullsEyeComboLabel.text = string.Format("{0} combo", GameControl.Instance.gameData.BullsEyeComobo.ToString());
		}		
	}

	public override void startup ()
	{
		// A negative value means the countdown is running; zero or more means time is up and the
		// result wait is counting.
		gameOverTimer = -1f;
		base.startup ();
		gd = GameControl.Instance.gameData;
		gd.Timer = 45f;
		GameControl.Instance.userData.OnLastScoreChange += updateScore;
		GameControl.Instance.gameData.OnBullsComboChange += updateBullsEyeCombo;
		updateBullsEyeCombo();
		updateScore();
	}

	void Update ()
	{
		if (!isStarted) return;
		
		if (gameOverTimer >= 0)	// TimeOver이후 결과까지 대기
		{
			gameOverTimer += Time.deltaTime;
			if (gameOverTimer > gameOverWait)
			{
				// Moves the game to the result step once the wait has passed.
				GameControl.Instance.nextStep(DCGameStep.stageResult);
			}
			return;
		}
		
		gd.Timer -= Time.smoothDeltaTime;
		
		// 시간표시
		if (gd.Timer < 0) gd.Timer = 0;
		// The gauge width is the remaining share of 45 seconds: a timer of 22.5 gives a half-width
		// bar.
		timeGaugeObject.localScale = new Vector3(gd.Timer / 45f, 1, 1);
		timeLabel.text = string.Format("{0}sec", gd.Timer.ToString("0"));

		// The clamp above turns any overshoot into exactly 0, which is what lets this equality
		// start the result wait.
		if (gd.Timer == 0)
		{
			gameOverTimer = 0;
		}
	}
}
