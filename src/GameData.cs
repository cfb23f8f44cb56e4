/*
 * Holds the live state of a round, keeping most numbers encrypted through DCUtility and exposing
 * plain values through properties whose setters clamp input and raise change events. Listeners
 * subscribe through the capitalized event wrappers, which reject duplicate handlers. It also keeps
 * a bit set of enabled boosts and a table of opponents used for ranking and per-frame score
 * simulation. encryptData and decryptData convert the raw fields between plain and encrypted form.
 */
using UnityEngine;
using System;
using LitJson;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class GameData {
	public int startScore;
	public int startStage;
	public int lastUpdateStage;
	public bool isPlaying;
	public int remainResurrect;
	public int comboCounter;
	public float life;
	public int lastRank;
	public int bulletNum;
	private int      additionalSpeedloadNum;
	private int practiceSPLoaderNum;
	public int scoreMultiply;
	public int bullsEyeCombo;
	public float timer;
	public int isReloadTime;
	public string ballItem;
	public int isPause;
	public float gameSpeed;
	public int boostFlag;

	public float currentBullsRatio;
	public float currentFireSpeed;

	/// <summary>
	/// Opponents the player is ranked against; getRank, getOppByScoreNear and simulOppData loop
	/// over it and need it non-null.
	/// </summary>
	public List<OppData> oppScoreTable;


	public int BulletNum {
		get {
			return DCUtility.decryptInt(bulletNum);
		}
		set {
			// Kept in encrypted form and compared with the new encrypted value, so onBulletChange
			// fires only when the stored value differs.
			int oldBulletNum = bulletNum;
			UserData ud = GameControl.Instance.userData;
			GunProperty gunProp = GameControl.Instance.getGunProperty (ud.currentEquip [0]);
			// A value above bulletLoaders of the gun in currentEquip[0] is refused and the count
			// is rewritten from GameControl's gameData.BulletNum; negatives store 0.
			if (value > gunProp.bulletLoaders) {
				bulletNum = DCUtility.encryptInt(GameControl.Instance.gameData.BulletNum);
			} else if (value < 0) {
				bulletNum = DCUtility.encryptInt(0);
			} else {
				bulletNum = DCUtility.encryptInt(value);
			}
			
			if (oldBulletNum != bulletNum) {
				if (onBulletChange != null) {
					onBulletChange ();
				}
			}
		}
	}

	public int ScoreMultiply {
		get {
			return DCUtility.decryptInt(scoreMultiply);
		}
		set {
			scoreMultiply = DCUtility.encryptInt(value);
		}
	}

	public int BullsEyeComobo {
		get {
			return DCUtility.decryptInt(bullsEyeCombo);
		}
		set {
			// Achievements unlock on combos 10–12, 20–22 and 30–32, so a combo that jumps by up to
			// three past a threshold still unlocks it; the event fires on every set.
			switch (value) {
			case 10:
			case 11:
			case 12: PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_COMBO_10", true); break;
			case 20:
			case 21:
			case 22: PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_COMBO_20", true); break;
			case 30:
			case 31:
			case 32: PlayGameServices.unlockAchievement("ACHIEVEMENT_ID_COMBO_30", true); break;
			}
			bullsEyeCombo = DCUtility.encryptInt(value);
			if (onBullsComboChange != null) {
				onBullsComboChange ();
			}
		}
	}

	public int IsReloadTime {
		get { return DCUtility.decryptInt(isReloadTime); }
		set { isReloadTime = DCUtility.encryptInt(value); }
	}

	public int AdditionalSpeedloadNum {
		get { return DCUtility.decryptInt(additionalSpeedloadNum); }
		set { 
			additionalSpeedloadNum = DCUtility.encryptInt(value);
			
			if(onAdditionalSpeedloadNum != null) {
				onAdditionalSpeedloadNum();
			}
		}
	}

	public int PracticeSPLoaderNum {
		get { return DCUtility.decryptInt(practiceSPLoaderNum); }
		set { 
			// Notifies through onAdditionalSpeedloadNum as well, so that one event covers both
			// loader counts.
			practiceSPLoaderNum = DCUtility.encryptInt(value);

			if(onAdditionalSpeedloadNum != null) {
				onAdditionalSpeedloadNum();
			}
		}
	}


	public float Timer {
		get { return DCUtility.decryptFloat(timer); }
		set { 
			// Clamped to 0–45; the event fires even when the value does not change.
			if(value > 45f) {
				timer = DCUtility.encryptFloat(45f);
			} else if (value < 0) {
				timer = DCUtility.encryptFloat(0);
			} else {
				timer = DCUtility.encryptFloat(value);
			}

			if(onTimerChange != null) {
				onTimerChange();
			}
		}
	} 

	public float GameSpeed {
		get {
			return DCUtility.decryptFloat(gameSpeed);
		}
		set {
			gameSpeed = DCUtility.encryptFloat(value);
		}
	}

	public int StartScore {
		get { return DCUtility.decryptInt(startScore); }
		set { startScore = DCUtility.encryptInt(value); }
	}

	public int StartStage {
		get { return DCUtility.decryptInt(startStage); }
		set { startStage = DCUtility.encryptInt(value); }
	}

	public int IsPause {
		get { return DCUtility.decryptInt(isPause); }
		set { isPause = DCUtility.encryptInt(value); }
	}


	public float Life {
		get { return DCUtility.decryptFloat(life); }
		set { 
			// Clamped to 0–1, so 0.95 + 0.1 stores 1; onLifeChange fires on every assignment.
			if (value < 0) {
				life = DCUtility.encryptFloat (0);
			} else if (value > 1) {
				life = DCUtility.encryptFloat (1);
			} else {
				life = DCUtility.encryptFloat (value);
			}
			
			if(onLifeChange != null) {
				onLifeChange();
			}
		}
	} 
	
	
	public int ComboCounter {
		get { return DCUtility.decryptInt(comboCounter); }
		set { 
			comboCounter = DCUtility.encryptInt(value);
			
			if(onComboChange != null) {
				onComboChange();
			}
		}
	}

	public event DCHandler.Handler onBoostChange;
	public event DCHandler.Handler onLifeChange;
	public event DCHandler.Handler onComboChange;
	public event DCHandler.Handler onTimerChange;
	public event DCHandler.Handler onBulletChange;
	public event DCHandler.Handler onBullsComboChange;
	public event DCHandler.Handler onAdditionalSpeedloadNum;

	/// <summary>
	/// Each custom add accessor subscribes a handler only if it is absent from the invocation list,
	/// so subscribing twice still yields one callback.
	/// </summary>
	public event DCHandler.Handler OnBoostChange {
		add {
			if (onBoostChange == null || !onBoostChange.GetInvocationList().Contains(value)) {
				onBoostChange += value;
			}
		}
		remove {
			onBoostChange -= value;
		}
	}

	public event DCHandler.Handler OnAdditionalSpeedloadNum {
		add {
			if (onAdditionalSpeedloadNum == null || !onAdditionalSpeedloadNum.GetInvocationList().Contains(value)) {
				onAdditionalSpeedloadNum += value;
			}
		}
		remove {
			onAdditionalSpeedloadNum -= value;
		}
	}

	public event DCHandler.Handler OnBullsComboChange {
		add {
			if (onBullsComboChange == null || !onBullsComboChange.GetInvocationList().Contains(value)) {
				onBullsComboChange += value;
			}
		}
		remove {
			onBullsComboChange -= value;
		}
	}

	public event DCHandler.Handler OnBulletChange {
		add {
			if (onBulletChange == null || !onBulletChange.GetInvocationList().Contains(value)) {
				onBulletChange += value;
			}
		}
		remove {
			onBulletChange -= value;
		}
	}

	public event DCHandler.Handler OnTimerChange {
		add {
			if (onTimerChange == null || !onTimerChange.GetInvocationList().Contains(value)) {
				onTimerChange += value;
			}
		}
		remove {
			onTimerChange -= value;
		}
	}

	public event DCHandler.Handler OnLifeChange {
		add {
			if (onLifeChange == null || !onLifeChange.GetInvocationList().Contains(value)) {
				onLifeChange += value;
			}
		}
		remove {
			onLifeChange -= value;
		}
	}

	public event DCHandler.Handler OnComboChange {
		add {
			if (onComboChange == null || !onComboChange.GetInvocationList().Contains(value)) {
				onComboChange += value;
			}
		}
		remove {
			onComboChange -= value;
		}
	}

	/// <summary>
	/// Goes through the setters so the fields start encrypted; boostFlag has no property and is
	/// encrypted directly.
	/// </summary>
	public GameData() {
		StartScore = 0;
		StartStage = 0;
		
		boostFlag = DCUtility.encryptInt(0);
	}

	public bool getBoostValue(int boostNum) {
		// Tests bit boostNum: flags 5 (binary 101) give true for 0 and 2 and false for 1.
		int rsl = DCUtility.decryptInt(boostFlag) & (1 << boostNum);
		return rsl > 0 ? true : false;
	}
	public void setBoostValue(int boostNum, bool isEnable) {
		int fixedFlag = DCUtility.decryptInt(boostFlag);
		int setFlag = 1;
		
		if(isEnable) {
			boostFlag = DCUtility.encryptInt (fixedFlag | (setFlag << boostNum));
		} else {
			// XOR would set a clear bit, so it runs only when the bit is already set.
			if(getBoostValue(boostNum)) {
				boostFlag = DCUtility.encryptInt(fixedFlag ^ (setFlag << boostNum));
			}
		}


		// Fires even when the flag did not change.
		if (onBoostChange != null) {
			onBoostChange ();
		}
	}

	public void initBoost() {
		boostFlag = DCUtility.encryptInt(0);

		if (onBoostChange != null) {
			onBoostChange ();
		}
	}

	public int getRank(int score) {
		// Rank is 1 plus the count of strictly higher scores: with opponents at 30, 20, 20 a score
		// of 20 ranks 2, and ties share a rank.
		int rank = 1;
		for (int i=0; i<oppScoreTable.Count; i++) {
			if (oppScoreTable [i].score > score) {
				rank ++;
			}
		}
		return rank;
	}

	/// <summary>
	/// Returns the opponent with the lowest score above score when findUpperRanker is true, else
	/// the highest below it; equal scores are skipped, the first found wins ties, and null means
	/// none qualifies.
	/// </summary>
	public OppData getOppByScoreNear(int score, bool findUpperRanker) {
		OppData oppData = null;
		for (int i=0; i<oppScoreTable.Count; i++) {
			if(findUpperRanker) {
				if(oppScoreTable[i].score > score) {
					if(oppData != null) {
						if(oppData.score > oppScoreTable[i].score) {
							oppData = oppScoreTable[i];
						}
					} else {
						oppData = oppScoreTable[i];
					}
				}
			} else {
				if(oppScoreTable[i].score < score) {
					if(oppData != null) {
						if(oppData.score < oppScoreTable[i].score) {
							oppData = oppScoreTable[i];
						}
					} else {
						oppData = oppScoreTable[i];
					}
				} 
			}
		}
		return oppData;
	}

	public void simulOppData(float deltaTime) {
		for (int i=0; i<oppScoreTable.Count; i++) {
			// Advances each opponent's firing simulation by deltaTime.
			oppScoreTable[i].fireSimulAndGetScore(deltaTime);
		}
	}

	/// <summary>
	/// Encrypts whatever the raw fields hold, treating them as plain values, so calls must
	/// alternate with decryptData.
	/// </summary>
	public void encryptData() {
		//encrypt basic props.
		StartScore = startScore;
		StartStage = startStage;
		boostFlag = DCUtility.encryptInt(boostFlag);
	}

	/// <summary>
	/// Reverses encryptData, leaving plain values in the raw fields.
	/// </summary>
	public void decryptData() {
		startScore = StartScore;
		startStage = StartStage;
		boostFlag = DCUtility.decryptInt(boostFlag);
	}
}
