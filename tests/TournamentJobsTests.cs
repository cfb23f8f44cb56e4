/*
 * Drives the screens between the title and the start of a round: tournament select and its locks,
 * revive restarts, intro and info pages, season retry, round info with speed loaders, the practice
 * path, and the review reward popup. Tests that need a played profile copy userData.dat from a
 * folder built by playing the rookie's five season-1 rounds through ResultJobsTests.season. Every
 * copy therefore starts in rookie season 2, and each test's changes stay in its own folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The tournament screens before a round and the review reward of the second
/// title visit), through the host's scene.
/// </summary>
public class TournamentJobsTests
{
	const string start = "tap titleMenu buttonAct_Start\n";
	const string rookieInfo = start + "tap selectTournament buttonAct_t1\ntap tournamentIntro buttonAct_next\n";

	// A profile whose rookie season 1 was played through (five rounds passed), so the rookie is in
	// season 2; each test gets its own copy.
	static readonly Lazy<string> season2 = new Lazy<string>(() => {
		// Because the folder is built inside the Lazy, the whole season is played at most once per
		// test process, on first use, however many tests ask for it.
		string dir = HostRun.newDataDir();
		HostRun.run(ResultJobsTests.season() + "tap seasonResult buttonAct_exit\n", dir);
		return dir;
	});

	static string playedProfile()
	{
		string dir = HostRun.newDataDir();
		// Only userData.dat is copied into the new folder.
		File.Copy(Path.Combine(season2.Value, "userData.dat"), Path.Combine(dir, "userData.dat"));
		return dir;
	}

	[Fact]
	public void reviewRewardOnSecondTitleVisit()
	{
		string data = HostRun.newDataDir();
		// Backing out of select is the second title visit, so the popup appears. OK there opens
		// the store page and adds 10000 coins to the starting 3000.
		string output = HostRun.run(start + "tap selectTournament buttonAct_prev\nshow\ntap reviewReward buttonAct_OK\n", data);
		Assert.Contains("reviewReward:", output);
		Assert.Contains("OpenURL: https://play.google.com/store/", output);
		Assert.Contains("credit: 20 | 13000", HostRun.last(output));
		// Later visits show no popup, so its OK can't be tapped again.
		string again = HostRun.last(HostRun.run(start + "tap selectTournament buttonAct_prev\ntap reviewReward buttonAct_OK\n", data));
		// With the same folder the popup doesn't come back. The tap is reported as an error and
		// the credit stays at 13000.
		Assert.Contains("credit: 20 | 13000", again);
		Assert.Contains("Error: reviewReward is not shown", again);
		// Run without a data folder, the popup appears again, and cancel closes it with the coins
		// still at 3000.
		string cancel = HostRun.run(start + "tap selectTournament buttonAct_prev\nshow\ntap reviewReward buttonAct_cancel\n");
		Assert.Contains("reviewReward:", cancel);
		Assert.DoesNotContain("reviewReward:", HostRun.last(cancel));
		Assert.Contains("credit: 20 | 3000", HostRun.last(cancel));
	}

	[Fact]
	public void selectTournamentLocksUntilSeasonTwo()
	{
		// On a fresh profile only practice and the rookie are open. Tapping the senior shows the
		// unlock dialog, and back from practice info returns to select.
		string output = HostRun.run(start + "tap selectTournament buttonAct_t2\ntap switchDlg buttonAct_ok\ntap selectTournament buttonAct_t0\n"
			+ "tap tournamentIntro buttonAct_next\ntap practiceInfo buttonAct_prev\ntap selectTournament buttonAct_t1\n");
		Assert.Contains("selectTournament: SEASON 1/100 | LOCKED | LOCKED | LOCKED | LOCKED | LOCKED | LOCKED", output);
		Assert.Contains("switchDlg: OK | Reach season 2 of the Rookie Tournament to unlock the Senior Tournament.", output);
		Assert.Contains("tournamentIntro: mark-practice | Practice", output);
		Assert.Contains("tournamentIntro: 1 | mark-rookie | Rookie Tournament", HostRun.last(output));
		Assert.Contains("titleMenu:", HostRun.last(HostRun.run(start + "tap selectTournament buttonAct_prev\n")));

		// In the played profile the rookie is in season 2, so the senior opens at season 1. The
		// amateur (t3) stays locked, with its own unlock message.
		string played = HostRun.run(start + "tap selectTournament buttonAct_t3\ntap switchDlg buttonAct_ok\ntap selectTournament buttonAct_t2\n", playedProfile());
		Assert.Contains("selectTournament: SEASON 2/100 | SEASON 1/100 | LOCKED | LOCKED | LOCKED | LOCKED", played);
		Assert.Contains("switchDlg: OK | Reach season 2 of the Senior Tournament to unlock the Amateur Tournament.", played);
		Assert.Contains("tournamentIntro: 1 | mark-senior | Senior Tournament", HostRun.last(played));
	}

	[Fact]
	public void reviveMenuRestartsSeasonForACost()
	{
		string output = HostRun.run(start + "tap selectTournament button_restart0\nshow\ntap reviveMenu buttonAct_r2\nshow\n"
			+ "tap switchDlg buttonAct_yes\nshow\ntap selectTournament button_restart0\ntap reviveMenu buttonAct_r4\nshow\ntap switchDlg buttonAct_yes\n");
		// With no score yet, every keep amount shows 0. Keeping 30% costs 2000 of the 3000 coins
		// and leaves 1000. The 80% option costs 50 bucks against 20, so Yes opens the bucks tab.
		Assert.Contains("reviveMenu: Keep 0% of the score (0) | (c)0 | Keep 30% of the score (0) | (c)2000 | Keep 50% of the score (0) | (b)20 | Keep 80% of the score (0) | (b)50", output);
		Assert.Contains("switchDlg: No | Yes | Restart from season 1 keeping 30% of your score (0)?", output);
		Assert.Contains("credit: 20 | 1000", output);
		Assert.Contains("switchDlg: No | Yes | Not enough bucks. Get more bucks?", output);
		Assert.Contains("shop: Get Bucks", HostRun.last(output));

		// Season 2 with a score: the restart keeps 30% of it and puts the rookie back to season 1.
		string played = HostRun.run(start + "tap selectTournament button_restart0\ntap reviveMenu buttonAct_r2\ntap switchDlg buttonAct_yes\nshow\n"
			+ "tap selectTournament button_restart0\n", playedProfile());
		// The kept amount is read from the offer's own text. After the restart the score equals
		// that amount, so the next 80% offer uses integer arithmetic on it; for example, a kept
		// 1000 would read 800.
		int kept = int.Parse(Regex.Match(played, @"Keep 30% of the score \((\d+)\)").Groups[1].Value);
		Assert.True(kept > 0);
		Assert.Contains("Restart from season 1 keeping 30% of your score (" + kept + ")?", played);
		Assert.Contains("selectTournament: SEASON 1/100 | SEASON 1/100 | LOCKED", played);
		Assert.Contains("Keep 80% of the score (" + kept * 80 / 100 + ")", HostRun.last(played));
	}

	[Fact]
	public void tournamentIntroThenInfoAndSeasonRetry()
	{
		string output = HostRun.run(rookieInfo + "show\ntap tournamentInfo buttonAct_prev\n");
		// A fresh rookie info page lists the top three prizes, a round cost of (c)100 and season
		// 1. Back returns to select.
		Assert.Contains("tournamentInfo: +(b)30 (c)2500 | +(b)20 (c)2000 | +(b)10 (c)1500 | (c)100 | 1 | 0 | 1 Season Start", output);
		Assert.Contains("tournamentSimpleInfo: Rookie Tournament | Season 1 | mark-rookie", output);
		Assert.Contains("selectTournament: SEASON 1/100", HostRun.last(output));

		// In the played profile the info shows season 2 and a season retry for 1000 coins.
		// Confirming the retry puts the rookie back to season 1 with a cost of (c)100.
		string retry = HostRun.run(rookieInfo + "tap tournamentInfo buttonAct_retrySeason\ntap seasonRetryDlg buttonAct_retry\n", playedProfile());
		Assert.Contains("tournamentIntro: 2 | mark-rookie | Rookie Tournament", retry);
		Assert.Contains("+(b)10 (c)1500 | 1/Pass | (c)1000 | (c)100 | 2 |", retry);
		Assert.Contains("seasonRetryDlg: 1 | (c)1000", retry);
		Assert.Contains("(c)100 | 1 |", HostRun.last(retry));
		Assert.Contains("tournamentSimpleInfo: Rookie Tournament | Season 1", HostRun.last(retry));

		// Four senior restarts (2000 coins each) leave 500 of the season's 8500, less than the retry's 1000.
		string restart = "tap selectTournament button_restart1\ntap reviveMenu buttonAct_r2\ntap switchDlg buttonAct_yes\n";
		// The restarts use button_restart1, the senior's, so the rookie stays in season 2 and
		// still offers its retry.
		string poor = HostRun.run(start + string.Concat(Enumerable.Repeat(restart, 4)) + "tap selectTournament buttonAct_t1\ntap tournamentIntro buttonAct_next\n"
			+ "tap tournamentInfo buttonAct_retrySeason\nshow\ntap switchDlg buttonAct_yes\n", playedProfile());
		Assert.Contains("switchDlg: No | Yes | Not enough coins. Get more coins?", poor);
		Assert.Contains("shop: Get Coins", HostRun.last(poor));
	}

	[Fact]
	public void roundInfoSpeedLoadersExitAndStart()
	{
		// 13000 coins with the review reward, the Marshal (one more loader) for 12000, two reload steps for 900.
		string upgrade = "tap shop/guns/gunSlot2 buttonAct_upgradeReloadSpeed\ntap upgradeConfirmDlg buttonAct_upgrade\n";
		string output = HostRun.run(start + "tap selectTournament buttonAct_prev\ntap reviewReward buttonAct_OK\ntap titleMenu buttonAct_Shop\n"
			+ "tap shop tabAct_gun\ntap shop/guns/gunSlot2 buttonAct_buy\ntap shopConfirmDlg buttonAct_buy\n" + upgrade + upgrade + "tap shop buttonAct_close\n"
			+ rookieInfo + "tap tournamentInfo buttonAct_next\nshow\ntap roundInfo buttonAct_buySpeedLoader\nshow\ntap roundInfo buttonAct_buySpeedLoader\nshow\n"
			+ "tap switchDlg buttonAct_yes\n");
		// 13000 − 12000 − 900 leaves 100 coins, and the Marshal starts at 2 of 4 loaders. The
		// first buy at 100 reaches 3 of 4 and 0 coins, and the second buy leads to the coin tab.
		Assert.Contains("roundInfo: 1 | 30 pass | 40 players | Speed Loader 2 / 4 | (c)100 | 0", output);
		Assert.Contains("credit: 20 | 100", output);
		Assert.Contains("Speed Loader 3 / 4", output);
		Assert.Contains("credit: 20 | 0", output);
		Assert.Contains("switchDlg: No | Yes | Not enough coins. Get more coins?", output);
		Assert.Contains("shop: Get Coins", HostRun.last(output));

		// Exit from round info asks for confirmation first, and Yes returns to the title.
		string exit = HostRun.run(rookieInfo + "tap tournamentInfo buttonAct_next\ntap roundInfo buttonAct_exitGame\nshow\ntap switchDlg buttonAct_yes\n");
		Assert.Contains("switchDlg: No | Yes | Return to the title screen?", exit);
		Assert.Contains("titleMenu:", HostRun.last(exit));
		// Three seconds after start, the stage start message has passed and the main HUD is
		// showing.
		string round = HostRun.run(rookieInfo + "tap tournamentInfo buttonAct_next\ntap roundInfo buttonAct_start\nwait 3\n");
		Assert.Contains("nextStep <- stageStartMsg", round);
		Assert.Contains("mainUI:", HostRun.last(round));
	}

	[Fact]
	public void practiceInfoThenPracticeRound()
	{
		string output = HostRun.run(start + "tap selectTournament buttonAct_t0\ntap tournamentIntro buttonAct_next\ntap practiceInfo buttonAct_prev\n"
			+ "tap selectTournament buttonAct_t0\ntap tournamentIntro buttonAct_next\nshow\ntap practiceInfo buttonAct_next\nwait 3\n");
		Assert.Contains("practiceInfo:", output);
		Assert.Contains("tournamentSimpleInfo: Practice | mark-practice", output);
		// Two moves to select are expected: one from the title's start and one from the back tap
		// on practice info.
		Assert.Equal(2, Regex.Matches(output, "nextStep <- selectTournament").Count);
		Assert.Contains("nextStep <- stageStartMsg", output);
		// Three practice speed loaders on the HUD.
		Assert.EndsWith("| 3", HostRun.last(output).Split('\n').First(l => l.StartsWith("mainUI:")));
	}
}
