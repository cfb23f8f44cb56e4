// The result screens of the main level: instant result, game result, eliminated, season result,
// practice result.
using UnityEngine;

public static partial class Scene
{
	static partial void resultObjects()
	{
		// Marks sit in index order 0 PASS, 1 FAIL, 2 PRACTICE CLEAR, 3 PRACTICE OVER.
		InstantRoundResultControl instant = dc<InstantRoundResultControl>(DCObjectType.instantRoundResult);
		instant.passMarkObject = objs(instant, "mark", 4);
		string[] marks = { "PASS", "FAIL", "PRACTICE CLEAR", "PRACTICE OVER" };
		for (int i = 0; i < 4; ++i) label(instant.passMarkObject[i], marks[i]);

		GameResultControl result = dc<GameResultControl>(DCObjectType.gameResult);
		result.prizeLabel = comps<UILabel>(result, "prize", 2);
		// Named in the buttonAct_ form that the host's tap uses to find a button by the message it
		// sends.
		result.prevButton = add<UIButton>("buttonAct_recordPrev", result.transform);
		result.nextButton = add<UIButton>("buttonAct_recordNext", result.transform);
		// Ten rows, each holding one rank, name and score label, so the three arrays share index i
		// for row i.
		result.rankListRankLabel = new UILabel[10];
		result.rankListNameLabel = new UILabel[10];
		result.rankListScoreLabel = new UILabel[10];
		for (int i = 0; i < 10; ++i) {
			GameObject row = child(result.gameObject, "row" + i);
			result.rankListRankLabel[i] = add<UILabel>("rank", row.transform);
			result.rankListNameLabel[i] = add<UILabel>("name", row.transform);
			result.rankListScoreLabel[i] = add<UILabel>("score", row.transform);
		}
		result.passStampObj = child(result.gameObject, "passStamp");
		label(result.passStampObj, "PASS");
		// Hidden at build, so the screen prints no PASS stamp until the game activates it.
		result.passStampObj.SetActive(false);
		result.playerRecordSprite = add<UISprite>("playerRecord", result.transform);
		// Set in code so the host's screen lists player-record among the sprite names.
		result.playerRecordSprite.spriteName = "player-record";

		dc<EliminatedControl>(DCObjectType.eliminated);

		SeasonResultControl season = dc<SeasonResultControl>(DCObjectType.seasonResult);
		season.trophyObject = objs(season, "trophy", 3);
		string[] trophies = { "GOLD TROPHY", "SILVER TROPHY", "BRONZE TROPHY" };
		for (int i = 0; i < 3; ++i) label(season.trophyObject[i], trophies[i]);
		season.ptcArea = add<BoxCollider>("ptcArea", season.transform);
		season.startTime = 0.5f;
		season.fireTime = 1f;
		season.fireTimeTor = 0.3f;

		dc<PracticeResultControl>(DCObjectType.practiceResult);
		dc<RewardHelpControl>(DCObjectType.rewardHelp);
	}
}
