using UnityEngine;
using System;

/// <summary>
/// The player's progress in one tournament. The numbers are kept encoded; use the properties.
/// </summary>
[Serializable]
public class CheckPointData
{
	public int seasonNum;
	public int roundsNum;
	public int roundsScore;
	public int score;
	public int retrySeasonCount;

	public bool isLocked;
	public int goldCount;
	public int silverCount;
	public int bronzeCount;

	public int SeasonNum {
		get { return DCUtility.decryptInt(seasonNum); }
		set { seasonNum = DCUtility.encryptInt(value); }
	}

	public int RoundsNum {
		get { return DCUtility.decryptInt(roundsNum); }
		set { roundsNum = DCUtility.encryptInt(value); }
	}

	public int RoundsScore {
		get { return DCUtility.decryptInt(roundsScore); }
		set { roundsScore = DCUtility.encryptInt(value); }
	}

	public int Score {
		get { return DCUtility.decryptInt(score); }
		set { score = DCUtility.encryptInt(value); }
	}

	public int RetrySeasonCount {
		get { return DCUtility.decryptInt(retrySeasonCount); }
		set { retrySeasonCount = DCUtility.encryptInt(value); }
	}

	/// <summary>
	/// Like UserData's pair: encodes plain fields in place; decryptData is its inverse.
	/// </summary>
	public void encryptData()
	{
		SeasonNum = seasonNum;
		RoundsNum = roundsNum;
		RoundsScore = roundsScore;
		Score = score;
		RetrySeasonCount = retrySeasonCount;
	}

	public void decryptData()
	{
		seasonNum = SeasonNum;
		roundsNum = RoundsNum;
		roundsScore = RoundsScore;
		score = Score;
		retrySeasonCount = RetrySeasonCount;
	}
}
