/*
 * Simulates a computer opponent's shooting each frame and accumulates its score. leveling sets its
 * hit, miss, multi-glass and interval parameters from season and round, with a stronger set when
 * isSpecialist is true, and init resets the per-round counters. fireSimulAndGetScore fires as many
 * shots as fit into the elapsed time, fireGlass scores each shot, and the last frame's bull's-eye
 * and reload states are published for display.
 */
using UnityEngine;

[System.Serializable]
public class OppData {

	public string name;
	public int score;
	[System.NonSerialized]
	private int bullsEyeCombo;
	[HideInInspector]
	public bool bullsState;
	[HideInInspector]
	public bool reloadState;

	public float bullsEyeChance;
	public float missChance;
	public float continuousBreakChance;
	public float fireInetval;
	public float fireInvervalVariant;
	public bool isSpecialist;

	[System.NonSerialized]
	private int bulletNum;

	[System.NonSerialized]
	private float lastFireTime;

	public void init() {
		// A magazine holds 6 shots; emptying it in fireSimulAndGetScore refills it and adds a
		// 3-second pause.
		score = 0; bullsEyeCombo = 0; lastFireTime = 0; bullsState = false; reloadState = false; bulletNum = 6;
	}

	public void leveling(int pSeasonNumber, int pRoundNumber) {
		if (isSpecialist) {
			hightLeveling(pSeasonNumber, pRoundNumber);
		} else {
			normalLeveling(pSeasonNumber, pRoundNumber);
		}
	}

	private void normalLeveling(int pSeasonNumber, int pRoundNumber) {
		// From season 4 on, outside tournament types 1 and 2, values follow GameControl's curves;
		// otherwise they interpolate with t = (season-1)/3, so season 2 gives bullsEyeChance ≈
		// 0.41 and interval ≈ 2.53 before the 0.07-per-type reduction.
		if (pSeasonNumber > 3 && GameControl.Instance.tournamentType != 1 && GameControl.Instance.tournamentType != 2) {
			bullsEyeChance = Mathf.Lerp(0.62f, 0.75f, GameControl.Instance.oppLevelRoundCurve.Evaluate(pRoundNumber));
			missChance = Mathf.Lerp(0.25f, 0.07f, GameControl.Instance.oppLevelingCurve.Evaluate(pSeasonNumber));
			continuousBreakChance = Mathf.Lerp(0.5f, 0.6f, GameControl.Instance.oppLevelRoundCurve.Evaluate(pRoundNumber));
			fireInetval = Mathf.Lerp(1.6f, 1.1f, GameControl.Instance.oppLevelingCurve.Evaluate(pSeasonNumber));
			fireInetval -= GameControl.Instance.tournamentType * 0.07f;
			fireInvervalVariant = Mathf.Lerp(0.2f, 0.4f, GameControl.Instance.oppLevelingCurve.Evaluate(pSeasonNumber));
		} else {
			bullsEyeChance = Mathf.Lerp(0.3f, 0.62f, (float)(pSeasonNumber-1)/3);
			missChance = Mathf.Lerp(0.3f, 0.25f, (float)(pSeasonNumber-1)/3);
			continuousBreakChance = Mathf.Lerp(0.1f, 0.5f, (float)(pSeasonNumber-1)/3);
			fireInetval = Mathf.Lerp(3f, 1.6f, (float)(pSeasonNumber-1)/3);
			fireInetval -= GameControl.Instance.tournamentType * 0.07f;
			fireInvervalVariant = Mathf.Lerp(0.2f, 0.2f, (float)(pSeasonNumber-1)/3);
		}
	}

	private void hightLeveling(int pSeasonNumber, int pRoundNumber) {
		// Same split as normalLeveling, with higher hit chances and shorter intervals.
		if (pSeasonNumber > 3 && GameControl.Instance.tournamentType != 1 && GameControl.Instance.tournamentType != 2) {
			bullsEyeChance = Mathf.Lerp(0.63f, 0.77f, GameControl.Instance.oppLevelRoundCurve.Evaluate(pRoundNumber));
			missChance = Mathf.Lerp(0.23f, 0.06f, GameControl.Instance.oppLevelingCurve.Evaluate(pSeasonNumber));
			continuousBreakChance = Mathf.Lerp(0.6f, 0.7f, GameControl.Instance.oppLevelRoundCurve.Evaluate(pRoundNumber));
			fireInetval = Mathf.Lerp(1.4f, 1.0f, GameControl.Instance.oppLevelingCurve.Evaluate(pSeasonNumber));
			fireInetval -= GameControl.Instance.tournamentType * 0.07f;
			fireInvervalVariant = Mathf.Lerp(0.2f, 0.5f, GameControl.Instance.oppLevelingCurve.Evaluate(pSeasonNumber));
		} else {
			bullsEyeChance = Mathf.Lerp(0.42f, 0.63f, (float)(pSeasonNumber-1)/3);
			missChance = Mathf.Lerp(0.3f, 0.23f, (float)(pSeasonNumber-1)/3);
			continuousBreakChance = Mathf.Lerp(0.2f, 0.6f, (float)(pSeasonNumber-1)/3);
			fireInetval = Mathf.Lerp(2f, 1.4f, (float)(pSeasonNumber-1)/3);
			fireInetval -= GameControl.Instance.tournamentType * 0.07f;
			fireInvervalVariant = Mathf.Lerp(0.2f, 0.2f, (float)(pSeasonNumber-1)/3);
		}
	}

	public int fireSimulAndGetScore(float deltaFireTime) {
		bool isReload = false;
		bool bullsReservation = false;
		// lastFireTime is the last shot's time measured from the start of this frame, zero or
		// negative between calls; a shot fires while lastFireTime + interval falls before
		// deltaFireTime.
		float remainTime = lastFireTime;

		while(true) {
			//連射間隔　=　連射間隔　/　連射速度 ±　連射ボラリアント
			float interval = fireInetval/GameControl.Instance.gameData.currentFireSpeed;
			interval -= Random.Range(0f, fireInvervalVariant);
			remainTime = lastFireTime;
			remainTime += interval;

			if( remainTime < deltaFireTime) {
				lastFireTime = remainTime;
				//弾数リロードの処理
				bulletNum --;

				//ミスの判定
				if(Random.Range(0f, 1f) < missChance) {
					bullsEyeCombo = 0;
					bullsReservation = false;
				} else {
					//連射の判定
					float distCont = Random.Range(0f, 1f);
					// With continuousBreakChance 0.6, a roll below 0.2 hits three glasses, below
					// 0.6 two, otherwise one.
					if(distCont < continuousBreakChance/3) {
						bullsReservation = fireGlass(3);
					} else if(distCont < continuousBreakChance)	{
						bullsReservation = fireGlass(2);
					} else {
						bullsReservation = fireGlass(1);
					}
				}

				if(bulletNum <= 0) {
					bulletNum = 6;
					lastFireTime += 3;
					isReload = true;
				} else {
					isReload = false;
				}

			} else {
				// Shifts the origin to the next frame: with a fixed 1.5 s interval and 0.5 s
				// frames from 0, lastFireTime goes -0.5, -1.0, -1.5, then the fourth frame fires
				// (-1.5 + 1.5 < 0.5) and ends at -0.5.
				lastFireTime = lastFireTime - deltaFireTime;
				reloadState = isReload;
				bullsState = bullsReservation;
				break;
			}
		}
		return this.score;
	}

	private bool fireGlass(int pContinuous) {
		bool isBullsEye = false;
		GameData gData = GameControl.Instance.gameData;
		//プラスリロードの判定
		bool isOverLayer = false;
		for(int i = 0; i < pContinuous; i++) {
			// Each glass uses bullsEyeChance scaled by the player's currentBullsRatio.
			if(Random.Range(0f, 1f) < bullsEyeChance * gData.currentBullsRatio) {
				isBullsEye = true;
				if(!isOverLayer) {
					isOverLayer = true;
					if(bulletNum > 6) bulletNum = 6;
				}
				bullsEyeCombo ++;
				// Points grow with the combo up to 6 and are multiplied by the glass count: a
				// triple from combo 0 scores 45 + 75 + 105 = 225. Non-hits add 5 per glass and
				// keep the combo; only a miss resets it.
				this.score += (5 + ((bullsEyeCombo>6 ? 6:bullsEyeCombo)*10))*pContinuous;
			} else {
				this.score += 5*pContinuous;
			}
		}
		return isBullsEye;
	}
}
