/*
 * Drives the host program from the title with scripted taps, presses, drags, hits and waits, then
 * reads screens at fixed indices to check one round: countdown, combos, bullseye, reloads, items,
 * attacks and pause. Screen k is the one printed after command k of the whole script, prefix
 * included, so changing a prefix shifts every index. PlayRuleTests calls the gen, rank and order
 * logic directly, and it swaps or sets shared static state as it goes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Playing a round, through the real screens from the title.
/// </summary>
public class PlayJobsTests
{
	/// <summary>
	/// Four commands, so a practice script's own commands start at screen 4; rookie has five and
	/// starts at screen 5.
	/// </summary>
	const string practice = "tap titleMenu buttonAct_Start\ntap selectTournament buttonAct_t0\ntap tournamentIntro buttonAct_next\ntap practiceInfo buttonAct_next\n";
	const string rookie = "tap titleMenu buttonAct_Start\ntap selectTournament buttonAct_t1\ntap tournamentIntro buttonAct_next\n"
		+ "tap tournamentInfo buttonAct_next\ntap roundInfo buttonAct_start\n";
	/// <summary>
	/// A press and a release make one shot, and each shot moves later screen indices on by two.
	/// </summary>
	const string shot = "press true\npress false\n";

	/// <summary>
	/// Returns the first line that starts with the prefix, or an empty string when there is none.
	/// </summary>
	static string line(string screen, string prefix)
	{
		return screen.Split('\n').FirstOrDefault(l => l.StartsWith(prefix)) ?? "";
	}

	/// <summary>
	/// Counts bullet images on the bulletUI line, which gives 0 when the line is missing or shows
	/// RELOAD.
	/// </summary>
	static int bullets(string screen)
	{
		return Regex.Matches(line(screen, "bulletUI:"), "img_bullet").Count;
	}

	/// <summary>
	/// Takes the first number with one decimal between bars on the mainUI line, so '| 38.5 |' gives
	/// "38.5". Gives an empty string when there is no match.
	/// </summary>
	static string timer(string screen)
	{
		return Regex.Match(line(screen, "mainUI:"), @"\| (\d+\.\d) \|").Groups[1].Value;
	}

	[Fact]
	public void roundCountsDownThenHitsScoreUntilTheTimerRunsOut()
	{
		// Screen 4 follows the 2.5 s wait, 7 the release of the first shot, 10 the wall hit after
		// two bottles, 13 the bullseye, and 14 the last wall hit.
		string output = HostRun.run(practice + "wait 2.5\n" + "press true\ndrag 40 -20\npress false\nhit bottle 0\nhit bottle 1\nhit wall\n"
			+ shot + "hit bottle 0 bullseye\nhit wall\nwait 46\n");
		// Compares positions in the whole output, so the ready sound must come before the step
		// change and go after it.
		Assert.True(output.IndexOf("sound: ready") < output.IndexOf("nextStep <- stagePlay"));
		Assert.True(output.IndexOf("nextStep <- stagePlay") < output.IndexOf("sound: go"));
		string[] s = HostRun.screens(output);
		Assert.Equal(6, bullets(s[4]));
		Assert.Equal(5, bullets(s[7]));
		Assert.Contains("doubleMessage: DOUBLE", s[10]);
		Assert.Contains("comboMessage: +5x2", s[10]);
		Assert.Contains("| player | 20 |", line(s[10], "mainUI:"));
		Assert.Contains("bullsEyeMessage: BULLSEYE", s[13]);
		// The rival just above, the player with rank and score, then the rival just below;
		// HostRun's seed 1 fixes the rivals.
		Assert.StartsWith("mainUI: 2nd | Rival 13 | 80 | 3rd | player | 35 | 5th | Rival 4 | 20", line(s[14], "mainUI:"));
		Assert.Contains("img_trophy3 | img_strip01 | Pass", line(s[14], "mainUI:"));
		Assert.Contains("1 combo", line(s[14], "mainUI:"));
		// The pass line of the first round is 30 of 40.
		Match result = Regex.Match(HostRun.last(output), @"instantRoundResult: PRACTICE (CLEAR|OVER) \| (\d+)(st|nd|rd|th)/40");
		// The expected word comes from the parsed rank: 12th gives CLEAR and 31st gives OVER, so
		// this holds for whatever rank the round gives.
		Assert.Equal(int.Parse(result.Groups[2].Value) <= 30 ? "CLEAR" : "OVER", result.Groups[1].Value);
	}

	[Fact]
	public void emptyJacketReloadsFastWithASpeedLoaderElseOverTheGunTime()
	{
		string six = string.Concat(Enumerable.Repeat(shot, 6));
		// The first six shots end at screen 16, the 0.6 s wait is 17, the second six end at 29,
		// and the waits of 1 s and 2.2 s are 30 and 31.
		string[] s = HostRun.screens(HostRun.run(rookie + six + "wait 0.6\n" + six + "wait 1\nwait 2.2\n"));
		// The mainUI line ends with the speed-loader count, which is 1 at the start of the round.
		Assert.EndsWith("| 1", line(s[4], "mainUI:"));
		Assert.Equal("bulletUI: RELOAD", line(s[16], "bulletUI:"));
		Assert.EndsWith("| 0", line(s[16], "mainUI:"));
		// A full jacket within 0.6 s shows that the speed loader was used for the reload.
		Assert.Equal(6, bullets(s[17]));
		// With no loader left, the reload lasts longer than 1 s but is done 3.2 s after the jacket
		// empties.
		Assert.Contains("RELOAD", line(s[29], "bulletUI:"));
		Assert.Contains("RELOAD", line(s[30], "bulletUI:"));
		Assert.Equal(6, bullets(s[31]));
		Assert.DoesNotContain("RELOAD", s[31]);
	}

	[Fact]
	public void itemsBoostScoreBreakAllPrimaryTargetsAndAddASpeedLoader()
	{
		// The screens are 7 for the x2 item, 9 for the wall hit, 13 and 14 for the grenade and the
		// wall, and 17 to 19 for the third shot, the loader and the last wait.
		string[] s = HostRun.screens(HostRun.run(practice + "wait 4.5\n" + shot + "hit item_x2\nhit bottle\nhit wall\nwait 3\n"
			+ shot + "hit item_genarade\nhit wall\nwait 3\n" + shot + "hit item_speedLoader\nwait 6\n"));
		Assert.Contains("boost2x: x2", s[7]);
		Assert.Contains("messageBoost2x: SCORE x2", s[7]);
		Assert.Contains("comboMessage: +10", s[9]);
		Assert.Contains("sound: explosion", s[13]);
		Assert.Contains("tripleMessage: TRIPLE", s[14]);
		// The leading newline makes only lines that start with the name match.
		Assert.DoesNotContain("\nbottle: ", s[14]);
		Assert.DoesNotContain("\nwindow: ", s[14]);
		// The loader count goes from 3 before the item to 4 after it.
		Assert.EndsWith("| 3", line(s[17], "mainUI:"));
		Assert.Contains("messageSpeedloader: SPEED LOADER +1", s[18]);
		Assert.EndsWith("| 4", line(s[18], "mainUI:"));
		Assert.DoesNotContain("boost2x:", s[19]);
	}

	[Fact]
	public void attackingTargetsDrainLifeUntilTheRoundEnds()
	{
		// The attack gen keeps its amount of cubes: one at first, two once its curve doubles.
		string[] s = HostRun.screens(HostRun.run(rookie + "wait 15\nwait 20\n"));
		// Only lines that start with cube: are counted: two after 15 s, while the main UI is still
		// shown.
		Assert.Equal(2, Regex.Matches(s[5], "\ncube:").Count);
		Assert.Contains("mainUI:", s[5]);
		// By 35 s life is drained, the round result is shown, and the main UI is gone.
		Assert.Contains("lose 0", s[6]);
		Assert.Contains("instantRoundResult:", s[6]);
		Assert.DoesNotContain("mainUI:", s[6]);
	}

	[Fact]
	public void pauseStopsTimeResumesAndExitsToEliminated()
	{
		string[] s = HostRun.screens(HostRun.run(rookie + "wait 1\ntap mainUI buttonAct_pauseMenu\nwait 2\ntap pauseMenu buttonAct_resume\nwait 1\n"
			+ "tap mainUI buttonAct_pauseMenu\ntap pauseMenu buttonAct_exitGame\ntap switchDlg buttonAct_yes\n"));
		Assert.Contains("pauseMenu: PAUSE", s[6]);
		// The timer stays the same through the 2 s wait while paused.
		Assert.Equal(timer(s[6]), timer(s[7]));
		// After resuming, 1 s of waiting takes more than 0.9 off the timer.
		Assert.True(float.Parse(timer(s[9])) < float.Parse(timer(s[7])) - 0.9f);
		Assert.Contains("switchDlg: No | Yes | Quit this round?", s[11]);
		Assert.Contains("eliminated:", s[12]);
		// Quitting a practice round leads to its practice result rather than to the eliminated
		// screen.
		Assert.Contains("practiceResult:", HostRun.last(HostRun.run(practice + "tap mainUI buttonAct_pauseMenu\ntap pauseMenu buttonAct_exitGame\ntap switchDlg buttonAct_yes\n")));
	}
}

/// <summary>
/// The rules a round rests on: when target gens start, and rank against the rivals with the pass line.
/// </summary>
public class PlayRuleTests
{
	static TargetGenPair pair(StartType type, float time, int spec = 0)
	{
		return new TargetGenPair { startType = type, startTime = time, optSpecEntityNum = spec, genEntity = new TargetGenEntity() };
	}

	[Fact]
	public void gensStartPairsByStartTimeOrWhenTheEntityTheyFollowEnds()
	{
		// Pair 0 starts only after 1 s has passed. Pair 1 follows the previous entity's end, and
		// pair 2 follows the end of entity 0.
		TargetGen gen = new TargetGen { genPair = new[] {
			pair(StartType.SinceFromStart, 1), pair(StartType.SinceFromPrevEntityEnd, 0.5f), pair(StartType.SinceFromSpecEntityEnd, 2, 0),
		} };
		gen.init();
		Assert.Null(gen.getNowReadyPair(1));
		Assert.Same(gen.genPair[0], gen.getNowReadyPair(1.1f));
		// The test marks each returned pair active itself, so that getNowReadyPair moves on to the
		// next one.
		gen.genPair[0].IsActived = true;
		Assert.Null(gen.getNowReadyPair(1000));
		gen.targetEntityEndFromProvider(gen.genPair[0].genEntity);
		Assert.Same(gen.genPair[1], gen.getNowReadyPair(1));
		gen.genPair[1].IsActived = true;
		Assert.Null(gen.getNowReadyPair(2));
		Assert.Same(gen.genPair[2], gen.getNowReadyPair(2.1f));
	}

	[Fact]
	public void roundGensFallBackToTheBaseGen()
	{
		// The dictionary is shared static state, so the test works on a copy and puts the original
		// back in finally.
		Dictionary<string, TargetGen> saved = TargetGenContainer.targetGenDictionary;
		TargetGenContainer.targetGenDictionary = new Dictionary<string, TargetGen>(saved);
		try {
			TargetGen plain = new TargetGen { genID = "t_main" }, fifth = new TargetGen { genID = "t_main5" };
			TargetGenContainer.targetGenDictionary["t_main"] = plain;
			TargetGenContainer.targetGenDictionary["t_main5"] = fifth;
			// For round "5", t_main5 wins over t_main, and t_none adds nothing.
			Assert.Same(fifth, TargetGenContainer.getTargetGenList(",t_main,t_none", "5").Single());
			Assert.Same(plain, TargetGenContainer.getTargetGenList(",t_main", "2").Single());
			// A list where no id is found gives null, not an empty list.
			Assert.Null(TargetGenContainer.getTargetGenList(",t_none", "1"));
		}
		finally {
			TargetGenContainer.targetGenDictionary = saved;
		}
	}

	static OppData opp(string name, int score)
	{
		return new OppData { name = name, score = score };
	}

	[Fact]
	public void rankCountsHigherScoresAndNeighboursSkipTies()
	{
		GameData gd = new GameData { oppScoreTable = new List<OppData> { opp("A", 120), opp("B", 90), opp("C", 90), opp("D", 10) } };
		// Rank is 1 plus the number of strictly higher scores: 90 and 100 both rank 2, behind A's
		// 120, and 0 ranks 5.
		Assert.Equal(2, gd.getRank(90));
		Assert.Equal(2, gd.getRank(100));
		Assert.Equal(5, gd.getRank(0));
		Assert.Equal("A", gd.getOppByScoreNear(90, true).name);
		// Neighbours skip equal scores, so the one below 90 is D, not B or C.
		Assert.Equal("D", gd.getOppByScoreNear(90, false).name);
		Assert.Equal("B", gd.getOppByScoreNear(100, false).name);
		Assert.Null(gd.getOppByScoreNear(120, true));
		// This sets the shared singleton's data, which oppDataOrder reads to place "me" at 100
		// between A and B.
		GameControl.Instance.gameData = gd;
		Assert.Equal(new[] { "A", "me", "B", "C", "D" }, GameControl.Instance.oppDataOrder(opp("me", 100), false).Select(o => o.name));
	}
}
