namespace DCUI
{
	public static class DCConst
	{
		// One leaderboard a tournament, in tournament order (rookie, senior, amateur, national, practice).
		public static string[] leaderboardID = { "board_rookie", "board_senior", "board_amateur", "board_national", "board_practice" };
	}
}
