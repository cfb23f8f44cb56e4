/// <summary>
/// The steps of the game, in play order.
/// </summary>
public enum DCGameStep
{
	titleIntro = 0,
	stageStartMsg = 1,
	selectTournament = 2,
	tournamentIntro = 3,
	tournamentInfo = 4,
	roundInfo = 5,
	stagePlay = 6,
	instantResult = 7,
	stageResult = 8,
	eliminated = 9,
	seasonResult = 10,
	practiceResult = 11,
}

public enum DCMsgType
{
	ActionImpact = 0,
	switchMessage = 1,
}

public enum DCControlType
{
	screenControl = 0,
	accelControl = 1,
}

public class DCGameConstant
{
	public enum GameType
	{
		episode00 = 0,
		firstIsland = 1,
	}
}

namespace DCTween
{
}

namespace DCUI
{
	public static class DCConst
	{
		// One leaderboard a tournament, in tournament order (rookie, senior, amateur, national, practice).
		public static string[] leaderboardID = { "board_rookie", "board_senior", "board_amateur", "board_national", "board_practice" };
	}
}
