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

namespace DCTween
{
}
