/*
 * Launches the host and checks the title screen and the menus reached from it: loading and the
 * sign-in event, option changes kept across runs, help paging, statistics, the back key's exit
 * menu and the sign-in service buttons. Tests that must see saved settings run the host twice on
 * one folder from HostRun.newDataDir. The other tests run without a data folder.
 */
using Xunit;

/// <summary>
/// Launch to the title and what the title offers, through the host's scene.
/// </summary>
public class TitleJobsTests
{
	[Fact]
	public void launchShowsLoadingThenTitle()
	{
		// An empty script only launches: the loading page and a failed-authentication event appear
		// before the title shows 20 bucks and 3000 coins.
		string output = HostRun.run("");
		Assert.Contains("loadingPage: Loading : 0%", output);
		Assert.Contains("authenticationFailedEvent", output);
		string title = HostRun.last(output);
		Assert.Contains("titleMenu: Rookie tournament : #- | Starter Revolver", title);
		Assert.Contains("credit: 20 | 3000", title);
		Assert.Contains("bgm: volume 1", title);
	}

	[Fact]
	public void profileSurvivesRestart()
	{
		string data = HostRun.newDataDir();
		// The first run turns sound off and closes the menu. The second run on the same folder
		// opens options and still reads Off.
		HostRun.run("tap titleMenu buttonAct_option\ntap optionMenu buttonAct_sound\ntap optionMenu buttonAct_close\n", data);
		string second = HostRun.run("tap titleMenu buttonAct_option\n", data);
		Assert.Contains("Sound : Off", HostRun.last(second));
	}

	[Fact]
	public void optionsChangeAndCloseSaves()
	{
		string data = HostRun.newDataDir();
		// The slider at 0.8 changes the shown value from 0 to 60. The language tap switches the
		// text to Korean, which shows in the title's gun name and in the options reopened in a
		// later run. Music off removes the bgm volume line from the title.
		string output = HostRun.run("tap titleMenu buttonAct_option\ntap optionMenu buttonAct_bgm\ntap optionMenu buttonAct_control\n"
			+ "slide optionMenu/sensitiveSlider 0.8\ntap optionMenu buttonAct_language\ntap optionMenu buttonAct_close\n", data);
		Assert.Contains("Music : Off | 0 | Control : Tilt", output);
		Assert.Contains("Music : Off | 60 | Control : Tilt", output);
		string title = HostRun.last(output);
		Assert.Contains("스타터 리볼버", title);
		Assert.DoesNotContain("bgm: volume 1", title);
		Assert.Contains("optionMenu: 언어 : 한국어 | 사운드 : 켬 | 배경음악 : 끔 | 60 |", HostRun.last(HostRun.run("tap titleMenu buttonAct_option\n", data)));
	}

	[Fact]
	public void helpPagesWrapAndCloseReturnsToOptions()
	{
		// Prev on the first page wraps to page 5, and next then wraps back to page 1. Closing help
		// returns to the options menu, not to the title.
		string output = HostRun.run("tap titleMenu buttonAct_option\ntap optionMenu buttonAct_help\ntap help buttonAct_prev\nshow\n"
			+ "tap help buttonAct_next\nshow\ntap help buttonAct_close\n");
		Assert.Contains("help: Page 5", output);
		Assert.Contains("help: Page 1", output);
		Assert.Contains("optionMenu: Language : English", HostRun.last(output));
	}

	[Fact]
	public void gameStatisticsShowsUnlockedAndLocked()
	{
		// A fresh profile shows season 1, zero score, no medals and the later tournaments locked.
		string output = HostRun.run("tap titleMenu buttonAct_gameStat\nshow\ntap gameStat buttonAct_back\n");
		Assert.Contains("gameStat: Season : 1 / 100 | Total Score : 0 | 1st : 0  2nd : 0  3rd : 0 | LOCKED | LOCKED | LOCKED", output);
		Assert.Contains("titleMenu:", HostRun.last(output));
	}

	[Fact]
	public void backKeyOpensExitMenu()
	{
		// Cancel closes the exit menu and shows the title again. The second escape followed by
		// exit ends the run in Application.Quit.
		string output = HostRun.run("key escape\ntap exitMenu buttonAct_cancel\nkey escape\ntap exitMenu buttonAct_exit\n");
		Assert.Contains("exitMenu:", HostRun.after(output, "key escape"));
		string cancelled = HostRun.after(output, "tap exitMenu buttonAct_cancel");
		Assert.DoesNotContain("exitMenu:", cancelled);
		Assert.Contains("titleMenu:", cancelled);
		Assert.Contains("Application.Quit", HostRun.last(output));
	}

	[Fact]
	public void playGamesButtonsAskTheSignInService()
	{
		// Both buttons are logged as calls to the sign-in service even though authentication
		// failed at launch.
		string output = HostRun.run("tap titleMenu buttonAct_GlobalRank\ntap titleMenu buttonAct_achievement\n");
		Assert.Contains("PlayGames: showLeaderboards", output);
		Assert.Contains("PlayGames: showAchievements", output);
	}
}
