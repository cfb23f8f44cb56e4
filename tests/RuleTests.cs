/*
 * Exercises the game's rule classes directly in the test process instead of through a host script:
 * encryption round trips, cost strings and sale prices, range ratios, ordinal strings, stage
 * target-set markup, the menu layer stack, scaled-time timers, and spending credit against the
 * in-memory copy. Several tests write shared static state such as
 * StageDataContainer.stageDataList, DCObjectProvider.Instance, GameControl.Instance and
 * Time.timeScale, and each one sets that state up itself before asserting.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on, through the game's own classes in this process.
/// </summary>
public class RuleTests
{
	[Fact]
	public void encodingIsExactAndKeepsZeroAndFiniteness()
	{
		// Both int extremes are included, so the round trip has to be exact across the whole range
		// and not only for small values.
		foreach (int v in new[] { 0, 1, -1, 5000, int.MaxValue, int.MinValue }) {
			Assert.Equal(v, DCUtility.decryptInt(DCUtility.encryptInt(v)));
		}
		// Each value has to come back exactly equal, and the encrypted form itself has to stay
		// finite, so a stored float never becomes NaN or infinity.
		foreach (float v in new[] { 0f, 1.5f, -3.25f, 1e-30f, float.MaxValue }) {
			Assert.Equal(v, DCUtility.decryptFloat(DCUtility.encryptFloat(v)));
			Assert.True(float.IsFinite(DCUtility.encryptFloat(v)));
		}
		foreach (double v in new[] { 0.0, 2.5, -1e300, 41000.125 }) {
			Assert.Equal(v, DCUtility.decryptDouble(DCUtility.encryptDouble(v)));
			Assert.True(double.IsFinite(DCUtility.encryptDouble(v)));
		}
		// Zero encrypts to zero, so zero reads back as zero whether or not it has been encrypted;
		// 5000 shows that other values do change.
		Assert.Equal(0, DCUtility.encryptInt(0));
		Assert.Equal(0f, DCUtility.encryptFloat(0f));
		Assert.NotEqual(5000, DCUtility.encryptInt(5000));
	}

	/// <summary>
	/// The type is set in the initializer and the amount goes through the Cost property afterwards,
	/// so the value passes through the property setter.
	/// </summary>
	static DCCost cost(DCCostType type, int value)
	{
		DCCost c = new DCCost { costType = type };
		c.Cost = value;
		return c;
	}

	[Fact]
	public void costStringsPerTypeAndSale()
	{
		// Each type has its own form: coin and bucks amounts get their prefix, cash is in cents
		// (99 becomes $0.99), and type none reads Max.
		Assert.Equal("(c)1500", cost(DCCostType.coin, 1500).getCostString());
		Assert.Equal("(b)20", cost(DCCostType.bucks, 20).getCostString());
		Assert.Equal("$0.99", cost(DCCostType.cash, 99).getCostString());
		Assert.Equal("Max", cost(DCCostType.none, 0).getCostString());
		// 30% off 5000 coins gives 3500. With the flag set, 30% off 999 cents is 699.3, which
		// shows as $6.99.
		Assert.Equal("(c)3500", cost(DCCostType.coin, 5000).getSaledCostString(30, false));
		Assert.Equal("$6.99", cost(DCCostType.cash, 999).getSaledCostString(30, true));
	}

	[Fact]
	public void rangeRatioInterpolatesAndClamps()
	{
		// The ratio runs linearly from 1 at 0 to 150/100 = 1.5 at 10, so at 2 it is 1 + 0.5 × 2/10
		// = 1.2.
		DCRangeValue r = new DCRangeValue(100, 200, 100, 150, 0, 10);
		Assert.Equal(1f, r.getCurrentRatio(0));
		Assert.Equal(1.2f, r.getCurrentRatio(2), 4);
		Assert.Equal(1.5f, r.getCurrentRatio(10));
		// A range that is zero wide, with equal ends, yields 1 even for 7, which lies outside it.
		Assert.Equal(1f, new DCRangeValue(100, 100, 100, 100, 0, 0).getCurrentRatio(7));
	}

	[Fact]
	public void ordinalsAndPrefixes()
	{
		// 11th and 12th take th even though they end in 1 and 2, while 21st and 102nd follow their
		// last digit.
		Assert.Equal("1st 2nd 3rd 4th 11th 12th 21st 102nd",
			string.Join(" ", System.Array.ConvertAll(new[] { 1, 2, 3, 4, 11, 12, 21, 102 }, n => DCUtility.getNumberSeqString(n, true))));
		Assert.Equal("[ffee55]3[-][ffffff]rd[-]", DCUtility.getNumberSeqString(3, "ffee55", "ffffff", false));
		Assert.Equal("GN", DCUtility.getPreFixOfNumberdString("GN03"));
	}

	static StageData stage(string range, string set, StageDataControl control)
	{
		// Every stage built here carries the rookie tag, so lookups filtered by tag see these rows
		// and skip the senior row added below.
		return new StageData { stageRange = range, targetSetString = set, tControl = control, tag = "rookie" };
	}

	[Fact]
	public void stageMarkupAddsOnlyAndSubtracts()
	{
		// The game's static list is cleared before and after the test, so these rows don't carry
		// over into other tests that read it.
		List<StageData> list = StageDataContainer.stageDataList;
		list.Clear();
		list.Add(stage("1-", "a", StageDataControl.addData));
		list.Add(stage("2-", "b,c", StageDataControl.addData));
		list.Add(stage("3", "b", StageDataControl.subtractData));
		list.Add(stage("5", "z", StageDataControl.only));
		list.Add(new StageData { stageRange = "3", targetSetString = "c", tControl = StageDataControl.subtractData, tag = "senior" });
		// Trace: stage 1 gets a from "1-". Stage 2 adds b and c from "2-". Stage 3 filtered to
		// rookie subtracts b and leaves ,a,c. Unfiltered stage 3 also applies the senior row's
		// minus c and leaves ,a. The only row at stage 5 gives plain z, and no senior row covers
		// stage 4, which gives null.
		Assert.Equal(",a", StageDataContainer.getTargetSetMarkupString(1));
		Assert.Equal(",a,b,c", StageDataContainer.getTargetSetMarkupString(2));
		Assert.Equal(",a,c", StageDataContainer.getTargetSetMarkupString(3, "rookie"));
		Assert.Equal(",a", StageDataContainer.getTargetSetMarkupString(3));
		Assert.Equal("z", StageDataContainer.getTargetSetMarkupString(5));
		Assert.Null(StageDataContainer.getTargetSetMarkupString(4, "senior"));
		Assert.Equal("a,c", DCUtility.parseMarkupStringToCodeString(",a, c,"));
		list.Clear();
	}

	static DCObject menu(DCObjectType type)
	{
		// Each menu is registered with the provider and starts inactive, so its started state
		// comes only from the layer calls in the test.
		DCObject o = new GameObject(type.ToString()).AddComponent<DCObject>();
		o.objectType = type;
		o.gameObject.SetActive(false);
		DCObjectProvider.Instance.objectList.Add(o);
		return o;
	}

	[Fact]
	public void layerStackAsMenusUseIt()
	{
		new GameObject("provider").AddComponent<DCObjectProvider>();
		GameControl.Instance.layer = new DCLayer();
		DCObject title = menu(DCObjectType.titleMenu), credit = menu(DCObjectType.credit);
		DCObject option = menu(DCObjectType.optionMenu), help = menu(DCObjectType.help);
		title.startup();
		GameControl.Instance.layer.addObjectType(DCObjectType.titleMenu);
		UIMenuControl.appendMenu(DCObjectType.credit);

		// The first pop stops both title and credit and starts options. The second pop stops
		// options and starts help, which makes the layer size 2.
		UIMenuControl.popMenu(DCObjectType.optionMenu);
		Assert.False(title.isStarted || credit.isStarted);
		Assert.True(option.isStarted);
		UIMenuControl.popMenu(DCObjectType.help);
		Assert.Equal(2, GameControl.Instance.layer.layerSize);
		Assert.True(help.isStarted && !option.isStarted);

		// Each outMenu restarts the menu under the top one. The last outMenu brings back both
		// title and credit and leaves a layer size of 0.
		UIMenuControl.outMenu();
		Assert.True(option.isStarted && !help.isStarted);
		UIMenuControl.outMenu();
		Assert.True(title.isStarted && credit.isStarted && !option.isStarted);
		Assert.Equal(0, GameControl.Instance.layer.layerSize);
	}

	[Fact]
	public void timersStepOnScaledTime()
	{
		GameObject go = new GameObject("timer");
		List<int> steps = new List<int>();
		bool waited = false, counted = false;
		// The wait should fire after 0.5 s. The count runs from 10 to 0 over 1 s in 5 steps,
		// reporting 8, 6, 4, 2 and 0.
		DCAnimation.addWaitAnim(go, 0.5f, () => waited = true);
		DCAnimation.addCountAnim(go, 10, 0, 5, 1f, n => steps.Add(n), () => counted = true);
		// With timeScale at 0, sixty frames move neither timer: no step is reported and the full
		// 0.5 s remains.
		Time.timeScale = 0;
		for (int i = 0; i < 60; ++i) Engine.Frame();
		Assert.Empty(steps);
		Assert.Equal(0.5f, DCAnimation.getWaitAnimsRemainDuration(go), 3);
		Time.timeScale = 1;
		// At scale 1, 18 frames get past the 0.5 s wait but not the 1 s count, and 15 more frames
		// finish the count.
		for (int i = 0; i < 18; ++i) Engine.Frame();
		Assert.True(waited);
		Assert.False(counted);
		for (int i = 0; i < 15; ++i) Engine.Frame();
		Assert.Equal(new[] { 8, 6, 4, 2, 0 }, steps);
		Assert.True(counted);
	}

	[Fact]
	public void creditRulesAndTamperCheck()
	{
		GameControl gc = GameControl.Instance;
		// The saved fields hold encrypted amounts, and memoryData is given the same 5 bucks and
		// 300 coins.
		UserData ud = new UserData { coinNum = DCUtility.encryptInt(300), bucksNum = DCUtility.encryptInt(5) };
		gc.userData = ud;
		gc.memoryData = new MemoryData(0, 5, 300);

		Assert.True(ud.isExistCredit(cost(DCCostType.coin, 300)));
		Assert.False(ud.isExistCredit(cost(DCCostType.bucks, 6)));
		// A cash cost counts as affordable even though the data holds no cash balance.
		Assert.True(ud.isExistCredit(cost(DCCostType.cash, 999)));
		// Spending 100 of the 300 coins leaves 200. A failed bucks spend returns false and leaves
		// 5.
		Assert.True(ud.consumeCredit(cost(DCCostType.coin, 100)));
		Assert.Equal(200, ud.CoinNum);
		Assert.False(ud.consumeCredit(cost(DCCostType.bucks, 6)));
		Assert.Equal(5, ud.BucksNum);

		// A saved value changed behind the game's back is put back from memory.
		ud.coinNum = DCUtility.encryptInt(999999);
		// Reading CoinNum returns the memory amount and also rewrites the saved field, so the raw
		// decrypt afterwards gives 200 as well.
		Assert.Equal(200, ud.CoinNum);
		Assert.Equal(200, DCUtility.decryptInt(ud.coinNum));
	}
}
