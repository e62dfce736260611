// Jobs 12-15: quarry mines, research lab, tap multiplier and offline earnings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Mine index m runs from dirt (0) to diamond (5), and mine m pays every 5 &lt;&lt; m seconds: 5,
/// 10, 20, 40, 80 and 160 s.
/// </summary>
public class QuarryTests
{
	static readonly string[] Mines = { "Dirt", "Coal", "Copper", "Silver", "Gold", "Diamond" };
	/// <summary>
	/// Each name is joined to "buy" to make the lab's button method, such as
	/// "Research_Lab_Manager.buyGnomeBoost".
	/// </summary>
	static readonly string[] Researches = { "OfflineDigger", "SpecialBlockBoost", "AutoGenerator", "GnomeBoost", "TapMultiplierFirst", "TapMultiplier", "OfflineMines", "AllDiamondMines", "PriceReduction" };

	static string Tab(GameHost host, int mine, string part)
	{
		// For example, mine 2 and part "Cost" name the object "Mine_Controller.tabCopperMineCost".
		return host.Text("Mine_Controller.tab" + Mines[mine] + "Mine" + part);
	}

	/// <summary>Rewrites the save's quit time through Save_Load's own struct, as if the player left that long ago.</summary>
	static void QuitTimeBack(string dir, long seconds)
	{
		// The file is read, changed and written back under the same name, so the next start sees a
		// quit time that many seconds earlier.
		Save_Load.saveDataDirtIncTwo save = Play.ReadFile(dir);
		save.lastQuitTime -= seconds;
		Play.WriteFile(dir, "DirtTwoData.dat", save);
	}

	[Fact]
	public void MinesAreBuiltOnceAndTenAtATimeAndEachPaysItsYieldEveryPeriod()
	{
		// 1e13 is far more than the six first builds cost together, about 2.36e9.
		GameHost host = Play.Started(1e13);
		Game_Controller gc = host.Get<Game_Controller>();
		Mine_Controller mc = host.Get<Mine_Controller>();
		// The three arrays hold, per mine, the first build's cost, the yield at level 1 and the
		// tab's cost for the next level.
		double[] costs = { 1640, 64000, 1.5e6, 1.95e7, 2.37e8, 2.1e9 };
		string[] yields = { "110", "2,120", "35,360", "428,640", "6,302,560", "412,790,400" };
		string[] next = { "2,382.91", "91,416.89", "2,112,332.00", "27,165,173.63", "323,187,506.75", "2.83b" };
		double[] built = new double[6];
		for (int m = 0; m < 6; m++)
		{
			double dirt = gc.dirt;
			host.Click("Mine_Controller.Upgrade" + Mines[m] + "Mine");
			// The build time seeds the list of payment times, so the first interval is measured
			// from the build.
			built[m] = Engine.time;
			Assert.Equal(dirt - costs[m], gc.dirt);
			Assert.EndsWith("mine upgraded!", Play.Announced(host), StringComparison.OrdinalIgnoreCase);
			Assert.Equal("lvl. 1", host.Text("Mine_Controller." + Mines[m].ToLower() + "MineLevel"));
			// The period is 5 << m, so for the silver mine (m = 3) the text reads "per 40s".
			Assert.Equal("Generating <color=blue>" + yields[m] + "</color> Dirt per <color=blue>" + (5 << m) + "s</color>", host.Text("Mine_Controller." + Mines[m].ToLower() + "MineDPS"));
			Assert.Equal("Lvl. 1", Tab(host, m, "Level"));
			Assert.Equal("Cost: " + next[m], Tab(host, m, "Cost"));
			// Each mine's field is found by name through reflection, and its build button is
			// expected to be hidden once the mine is built.
			Assert.False(((GameObject)typeof(Mine_Controller).GetField(Mines[m].ToLower() + "MineButton").GetValue(mc)).activeSelf);
		}

		// Each frame's gain splits into the mines that paid: every yield exceeds all smaller ones together.
		double[] amounts = yields.Select(y => double.Parse(y.Replace(",", ""))).ToArray();
		// Each list starts with its mine's build time, so successive differences are payment
		// intervals.
		List<double>[] paid = Enumerable.Range(0, 6).Select(i => new List<double> { built[i] }).ToArray();
		// 162 s at 30 frames a second.
		for (int f = 0; f < 162 * 30; f++)
		{
			double dirt = gc.dirt;
			host.Wait(1 / 30f);
			double gain = gc.dirt - dirt;
			// Going from the largest yield down lets one frame's gain be split uniquely into the
			// mines that paid in it.
			for (int m = 5; m >= 0; m--)
			{
				if (gain >= amounts[m])
				{
					gain -= amounts[m];
					paid[m].Add(Engine.time);
				}
			}
			// Anything left over would be dirt from some other source, so the gain must split into
			// yields exactly.
			Assert.Equal(0, gain);
		}
		for (int m = 0; m < 6; m++)
		{
			// Integer division gives the expected count: 162 / 5 = 32 payments for the dirt mine,
			// and 162 / 160 = 1 for the diamond mine.
			Assert.Equal(162 / (5 << m), paid[m].Count - 1);
			for (int i = 1; i < paid[m].Count; i++)
			{
				// Each payment must arrive within 0.1 s of the mine's period.
				Assert.InRange(paid[m][i] - paid[m][i - 1], (5 << m) - 0.1, (5 << m) + 0.1);
			}
		}

		for (int m = 0; m < 6; m++)
		{
			// The ten-at-a-time button takes each mine from level 1 to 11.
			host.Click("Mine_Controller.Upgrade" + Mines[m] + "MineTen");
			Assert.Equal("Upgraded 10!", Play.Announced(host));
			Assert.Equal("Lvl. 11", Tab(host, m, "Level"));
		}
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void WithoutTheDirtNoMineNorResearchIsBought()
	{
		GameHost host = Play.Started();
		// This research is refused with a different message from the dirt message the others give.
		host.Click("Research_Lab_Manager.buyTapMultiplier");
		Assert.Equal("Tap Tap Tap required!", Play.Announced(host));
		for (int m = 0; m < 6; m++)
		{
			host.Click("Mine_Controller.Upgrade" + Mines[m] + "Mine");
			Assert.Equal("Not enough dirt!", Play.Announced(host));
			// The ten-at-a-time buy also leaves the level at 0; its announcement is checked only
			// once, after the loop.
			host.Click("Mine_Controller.Upgrade" + Mines[m] + "MineTen");
			Assert.Equal("Lvl. 0", Tab(host, m, "Level"));
		}
		Assert.Equal("Not enough dirt!", Play.Announced(host));
		foreach (string r in Researches.Where(r => r != "TapMultiplier"))
		{
			host.Click("Research_Lab_Manager.buy" + r);
			Assert.Equal("Not enough dirt!", Play.Announced(host));
		}
		Research_Lab_Manager lab = host.Get<Research_Lab_Manager>();
		// The sum is zero only if no research counter moved.
		Assert.Equal(0, lab.offlineDigger + lab.offlineMines + lab.specialBlockBoost + lab.autoGenerator + lab.gnomeBoost + lab.tapMultiplier + lab.allDiamondMines + lab.priceReduction);
		Assert.Equal(0, host.Get<Game_Controller>().dirt);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void EachResearchIsBoughtOnceAndTurnsItsEffectOn()
	{
		// 2e29 is enough for every research, and about 1e29 is expected to remain afterwards.
		GameHost host = Play.Started(2e29);
		Game_Controller gc = host.Get<Game_Controller>();
		Research_Lab_Manager lab = host.Get<Research_Lab_Manager>();
		host.Click("UI_Controller.goResearchScreen");
		foreach (string r in Researches)
		{
			host.Click("Research_Lab_Manager.buy" + r);
			Assert.EndsWith("research complete!", Play.Announced(host));
		}
		host.Wait(0.1f);
		// The two tap multiplier researches share one counter, so it reaches 2 while every other
		// counter is 1.
		Assert.Equal(new[] { 1, 1, 1, 1, 1, 2, 1, 1 }, new[] { lab.offlineDigger, lab.offlineMines, lab.specialBlockBoost, lab.autoGenerator, lab.gnomeBoost, lab.tapMultiplier, lab.allDiamondMines, lab.priceReduction });
		Mine_Controller mc = host.Get<Mine_Controller>();
		Assert.True(mc.offlineDigger && mc.offlineMine && mc.allDiamondMines && mc.halfPrices);
		Assert.True(gc.specialBoostActive && gc.gnomeBoostActive && gc.tapMultiplierActive && host.Get<Boost_Controller>().autoGen);
		// Each short name is joined to "Active" to read the marker object through reflection, and
		// to "Text" for the label that must read ACTIVE.
		foreach (string r in new[] { "digger", "special", "generator", "gnome", "tap", "mine", "diamond", "price", "tapFirst" })
		{
			Assert.True(((GameObject)typeof(Research_Lab_Manager).GetField(r + "Active").GetValue(lab)).activeSelf);
			Assert.Equal("ACTIVE", host.Text("Research_Lab_Manager." + r + "Text"));
		}
		Assert.InRange(gc.dirt, 0.99e29, 1.01e29);

		double dirt = gc.dirt;
		// A second round of buys must take no dirt at all.
		foreach (string r in Researches.Where(r => r != "TapMultiplier"))
		{
			host.Click("Research_Lab_Manager.buy" + r);
		}
		Assert.Equal(dirt, gc.dirt);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void PriceResearchHalvesMineUpgradeAndPercentagePrices()
	{
		// The research costs the whole 1e29, since nothing is left after it.
		GameHost host = Play.Started(1e29);
		Game_Controller gc = host.Get<Game_Controller>();
		Assert.Equal("Lvl. 0", Tab(host, 2, "Level"));
		Assert.Equal("Cost: 1,500,000", Tab(host, 2, "Cost"));
		string percent = host.Text("Percentage_Upgrades.tapPriceText");
		host.Click("Research_Lab_Manager.buyPriceReduction");
		Assert.Equal(0, gc.dirt);
		// Each halved cost is half the first build cost in the mines test, for example 1640 / 2 =
		// 820, and 2.1e9 / 2 = 1.05b.
		string[] halves = { "820", "32,000", "750,000", "9,750,000", "118,500,000", "1.05b" };
		for (int m = 0; m < 6; m++)
		{
			Assert.Equal("Cost: " + halves[m], Tab(host, m, "Cost"));
		}
		// The tap upgrade's first cost, 100 in the shop tests, is halved to 50.
		Assert.Equal("Cost: 50", host.Text("Upgrades.tapCostMesh"));
		Assert.NotEqual(percent, host.Text("Percentage_Upgrades.tapPriceText"));

		gc.addDirtNoProgress(1000);
		host.Click("Mine_Controller.UpgradeDirtMine");
		// 1000 minus the halved dirt mine cost of 820 leaves 180.
		Assert.Equal(180, gc.dirt);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void DiamondResearchMakesMinesPayTheDiamondFactorAsTheirPreviewShows()
	{
		// The research costs the whole 1e21, since nothing is left after it.
		GameHost host = Play.Started(1e21);
		Game_Controller gc = host.Get<Game_Controller>();
		host.Click("Research_Lab_Manager.buyAllDiamondMines");
		Assert.Equal(0, gc.dirt);
		// The preview for an unbuilt mine already shows the boosted yield, 11,110 against 110
		// without the research.
		Assert.Equal("Build a Dirt Mine to generate <color=blue>11,110</color> Dirt per <color=blue>5s</color>", host.Text("Mine_Controller.dirtMineDPS"));
		Assert.Equal("Build a Coal Mine to generate <color=blue>107,060</color> Dirt per <color=blue>10s</color>", host.Text("Mine_Controller.coalMineDPS"));
		Assert.Equal("+412,790,400", host.Text("Mine_Controller.diamondMineAnnounce"));

		// Adding exactly the build cost leaves 0 after the build, so the single payout 5.1 s later
		// makes the whole 11,110.
		gc.addDirtNoProgress(1640);
		host.Click("Mine_Controller.UpgradeDirtMine");
		Assert.Equal("Generating <color=blue>11,110</color> Dirt per <color=blue>5s</color>", host.Text("Mine_Controller.dirtMineDPS"));
		host.Wait(5.1f);
		Assert.Equal(11110, gc.dirt);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void MineTabDescriptionsCountTheLandBonus()
	{
		GameHost host = Play.Started();
		Game_Controller gc = host.Get<Game_Controller>();
		// 5e9 passes the first land's goal of 1e9 and still covers all six builds.
		gc.addDirt(5e9);
		host.Wait(0.1f);
		Assert.Equal(0.5f, gc.landDirtModifier);
		string[] extra = { "30", "480", "7,680", "92,160", "1,351,680", "88,473,600" };
		for (int m = 0; m < 6; m++)
		{
			host.Click("Mine_Controller.Upgrade" + Mines[m] + "Mine");
			// For example, the coal mine's tab reads "+480 extra dirt per 10s".
			Assert.Equal("+" + extra[m] + " extra dirt per " + (5 << m) + "s", Tab(host, m, "Desc"));
		}
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void AnOldSaveRefundsEachOldMineAtItsOwnPrice()
	{
		string dir = Play.NewDataDir();
		// Only the old format file exists, holding three mines.
		Play.WriteFile(dir, "DirtData.dat", new Save_Load.saveDataQuarryPrestige { mines = 3, nameCompany = "Dirt Inc" });

		GameHost host = Play.Started(0, dir);
		host.Wait(0.5f);
		// The three mines are refunded at 100 times 1.5 to the powers 0, 3 and 6: 100 + 337.5 +
		// 1139.0625 = 1576.5625, shown as "+1,576.56 Dirt".
		Assert.Equal(100 + 100 * Math.Pow(1.5, 3) + 100 * Math.Pow(1.5, 6), host.Get<Game_Controller>().dirt);
		Assert.Contains(host.Get<Notification_Panel>().notificationQueue, n => n.notifyText.Contains("+1,576.56 Dirt"));
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void SteadyTappingGrowsTheTapMultiplierWhichLapsesWhenTappingStops()
	{
		GameHost host = Play.Started(1e13);
		Game_Controller gc = host.Get<Game_Controller>();
		// Only the first tap multiplier research is bought, and at first no multiplier text is
		// shown.
		host.Click("Research_Lab_Manager.buyTapMultiplierFirst");
		Assert.Empty(host.Show("multiplierText"));
		List<string> shown = new List<string>();
		// Nine taps one second apart raise the shown multiplier from 1.2x to 1.4x and no further.
		for (int i = 0; i < 9; i++)
		{
			host.Tap();
			host.Wait(1f);
			shown.Add(host.Text("Game_Controller.multiplierText"));
		}
		Assert.Equal(new[] { "Multiplier 1.2x", "Multiplier 1.4x" }, shown.Distinct().Where(s => s != ""));
		Assert.Equal("Game_Controller.multiplierText = Multiplier 1.4x", Assert.Single(host.Show("multiplierText")));

		// After 8 s without taps the text is gone and the value is back to 0.
		host.Wait(8f);
		Assert.Empty(host.Show("multiplierText"));
		Assert.Equal(0, gc.tapMultiplierValue);
		// Five steady taps are enough to reach 1.2x again.
		for (int i = 0; i < 5; i++)
		{
			host.Tap();
			host.Wait(1f);
		}
		Assert.Equal("Game_Controller.multiplierText = Multiplier 1.2x", Assert.Single(host.Show("multiplierText")));
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void AfterAnHourAwayTheDiggerAndMinesEarningsAreAddedAtStartAndAfterFocusReturns()
	{
		string dir = Play.NewDataDir();
		GameHost host = Play.Started(1e19, dir);
		host.Click("Research_Lab_Manager.buyOfflineMines");
		host.Get<Game_Controller>().addDirtNoProgress(100000);
		host.Click("Upgrades.upgradeDigger", "true");
		host.Click("Research_Lab_Manager.buyOfflineDigger");
		host.Click("Mine_Controller.UpgradeDirtMine");
		host.Click("Mine_Controller.UpgradeCoalMine");
		// Quit writes the save; moving its quit time back an hour makes the next start see an hour
		// away.
		host.Quit();
		QuitTimeBack(dir, 3600);

		GameHost again = Play.Restarted(dir);
		List<Notification_Panel.notify> told = again.Get<Notification_Panel>().notificationQueue;
		Assert.Equal(2, told.Count);
		Assert.StartsWith("While you were away for: <color=lime>3,60", again.Text("Notification_Panel.currentNT"));
		Assert.Contains("Your digger mined: <color=lime>", told[0].notifyText);
		// One hour at level 1 is 720 dirt mine payouts of 110 and 360 coal mine payouts of 2,120:
		// 79,200 + 763,200 = 842,400.
		Assert.EndsWith("Your mines generated: <color=lime>842,400 Dirt!</color>", told[1].notifyText);
		Assert.True(again.Get<Game_Controller>().dirt > 842400 + 24310);

		// The live save's quit time is moved back an hour while focus is lost, so regaining focus
		// pays another hour and adds two more notifications.
		again.Focus(false);
		again.Get<Quarry_Save>().currentData.lastQuitTime -= 3600;
		again.Focus(true);
		Assert.Equal(4, told.Count);
		Assert.Contains("Your digger mined: <color=lime>", told[2].notifyText);
		Assert.StartsWith("While you were away for: <color=lime>3,60", told[3].notifyText);
		Assert.EndsWith("Your mines generated: <color=lime>842,400 Dirt!</color>", told[3].notifyText);
		Assert.Equal(0, host.Exceptions + again.Exceptions);
	}
}
