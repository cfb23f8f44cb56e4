// The game's inspector data, as the loading scene would hold it on GameControl: guns, shop items,
// costs, rewards, tournaments, rivals, curves, and the default profile of a first launch.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class GameSetup
{
	public static readonly string[] guns = { "GN01", "GN02", "GN03", "GN04", "GN05", "GN06" };

	/// <summary>
	/// Builds a DCCost of one currency type; the amount goes through the Cost property after
	/// construction, the same pattern upgrade and item follow for Cost and EffectMagnitude.
	/// </summary>
	static DCCost cost(DCCostType type, int value)
	{
		DCCost c = new DCCost { costType = type };
		c.Cost = value;
		return c;
	}

	static UpgradeCost upgrade(DCCostType type, int value, float magnitude)
	{
		UpgradeCost c = new UpgradeCost { costType = type, magnitude = magnitude };
		c.Cost = value;
		return c;
	}

	// Ten upgrade steps, then the entry after the last one (none: "Max").
	static UpgradeCost[] upgradeSteps(int firstCost)
	{
		// For firstCost 100 the ten steps cost 100, 200 … 1000 coins with magnitudes 1.0, 1.1 …
		// 1.9, and index 10 costs nothing with magnitude 2, giving 11 entries.
		return Enumerable.Range(0, 11).Select(i => i < 10
			? upgrade(DCCostType.coin, firstCost * (i + 1), (10 + i) / 10f)
			: upgrade(DCCostType.none, 0, 2f)).ToArray();
	}

	/// <summary>
	/// The id also serves as the item name, the description key (id + "_desc") and the icon path
	/// under Icons/.
	/// </summary>
	static ItemData item(string id, ItemData.EffectType effect, int magnitude, DCCost price, bool isSale)
	{
		ItemData d = new ItemData {
			ID = id, itemName = id, itemDesc = id + "_desc", referencePath = "Icons/" + id,
			isSale = isSale, itemCost = price, effectType = effect,
		};
		d.EffectMagnitude = magnitude;
		return d;
	}

	public static void configure(GameControl gc)
	{
		gc.runMode = GameControl.RunMode.dynamicRun;
		gc.gameData = new GameData();
		// Indexed by gun position, so this array needs one entry per element of guns or the Select
		// below throws.
		int[] loaders = { 6, 6, 8, 8, 10, 12 };
		int[] coinPrices = { 0, 5000, 12000 };
		int[] bucksPrices = { 50, 120, 250 };
		// Each stat follows the gun's index i: GN03 (i = 2) gets reload speed 2.6, power 70, 8
		// loaders, 1 extra speed loader by integer division, and first upgrade costs of 300 and
		// 450.
		gc.gunProperty = guns.Select((id, i) => new GunProperty {
			id = id, reloadBasicSpeed = 3f - 0.2f * i, bulletBasicPower = 50 + 10 * i,
			bulletLoaders = loaders[i], additionalSpeedloader = i / 2,
			reloadCost = upgradeSteps(100 * (i + 1)), bulletCost = upgradeSteps(150 * (i + 1)),
		}).ToArray();

		// Guns 0 to 2 cost coins and guns 3 to 5 cost bucks, so GN05 (i = 4) costs 120 bucks; only
		// GN01 has isSale false, at 0 coins.
		List<ItemData> items = guns.Select((id, i) => item(id, ItemData.EffectType.itemGet, 1,
			i < 3 ? cost(DCCostType.coin, coinPrices[i]) : cost(DCCostType.bucks, bucksPrices[i - 3]), i > 0)).ToList();
		int[] coinPacks = { 1000, 3000, 7000, 16000 }, coinPackBucks = { 10, 25, 50, 100 };
		int[] bucksPacks = { 10, 35, 65, 150 }, bucksPackCents = { 99, 299, 499, 999 };
		// Coin packs are bought with bucks and bucks packs with cash: CN02 gives 3000 coins for 25
		// bucks, BK02 gives 35 bucks for 299 cash units.
		for (int i = 0; i < 4; ++i) {
			items.Add(item("CN0" + (i + 1), ItemData.EffectType.coinIncrease, coinPacks[i], cost(DCCostType.bucks, coinPackBucks[i]), true));
			items.Add(item("BK0" + (i + 1), ItemData.EffectType.bucksIncrease, bucksPacks[i], cost(DCCostType.cash, bucksPackCents[i]), false));
		}
		gc.itemData = items.ToArray();

		gc.retrySeasonCost = new[] { cost(DCCostType.coin, 1000), cost(DCCostType.coin, 2000), cost(DCCostType.bucks, 20) };
		gc.retryRoundCost = new[] { 200, 300, 400, 500, 600 }.Select(c => cost(DCCostType.coin, c)).ToArray();
		// Season restart: the share of the score kept (percent), for a cost.
		gc.seasonRestartCost = new[] {
			upgrade(DCCostType.coin, 0, 0f), upgrade(DCCostType.coin, 2000, 30f),
			upgrade(DCCostType.bucks, 20, 50f), upgrade(DCCostType.bucks, 50, 80f),
		};

		int[] participants = { 40, 30, 20, 10, 5 };
		string[] names = { "tournament_rookie", "tournament_senior", "tournament_amateur", "tournament_national", "tournament_practice" };
		// For senior (t = 1) bonusCoin is 200, bucksPrize is 60, 40, 20, 0, 0 and coinPrize runs
		// 5000 down to 1000; both arrays have participants[4] = 5 entries.
		gc.rewardData = new RewardData {
			roundClearPrize = new[] { 500, 400, 300, 250, 200, 150, 120, 100, 80, 50 },
			roundClearLine = new[] { 30, 20, 10, 5, 3 },
			roundParticipant = participants,
			tournamentData = names.Select((n, t) => new TournamentData {
				name = n, bonusCoin = 100 * (t + 1),
				bucksPrize = Enumerable.Range(0, participants[4]).Select(r => r < 3 ? (3 - r) * 10 * (t + 1) : 0).ToArray(),
				coinPrize = Enumerable.Range(0, participants[4]).Select(r => (participants[4] - r) * 500 * (t + 1)).ToArray(),
			}).ToList(),
		};

		// Enough rivals for the largest round.
		gc.oppList = Enumerable.Range(1, participants[0] - 1).Select(i => new OppData {
			name = "Rival " + i, isSpecialist = i % 5 == 0,
		}).ToList();
		// Leveling rises from 0 at time 1 to 1 at time 10; the round curve from 0 at time 0 to 1
		// at time 4.
		gc.oppLevelingCurve = new AnimationCurve(new Keyframe(1, 0), new Keyframe(10, 1));
		gc.oppLevelRoundCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(4, 1));
	}

	/// <summary>
	/// The profile of a first launch, its numbers encoded as the saved file holds them.
	/// </summary>
	public static UserData defaultProfile()
	{
		// Counts pass through DCUtility.encryptInt before storage; GN01, the gun priced at 0
		// coins, starts purchased and equipped.
		UserData ud = new UserData {
			enableMusic = true, enableSound = true, languageName = "English", controlSensitive = 0,
			flagList = new List<string>(), controlType = DCControlType.screenControl,
			bucksNum = DCUtility.encryptInt(20), coinNum = DCUtility.encryptInt(3000),
			speedLoaderNum = DCUtility.encryptInt(1),
			purchasedItem = new List<string> { "GN01" }, currentEquip = new List<string> { "GN01" },
			checkPoint = Enumerable.Range(0, 5).Select(t => {
				// Five checkpoints, one per tournament entry; indices 1 to 3 start locked, 0 and 4
				// start open.
				CheckPointData cp = new CheckPointData { isLocked = t > 0 && t < 4 };
				cp.SeasonNum = 1;
				return cp;
			}).ToList(),
			gunUpgradeData = new List<GunUpgradeData>(),
		};
		return ud;
	}
}
