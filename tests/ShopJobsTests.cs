/*
 * Drives the shop through the host's scripted runs and checks the text printed for each screen:
 * tab browsing and paging, buying with bucks or coins, cash purchases handed to billing,
 * equipping, upgrades up to Max, and sale prices. Each test builds a command script, HostRun.run
 * executes it, and HostRun.screens splits the output so that s[i] is the screen after the i-th
 * command, counting from zero. The sale test also starts a separate date-server process and passes
 * its address to the run as a proxy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

/// <summary>
/// The shop, opened from the title and the credit display, through the host's scene.
/// </summary>
public class ShopJobsTests
{
	/// <summary>
	/// Taps buy on the first cash slot and then confirms. On the coin tab this buys the Coin Pouch
	/// for 10 bucks, taking 20 | 3000 to 10 | 4000. On the bucks tab it is the $0.99 Bucks Pouch.
	/// </summary>
	const string pouch = "tap shop/cash/cashSlot0 buttonAct_buy\ntap shopConfirmDlg buttonAct_buy\n";

	[Fact]
	public void browseTabsAndWrappingPages()
	{
		// nextItem and prevItem wrap around the bucks list instead of stopping at its ends. The
		// credit bar's coin button then opens the coin tab directly, and close returns to the
		// title (s[7]).
		string[] s = HostRun.screens(HostRun.run("tap titleMenu buttonAct_Shop\ntap shop buttonAct_nextItem\ntap shop buttonAct_nextItem\n"
			+ "tap shop buttonAct_prevItem\ntap shop tabAct_gun\ntap shop buttonAct_prevItem\ntap credit buttonAct_coinBuy\ntap shop buttonAct_close\n"));
		// The credit line prints bucks first and coins second; 20 | 3000 is the starting profile.
		Assert.Contains("credit: 20 | 3000\nshop: Get Bucks | Bucks Pouch | $0.99 | A small pack of bucks. | Bucks Bag | $2.99", s[0]);
		Assert.Contains("shop: Get Bucks | Bucks Vault | $9.99 | The biggest pack of bucks.\n", s[1]);
		Assert.Contains("shop: Get Bucks | Bucks Pouch", s[2]);
		Assert.Contains("shop: Get Bucks | Bucks Bag", s[3]);
		Assert.Contains("shop: Starter Revolver | (c)100 | (c)150 | Reload Speed x1.0 | Bullet Power x1.0 | Equipped", s[4]);
		Assert.Contains("shop: Outlaw | (b)50", s[5]);
		Assert.Contains("shop: Get Coins | Coin Pouch | (b)10", s[6]);
		Assert.Contains("titleMenu: Rookie tournament", s[7]);
	}

	[Fact]
	public void buyWithBucksOrCoinsAndNotEnoughOffersTheRightTab()
	{
		// After the pouch, 10 bucks are left, which is too few for cash slot 1, so Yes on that
		// dialog opens the bucks tab. Gun slot 2 costs more than the 4000 coins, so Yes there
		// opens the coin tab.
		string[] s = HostRun.screens(HostRun.run("tap credit buttonAct_coinBuy\n" + pouch + "tap shop/cash/cashSlot1 buttonAct_buy\n"
			+ "tap switchDlg buttonAct_yes\ntap shop tabAct_gun\ntap shop/guns/gunSlot2 buttonAct_buy\ntap switchDlg buttonAct_yes\n"));
		Assert.Contains("shopConfirmDlg: Coin Pouch | (b)10 | A purchase cannot be undone.", s[1]);
		Assert.Contains("credit: 10 | 4000", s[2]);
		Assert.Contains("switchDlg: No | Yes | Not enough bucks. Get more bucks?", s[3]);
		Assert.Contains("shop: Get Bucks", s[4]);
		Assert.Contains("switchDlg: No | Yes | Not enough coins. Get more coins?", s[6]);
		Assert.Contains("shop: Get Coins", s[7]);
	}

	[Fact]
	public void cashPurchaseGoesToBillingUnpaid()
	{
		// A cash item goes to billing, which logs the item code as unpaid. Cancelling the dialog
		// leaves the starting 20 bucks and 3000 coins.
		string output = HostRun.run("tap credit buttonAct_bucksBuy\n" + pouch + "tap shopConfirmDlg buttonAct_cancel\n");
		Assert.Contains("shopConfirmDlg: Bucks Pouch | $0.99", output);
		Assert.Contains("Billing: buyItem bk01 (unpaid)", output);
		Assert.Contains("credit: 20 | 3000", HostRun.last(output));
	}

	[Fact]
	public void boughtGunIsEquippedAndEquipChangesTheTitleGun()
	{
		// Two coin pouches make the Ranger's 5000 coins.
		string[] s = HostRun.screens(HostRun.run("tap credit buttonAct_coinBuy\n" + pouch + pouch + "tap shop tabAct_gun\n"
			+ "tap shop/guns/gunSlot1 buttonAct_buy\ntap shopConfirmDlg buttonAct_buy\ntap shop buttonAct_close\n"
			+ "tap titleMenu buttonAct_Shop\ntap shop/guns/gunSlot0 buttonAct_buy\ntap shop buttonAct_close\n"));
		// 3000 coins plus two pouches make 5000, and the pouches use all 20 bucks. The Ranger then
		// takes the 5000 coins, which leaves 0 | 0. The new gun shows Equipped and the revolver
		// shows Equip.
		Assert.Contains("credit: 0 | 0", s[7]);
		Assert.Contains("Equip | A plain six-shooter to begin with. | Ranger | (c)200 | (c)300 | Reload Speed x1.0 | Bullet Power x1.0 | Equipped", s[7]);
		// The title shows the equipped gun by name. Tapping buy on the revolver, which is already
		// owned, equips it again straight away with no confirm dialog in the script (s[10]), and
		// the title follows (s[11]).
		Assert.Contains("titleMenu: Rookie tournament : #- | Ranger", s[8]);
		Assert.Contains("Equipped | A plain six-shooter to begin with. | Ranger | (c)200 | (c)300 | Reload Speed x1.0 | Bullet Power x1.0 | Equip |", s[10]);
		Assert.Contains("titleMenu: Rookie tournament : #- | Starter Revolver", s[11]);
	}

	[Fact]
	public void upgradeStepsUpToMax()
	{
		const string reload = "tap shop/guns/gunSlot0 buttonAct_upgradeReloadSpeed\n", confirm = "tap upgradeConfirmDlg buttonAct_upgrade\n";
		// 3000 coins: bullet power once (150) and reload seven times (2800) leave 50; the review
		// reward's 10000 coins then pay the last three reload steps.
		string output = HostRun.run("tap titleMenu buttonAct_replaceGun\ntap shop/guns/gunSlot1 buttonAct_upgradeReloadSpeed\n"
			+ "tap switchDlg buttonAct_ok\ntap shop/guns/gunSlot0 buttonAct_upgradeBulletPower\n" + confirm
			+ string.Concat(Enumerable.Repeat(reload + confirm, 7)) + reload + "tap switchDlg buttonAct_no\ntap shop buttonAct_close\n"
			+ "tap titleMenu buttonAct_Start\nwait 1\ntap selectTournament buttonAct_prev\ntap reviewReward buttonAct_OK\n"
			+ "tap titleMenu buttonAct_replaceGun\n" + string.Concat(Enumerable.Repeat(reload + confirm, 3)) + reload);
		string[] s = HostRun.screens(output);
		// Trying to upgrade the unowned gun in slot 1 shows only an OK dialog. The first confirm
		// offers bullet power for 150, going from 1.0x to 1.1x.
		Assert.Contains("switchDlg: OK | Buy this gun first to upgrade it.", s[1]);
		Assert.Contains("upgradeConfirmDlg: BULLET POWER | (c)150 | 1.1x", s[3]);
		Assert.Contains("Starter Revolver | (c)100 | (c)300 | Reload Speed x1.0 | Bullet Power x1.1", s[4]);
		// s[19] is the eighth reload tap. After 150 + 2800 only 50 coins remain, which is too few.
		Assert.Contains("credit: 20 | 50\nswitchDlg: No | Yes | Not enough coins.", s[19]);
		Assert.Contains("upgradeConfirmDlg: RELOAD SPEED | (c)1000 | 2x", output);
		string last = HostRun.last(output);
		// 50 plus the review reward's 10000 makes 10050. The last three steps, the final one at
		// 1000, cost 2700 and leave 7350. The extra reload tap after that finds Max and opens no
		// confirm dialog.
		Assert.Contains("credit: 20 | 7350\nshop: Starter Revolver | Max | (c)300 | Reload Speed x2.0 | Bullet Power x1.1", last);
		Assert.DoesNotContain("upgradeConfirmDlg", last);
	}

	[Fact]
	public void saleOnlyWhileTheDateServerAnswersAnEarlierDate()
	{
		// The same script runs three ways: with the server answering a fixed earlier date, with
		// the server answering today's date, and with no proxy at all. Only the first way shows
		// sale prices: the pouch drops from 10 to 7 bucks (20 − 7 = 13), and the Ranger drops from
		// 5000 to 3500 coins.
		const string script = "wait 1\ntap credit buttonAct_coinBuy\n" + pouch + "tap shop tabAct_gun\n";
		string sale = withDateServer("2014-10-15", proxy => HostRun.run(script, null, proxy));
		Assert.Contains("shop: SALE | Get Coins | Coin Pouch | (b)7 |", sale);
		Assert.Contains("shopConfirmDlg: Coin Pouch | SALE | (b)7", sale);
		Assert.Contains("credit: 13 | 4000", sale);
		Assert.Contains("Ranger | (c)3500 | SALE", sale);
		foreach (string plain in new[] { withDateServer(null, proxy => HostRun.run(script, null, proxy)), HostRun.run(script) }) {
			Assert.DoesNotContain("SALE", plain);
			Assert.Contains("credit: 10 | 4000", plain);
			Assert.Contains("Ranger | (c)5000", plain);
		}
	}

	/// <summary>
	/// Runs the date server on a free loopback port (with the date, or today's when null) while
	/// run gets its proxy setting.
	/// </summary>
	static string withDateServer(string date, Func<string, string> run)
	{
		// Binding port 0 lets the system choose a free loopback port. The listener is then
		// stopped, so the server can take that port number.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		// Runs DateServer.dll from the test output folder under dotnet, passing the port and, only
		// when one is given, the date.
		ProcessStartInfo psi = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
		psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "DateServer.dll"));
		psi.ArgumentList.Add(port.ToString());
		if (date != null) psi.ArgumentList.Add(date);
		using (Process server = Process.Start(psi)) {
			try {
				// Reads the server's output until a line contains listening, so the run starts
				// only after the server reports that it is ready.
				while (!server.StandardOutput.ReadLine().Contains("listening")) { }
				return run("http://127.0.0.1:" + port);
			}
			finally {
				// The finally block kills the server whether the run returns or throws, and the
				// using block then disposes the process object.
				server.Kill();
			}
		}
	}
}
