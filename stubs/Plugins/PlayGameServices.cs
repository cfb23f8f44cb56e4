// Stand-in for the Play Games sign-in plug-in: never signed in; shows, scores and achievements are printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GPGLeaderboardTimeScope { Today, ThisWeek, AllTime }

public class GPGPlayerInfo
{
	public string name;
	public string playerId;
}

public class GPGScore
{
	public string playerId;
	public long rank;
	public long value;
}

// Never signed in: the success event is never raised.
#pragma warning disable 67
public class GPGManager : MonoBehaviour
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
#pragma warning restore 67

	internal static void AuthenticationFailed(string error)
	{
		if (authenticationFailedEvent != null) authenticationFailedEvent(error);
	}

	internal static void LoadScoresSucceeded(List<GPGScore> scores)
	{
		if (loadScoresSucceededEvent != null) loadScoresSucceededEvent(scores);
	}
}

public static class PlayGameServices
{
	// Answers on a later frame, since callers subscribe after calling.
	public static void authenticate()
	{
		Engine.Later(() => GPGManager.AuthenticationFailed("no sign-in service"));
	}

	public static bool isSignedIn() { return false; }

	public static GPGPlayerInfo getLocalPlayerInfo() { return new GPGPlayerInfo(); }

	public static void showAchievements() { Debug.Log("PlayGames: showAchievements"); }

	public static void showLeaderboards() { Debug.Log("PlayGames: showLeaderboards"); }

	public static void submitScore(string leaderboardId, long score)
	{
		Debug.Log("PlayGames: submitScore " + leaderboardId + " " + score);
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		Debug.Log("PlayGames: unlockAchievement " + achievementId);
	}

	// No one is signed in, so the board holds no scores; the answer comes on a later frame.
	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalCenter)
	{
		Debug.Log("PlayGames: loadScoresForLeaderboard " + leaderboardId);
		Engine.Later(() => GPGManager.LoadScoresSucceeded(new List<GPGScore>()));
	}
}
