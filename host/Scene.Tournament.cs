// The tournament screens of mainGlass: select tournament, season restart, intro, info, round info,
// practice info, season retry, the tournament backgrounds and the round box shards.
using UnityEngine;

public static partial class Scene
{
	static readonly string[] tournamentMarks = { "mark-rookie", "mark-senior", "mark-amateur", "mark-national", "mark-practice" };

	static partial void tournamentObjects()
	{
		// Rookie..national seasons; senior..national have a lock with the art's LOCKED stamp.
		SelectTournamentControl select = dc<SelectTournamentControl>(DCObjectType.selectTournament);
		select.seasonNumLabel = comps<UILabel>(select, "season", 4);
		select.completeObject = objs(select, "complete", 4);
		select.lockObject = objs(select, "lock", 3);
		foreach (GameObject l in select.lockObject) label(l, "LOCKED");
		select.tournamnetMark = comps<UISprite>(select, "mark", 3);
		select.stillSprite = comps<UISprite>(select, "still", 3);

		// Four restart options, each a message and a cost.
		ReviveMenuControl revive = dc<ReviveMenuControl>(DCObjectType.reviveMenu);
		revive.messageLabel = new UILabel[4];
		revive.costLabel = new UILabel[4];
		for (int i = 0; i < 4; ++i) {
			Transform option = child(revive.gameObject, "option" + i).transform;
			revive.messageLabel[i] = add<UILabel>("message", option);
			revive.costLabel[i] = add<UILabel>("cost", option);
		}

		TournamentIntroControl intro = dc<TournamentIntroControl>(DCObjectType.tournamentIntro);
		intro.tournamentSpriteName = tournamentMarks;
		intro.seasonData = child(intro.gameObject, "seasonData");
		intro.seasonNumLabel = add<UILabel>("seasonNum", intro.seasonData.transform);

		TournamentInfoControl info = dc<TournamentInfoControl>(DCObjectType.tournamentInfo);
		info.tournamentWinLabel = comps<UILabel>(info, "win", 3);
		info.retryButtonObj = child(info.gameObject, "retryButton");
		info.retrySeasonLabel = add<UILabel>("retrySeason", info.retryButtonObj.transform);
		info.retrySeasonCostLabel = add<UILabel>("retryCost", info.retryButtonObj.transform);

		TournamentSimpleInfoControl simple = dc<TournamentSimpleInfoControl>(DCObjectType.tournamentSimpleInfo);
		simple.positionList = objs(simple, "position", 2);
		simple.markName = tournamentMarks;

		// A box per round holding its number, pass line and participants; one shows at a time.
		RoundInfoControl round = dc<RoundInfoControl>(DCObjectType.roundInfo);
		round.roundContents = objs(round, "round", 5);
		round.roundBoxObject = new GameObject[5];
		round.roundBox_stageLable = new UILabel[5];
		round.roundBox_passLable = new UILabel[5];
		round.roundBox_playerLable = new UILabel[5];
		for (int i = 0; i < 5; ++i) {
			round.roundBoxObject[i] = child(round.roundContents[i], "box");
			Transform box = round.roundBoxObject[i].transform;
			round.roundBox_stageLable[i] = add<UILabel>("stage", box);
			round.roundBox_passLable[i] = add<UILabel>("pass", box);
			round.roundBox_playerLable[i] = add<UILabel>("player", box);
		}
		dc<FragmentControl>(DCObjectType.roundGrass_frag, world);

		dc<PracticeInfoControl>(DCObjectType.practiceInfo);
		dc<SeasonRetryConfirmControl>(DCObjectType.seasonRetryDlg);

		// A background and a lightmap per tournament.
		BGControl bg = dc<BGControl>(DCObjectType.bgControl, world);
		bg.bgPrefab = new Transform[5];
		bg.lightmapping = new Texture2D[5];
	}
}
