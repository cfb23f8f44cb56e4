using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The result screens after a round, through the real screens from the title. A round
/// is passed honestly with the grenade, whose blast scores far above the rivals. The instant result's
/// PASS and FAIL routes are read where they lead: the game result and eliminated tests.
/// </summary>
public class ResultJobsTests
{
	const string start = "tap titleMenu buttonAct_Start\n";
	const string toRookie = "tap selectTournament buttonAct_t1\ntap tournamentIntro buttonAct_next\ntap tournamentInfo buttonAct_next\n";
	const string practice = start + "tap selectTournament buttonAct_t0\ntap tournamentIntro buttonAct_next\ntap practiceInfo buttonAct_next\n";
	const string grenade = "wait 8.5\npress true\npress false\nhit item_genarade\nhit wall\n";
	const string tap = "tap instantRoundResult buttonAct_tapScreen\n";
	const string failedRound = "tap roundInfo buttonAct_start\nwait 46\n" + tap;

	/// <summary>
	/// From round info to the game result: the grenade (about 8 s in) breaks every bottle, the round
	/// runs out and the instant result is tapped. Eight commands.
	/// </summary>
	static string passedRound()
	{
		return "tap roundInfo buttonAct_start\n" + grenade + "wait 46\n" + tap;
	}

	/// <summary>
	/// From the title through the five rounds of the rookie's first season to the season result.
	/// </summary>
	public static string season()
	{
		return start + toRookie + string.Concat(Enumerable.Repeat(passedRound() + "tap gameResult buttonAct_next\n", 5));
	}

	static string line(string screen, string prefix)
	{
		return screen.Split('\n').FirstOrDefault(l => l.StartsWith(prefix)) ?? "";
	}

	[Fact]
	public void instantResultCountsDownToTheRankThenTapGoesOn()
	{
		// The practice timer runs out about 36.6 s after the grenade: the next screen comes mid-count.
		string[] s = HostRun.screens(HostRun.run(practice + grenade + "wait 36.9\nwait 1\n" + tap));
		Match counting = Regex.Match(s[9], @"instantRoundResult: PRACTICE CLEAR \| (\d+)\w\w/40");
		Assert.True(counting.Success, s[9]);
		Assert.InRange(int.Parse(counting.Groups[1].Value), 2, 39);
		Assert.Contains("instantRoundResult: PRACTICE CLEAR | 1st/40", s[10]);
		Assert.Contains("practiceResult:", s[11]);
		Assert.DoesNotContain("instantRoundResult:", s[11]);
	}

	[Fact]
	public void gameResultPagesTheRanksAddsThePrizeAndGoesOn()
	{
		string data = HostRun.newDataDir();
		string next = "tap gameResult buttonAct_recordNext\n", prev = "tap gameResult buttonAct_recordPrev\n";
		string[] s = HostRun.screens(HostRun.run(start + toRookie + passedRound() + prev + next + next + next + next + prev
			+ "tap gameResult buttonAct_next\n" + passedRound() + "tap gameResult buttonAct_exit\ntap switchDlg buttonAct_yes\n", data));
		Assert.Contains("instantRoundResult: PASS | 1st/40", s[10]);
		Assert.Contains("credit: 3600\n", s[11]);
		Assert.StartsWith("gameResult: Rank Prize : 500 + Round Bonus : 100 | = (c)600 | 1st | player | 13550 pts | 2nd | Rival", line(s[11], "gameResult:"));
		Assert.EndsWith("| 10th | Rival 17 | 90 pts | PASS | player-record | Round 1", line(s[11], "gameResult:"));
		Assert.Contains("PlayGames: submitScore board_rookie 13550", s[11]);
		// Prev on the first page and next on the last (the fourth of 40 players) stay put.
		Assert.Equal(line(s[11], "gameResult:"), line(s[12], "gameResult:"));
		Assert.Contains("(c)600 | 11th | Rival", line(s[13], "gameResult:"));
		Assert.DoesNotContain("player", line(s[13], "gameResult:"));
		Assert.Contains("| 39th | Rival 38 | 10 pts | PASS | Round 1", line(s[15], "gameResult:"));
		Assert.Equal(line(s[15], "gameResult:"), line(s[16], "gameResult:"));
		Assert.Equal(line(s[14], "gameResult:"), line(s[17], "gameResult:"));
		// Next: round 2 with the banked score; its pass adds the prize again and submits the sum.
		Assert.Contains("roundInfo: 2 | 20 pass | 30 players | Speed Loader 1 / 3 | (c)100 | 13550(+13550)", s[18]);
		int second = int.Parse(Regex.Match(s[26], @"1st \| player \| (\d+) pts").Groups[1].Value);
		Assert.Contains("PlayGames: submitScore board_rookie " + (13550 + second), s[26]);
		Assert.Contains("credit: 4200\n", s[26]);
		Assert.Contains("switchDlg: No | Yes | Return to the title screen?", s[27]);
		Assert.Contains("titleMenu:", s[28]);
		Assert.Contains("credit: 20 | 4200", HostRun.last(HostRun.run("show\n", data)));
	}

	[Fact]
	public void eliminatedShowsTheRoundAndOffersRetryShopAndTitle()
	{
		// Keeping 30% of the score costs 2000 coins: 1000 are left; a retry and two speed loaders leave 600.
		string upgrade = "tap shop/guns/gunSlot0 buttonAct_upgradeBulletPower\ntap upgradeConfirmDlg buttonAct_upgrade\n";
		string[] s = HostRun.screens(HostRun.run(start + "tap selectTournament button_restart0\ntap reviveMenu buttonAct_r2\ntap switchDlg buttonAct_yes\n"
			+ toRookie + failedRound + "tap eliminated buttonAct_retry\ntap roundInfo buttonAct_buySpeedLoader\ntap roundInfo buttonAct_buySpeedLoader\n"
			+ failedRound + "tap eliminated buttonAct_gunReplace\n" + upgrade + upgrade + "tap shop buttonAct_close\n"
			+ "tap eliminated buttonAct_retry\ntap switchDlg buttonAct_no\ntap eliminated buttonAct_retry\ntap switchDlg buttonAct_yes\ntap shop buttonAct_close\ntap eliminated buttonAct_title\n"));
		Assert.Contains("instantRoundResult: FAIL | 40th/40", s[8]);
		Assert.Contains("eliminated: Score : 0 / Rank : 40 | Starter Revolver | (c)200 | ROUND 1 | 1", s[9]);
		Assert.Contains("credit: 1000\n", s[9]);
		Assert.Contains("PlayGames: submitScore board_rookie 0", s[9]);
		Assert.Contains("roundInfo: 1 | 30 pass | 40 players", s[10]);
		Assert.Contains("credit: 20 | 800", s[10]);
		Assert.Contains("eliminated:", s[15]);
		Assert.Contains("shop: Starter Revolver | (c)100 | (c)150", s[16]);
		Assert.Contains("credit: 20 | 150", s[20]);
		Assert.Contains("eliminated:", s[21]);
		Assert.Contains("switchDlg: No | Yes | Not enough coins. Get more coins?", s[22]);
		Assert.Contains("credit: 150\n", s[22]);
		// Declined, the retry asks again.
		Assert.DoesNotContain("switchDlg:", s[23]);
		Assert.Contains("switchDlg: No | Yes | Not enough coins. Get more coins?", s[24]);
		Assert.Contains("shop: Get Coins", s[25]);
		Assert.Contains("eliminated:", s[26]);
		Assert.Contains("titleMenu:", s[27]);
	}

	[Fact]
	public void seasonResultGivesTrophyAndPrizesAndUnlocksTheNextTournament()
	{
		string season = ResultJobsTests.season();
		string fireworks = string.Concat(Enumerable.Repeat("wait 0.0333\n", 30));
		string output = HostRun.run(season + fireworks + "tap seasonResult buttonAct_next\n");
		string lastRound = HostRun.after(output, tap), result = HostRun.after(output, "tap gameResult buttonAct_next");
		Assert.Contains("| PASS | player-record | Round 5", lastRound);
		Assert.Contains("credit: 6000\n", lastRound);
		Assert.Contains("seasonResult: GOLD TROPHY | RANK # 1 | Tournament Rank 1st | (b)30   (c)2500", result);
		Assert.Contains("credit: 50 | 8500", result);
		Assert.Contains(HostRun.screens(output), f => f.StartsWith("wait 0.0333") && f.Contains("\nptc_firework:"));
		Assert.Contains("tournamentIntro: 2 | mark-rookie | Rookie Tournament", HostRun.after(output, "tap seasonResult buttonAct_next"));

		// Exit → title; the gold medal is counted and the senior tournament is open.
		output = HostRun.run(season + "tap seasonResult buttonAct_exit\ntap reviewReward buttonAct_cancel\ntap titleMenu buttonAct_gameStat\n"
			+ "tap gameStat buttonAct_back\n" + start + "tap selectTournament buttonAct_t2\n");
		Assert.Contains("titleMenu:", HostRun.after(output, "tap seasonResult buttonAct_exit"));
		Assert.Contains("gameStat: Season : 2 / 100 | Total Score : 76150 | 1st : 1  2nd : 0  3rd : 0 | Season : 1 / 100", HostRun.after(output, "tap titleMenu buttonAct_gameStat"));
		Assert.Contains("selectTournament: SEASON 2/100 | SEASON 1/100 | LOCKED | LOCKED | LOCKED | LOCKED", HostRun.after(output, start));
		Assert.Contains("tournamentIntro: 1 | mark-senior | Senior Tournament", HostRun.last(output));
	}

	[Fact]
	public void practiceResultShowsRankAndScoreThenExitsToSelect()
	{
		string[] s = HostRun.screens(HostRun.run(practice + "wait 2.5\npress true\npress false\nhit bottle 0\nhit bottle 1\nhit wall\nwait 46\n"
			+ tap + "tap practiceResult buttonAct_exitGame\n"));
		Assert.Contains("practiceResult: 40th | 20", s[11]);
		Assert.Contains("selectTournament:", s[12]);
		Assert.DoesNotContain("practiceResult:", s[12]);
	}
}
