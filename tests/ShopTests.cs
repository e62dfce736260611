// Jobs 9, 10, 17 and 18: the upgrades, the percentage upgrades, the panels and the statistics.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Prices and announcements are checked after each buy, each test on a new host with a chosen
/// amount of dirt.
/// </summary>
public class ShopTests
{
	/// <summary>The percentage upgrades, as their buy-one methods name them, and as their buy-ten methods do.</summary>
	static readonly string[] Percents = { "Tap", "Digger", "Quarry", "Refinery", "Overall" };
	/// <summary>
	/// Index i pairs the two lists; they differ only in "Taps" and "Diggers".
	/// </summary>
	static readonly string[] PercentTens = { "Taps", "Diggers", "Quarry", "Refinery", "Overall" };

	/// <summary>What act announces, once earlier messages have been shown.</summary>
	static string[] Said(GameHost host, Action act)
	{
		Announcement_Panel panel = host.Get<Announcement_Panel>();
		// Waits up to 10 s for earlier messages to leave the queue, so the array returned holds
		// only what act announced.
		for (int i = 0; i < 100 && panel.announceQueue.Count > 0; i++)
		{
			host.Wait(0.1f);
		}
		act();
		return panel.announceQueue.ToArray();
	}

	/// <summary>Runs step until it mines a plain dirt block, and returns the "+N" that block shows.</summary>
	static string PlainBlockPays(GameHost host, Action step)
	{
		Game_Controller gc = host.Get<Game_Controller>();
		for (int i = 0; i < 1000; i++)
		{
			// The type is read before the step, since mining moves progress on to the next block.
			int type = gc.currentGround[gc.currentGroundProgress].currentType;
			double blocks = gc.overallBlocks;
			step();
			// Exactly one block mined while the block at hand was type 0, a plain dirt block,
			// means its "+N" is on screen.
			if (gc.overallBlocks == blocks + 1 && type == 0)
			{
				return host.Text("Game_Controller.announceObject(Clone)");
			}
		}
		// Null after 1000 steps with no plain block.
		return null;
	}

	[Fact]
	public void EachUpgradeBoughtOnceTakesItsCostShowsTheNextLevelAndReachesTheGame()
	{
		GameHost host = Play.Started(1000);
		Game_Controller gc = host.Get<Game_Controller>();

		host.Click("Upgrades.upgradeTap", "true");
		Assert.Equal("Tapping upgraded!", Play.Announced(host));
		// The first tap level costs 100, and the next is shown as 155.00.
		Assert.Equal(900, gc.dirt, 6);
		Assert.Equal("Level: 1", host.Text("Upgrades.tapLevelMesh"));
		Assert.Equal("Cost: 155.00", host.Text("Upgrades.tapCostMesh"));

		double dirt = gc.dirt;
		host.Click("Upgrades.upgradeFence", "true");
		Assert.Equal("Gnomes upgraded!", Play.Announced(host));
		Assert.Equal(dirt - 80, gc.dirt, 6);
		Assert.Equal("Level: 1", host.Text("Upgrades.fenceLevelMesh"));
		// One fence level brings the gnome block count to 6.
		Assert.Equal(6, gc.gnomeBlocks);

		dirt = gc.dirt;
		host.Click("Upgrades.upgradeForeman", "true");
		Assert.Equal("Foreman upgraded!", Play.Announced(host));
		Assert.Equal(dirt - 50, gc.dirt, 6);
		Assert.Equal("+1% more special blocks", host.Text("Upgrades.foremanDescMesh"));
		Assert.Equal("Level: 1", host.Text("Upgrades.foremanLevelMesh"));
		Assert.Equal(1, gc.currentGenerator.getForeman());

		dirt = gc.dirt;
		host.Click("Upgrades.upgradeRefinery", "true");
		Assert.Equal("Refinery upgraded!", Play.Announced(host));
		Assert.Equal(dirt - 75, gc.dirt, 6);
		Assert.Equal("Level: 1", host.Text("Upgrades.refineryLevelMesh"));
		Assert.Equal("Cost: 120.00", host.Text("Upgrades.refineryCostMesh"));

		dirt = gc.dirt;
		host.Click("Upgrades.upgradeDigger", "true");
		Assert.Equal("Digger upgraded!", Play.Announced(host));
		Assert.Equal(dirt - 50, gc.dirt, 6);
		Assert.Equal("Level: 1", host.Text("Upgrades.diggerLevelMesh"));
		Assert.Equal("Auto dig 1 second faster", host.Text("Upgrades.diggerDescMesh"));

		// The digger digs a block after 4 s; then, before its next dig, two taps dig one.
		double blocks = gc.overallBlocks;
		// With one digger level the first automatic block comes by 4.1 s.
		host.Wait(4.1f);
		Assert.Equal(blocks + 1, gc.overallBlocks);
		// One tap level halves the taps per block, so two taps now mine one.
		host.Tap();
		host.Tap();
		Assert.Equal(blocks + 2, gc.overallBlocks);
		// With one refinery level a plain block pays 2.
		Assert.Equal("+2", PlainBlockPays(host, () => host.Tap()));
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void EachUpgradeBoughtTenAtATimeReachesLevelTenOrAsFarAsTheDirtGoes()
	{
		// 100 + 155 leave too little for the third tap level at 240.25.
		GameHost host = Play.Started(300);
		Game_Controller gc = host.Get<Game_Controller>();
		host.Click("Upgrades.upgradeTapTen");
		Assert.Equal("Upgraded 2!", Play.Announced(host));
		// 300 - 100 - 155 = 45.
		Assert.Equal(45, gc.dirt, 3);
		Assert.Equal("Level: 2", host.Text("Upgrades.tapLevelMesh"));

		gc.addDirtNoProgress(1e6);
		foreach (string kind in new[] { "Tap", "Digger", "Fence", "Foreman", "Refinery" })
		{
			double dirt = gc.dirt;
			host.Click("Upgrades.upgrade" + kind + "Ten");
			Assert.Equal("Upgraded 10!", Play.Announced(host));
			Assert.True(gc.dirt < dirt);
		}
		// The earlier 2 tap levels plus 10 make 12.
		Assert.Equal("Level: 12", host.Text("Upgrades.tapLevelMesh"));
		Assert.Equal("Level: 10", host.Text("Upgrades.refineryLevelMesh"));
		Assert.Equal(11, gc.clickModifier);
		Assert.Equal(7, gc.autoDigAmount);
		Assert.Equal(15, gc.gnomeBlocks);
		Assert.Equal(10, gc.currentGenerator.getForeman());
		Assert.Equal(11, gc.dirtModifier);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void WithoutTheDirtNoUpgradeIsBoughtAndThePlayerIsTold()
	{
		GameHost host = Play.Started(40);
		Upgrades upgrades = host.Get<Upgrades>();
		foreach (string kind in new[] { "Tap", "Digger", "Fence", "Foreman", "Refinery" })
		{
			host.Click("Upgrades.upgrade" + kind, "true");
			Assert.Equal("Need more dirt!", Play.Announced(host));
			host.Click("Upgrades.upgrade" + kind + "Ten");
			Assert.Equal("Not enough dirt!", Play.Announced(host));
			Assert.Equal("Level: 0", host.Text("Upgrades." + kind.ToLower() + "LevelMesh"));
		}
		Assert.Equal(40, host.Get<Game_Controller>().dirt);
		Assert.Equal(0, upgrades.upgradeTapCount + upgrades.upgradeDiggerCount + upgrades.upgradeFenceCount + upgrades.upgradeForemanCount + upgrades.upgradeRefineryCount);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void TheForemanStopsAt99AndTenAtATimeAnnouncesOnlyWhatItBought()
	{
		GameHost host = Play.Started(1e30);
		Game_Controller gc = host.Get<Game_Controller>();
		Upgrades upgrades = host.Get<Upgrades>();
		// Nine ten-at-a-time buys reach 90, and the tenth buys only 9, to 99.
		for (int i = 0; i < 9; i++)
		{
			host.Click("Upgrades.upgradeForemanTen");
		}
		host.Click("Upgrades.upgradeForemanTen");
		Assert.Equal("Upgraded 9!", Play.Announced(host));
		Assert.Equal(99, upgrades.upgradeForemanCount);
		Assert.Equal("Cost: N/A", host.Text("Upgrades.foremanCostMesh"));
		Assert.Equal("No more upgrades", host.Text("Upgrades.foremanDescMesh"));

		double dirt = gc.dirt;
		// At the cap, buying again says nothing and takes no dirt.
		Assert.Empty(Said(host, () => host.Click("Upgrades.upgradeForemanTen")));
		Assert.Empty(Said(host, () => host.Click("Upgrades.upgradeForeman", "true")));
		Assert.Equal(dirt, gc.dirt);
		Assert.Equal(99, gc.currentGenerator.getForeman());
		Assert.Equal("Level: 99", host.Text("Upgrades.foremanLevelMesh"));
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void EachPercentageUpgradeBoughtOnceThenTenAtATimeTakesItsCostAndShowsTheLevel()
	{
		GameHost host = Play.Started(1e12);
		Game_Controller gc = host.Get<Game_Controller>();
		for (int i = 0; i < Percents.Length; i++)
		{
			string name = Percents[i];
			string kind = name.ToLower();
			double dirt = gc.dirt;
			string price = host.Text("Percentage_Upgrades." + kind + "PriceText");
			host.Click("Percentage_Upgrades.upgrade" + name + "Percent");
			Assert.Equal(name + " percent upgraded!", Play.Announced(host));
			// The price text's first six characters, the label, are dropped so the number parses;
			// the dirt taken must match it to 0.01.
			Assert.Equal(double.Parse(price.Substring(6)), dirt - gc.dirt, 0.01);
			Assert.Equal("Level 1", host.Text("Percentage_Upgrades." + kind + "LevelReqText"));
			// The description names the next level's percent, two per level: level 1 leads to 4 %,
			// level 11 to 24 %, and the statistic shows 2 × 11 = 22 %.
			Assert.EndsWith(" to 4%", host.Text("Percentage_Upgrades." + kind + "DescText"));
			Assert.NotEqual(price, host.Text("Percentage_Upgrades." + kind + "PriceText"));

			dirt = gc.dirt;
			host.Click("Percentage_Upgrades.UpgradeTenPercentage" + PercentTens[i]);
			Assert.Equal("Upgraded 10!", Play.Announced(host));
			Assert.True(gc.dirt < dirt);
			Assert.Equal("Level 11", host.Text("Percentage_Upgrades." + kind + "LevelReqText"));
			Assert.EndsWith(" to 24%", host.Text("Percentage_Upgrades." + kind + "DescText"));
			Assert.Equal(": 22%", host.Text("Statistics." + kind + "_Percent"));
		}
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void WithoutTheDirtNoPercentageUpgradeIsBought()
	{
		GameHost host = Play.Started(1000);
		Percentage_Upgrades percent = host.Get<Percentage_Upgrades>();
		for (int i = 0; i < Percents.Length; i++)
		{
			// Each refused buy announces exactly one message, with level and dirt unchanged.
			Assert.Equal(new[] { "Not enough dirt!" }, Said(host, () => host.Click("Percentage_Upgrades.upgrade" + Percents[i] + "Percent")));
			Assert.Equal(new[] { "Not enough dirt!" }, Said(host, () => host.Click("Percentage_Upgrades.UpgradeTenPercentage" + PercentTens[i])));
			Assert.Equal("Level 0", host.Text("Percentage_Upgrades." + Percents[i].ToLower() + "LevelReqText"));
		}
		Assert.Equal(1000, host.Get<Game_Controller>().dirt);
		Assert.Equal(0, percent.tapPercentCount + percent.diggerPercentCount + percent.quarryPercentCount + percent.refineryPercentCount + percent.overallPercentCount);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void EachPercentageLevelAddsTwoPercentToTheDirtGained()
	{
		GameHost host = Play.Started(1e6);
		// The quarry preview is read before any percentage upgrade.
		string quarry = host.Text("Mine_Controller.dirtMineAnnounce");
		foreach (string name in Percents)
		{
			host.Click("Percentage_Upgrades.upgrade" + name + "Percent");
		}
		// Tap (or digger), refinery and overall: a dirt block pays 1.06, shown to one decimal.
		Assert.Equal("+1.1", PlainBlockPays(host, () => Play.Dig(host, 1)));
		host.Click("Upgrades.upgradeDigger", "true");
		// Now the digger mines, one frame at a time, until it digs a plain block.
		Assert.Equal("+1.1", PlainBlockPays(host, () => host.Wait(Engine.FrameTime)));
		// Quarry and overall: a dirt mine yields 4 % more.
		Assert.Equal(double.Parse(quarry.Substring(1)) * 1.04, double.Parse(host.Text("Mine_Controller.dirtMineAnnounce").Substring(1)), 2);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void TheUpgradeTabsAndEachOptionsPanelOpenAndCloseBackToTheirParent()
	{
		GameHost host = Play.Started();
		UI_Controller ui = host.Get<UI_Controller>();
		host.Click("UI_Controller.showUpgradeTabs");
		Assert.True(ui.upgradeTab4.gameObject.activeSelf);
		Assert.True(host.Get<Upgrades>().upgradesActive);
		Transform[] tabs = { ui.upgradeTab1, ui.upgradeTab2, ui.upgradeTab3, ui.upgradeTab4 };
		// Tabs are chosen from 3 down to 0; only the chosen tab is highlighted, percentage
		// upgrades are active only on tab 1 and the no generator button shows only on tab 2.
		for (int tab = 3; tab >= 0; tab--)
		{
			host.Click("UI_Controller.activateTab", tab.ToString());
			Assert.Equal(tabs.Select((t, i) => i == tab ? ui.highlightedTab : ui.deselectedTab), tabs.Select(t => t.GetComponent<Image>().sprite));
			Assert.Equal(tab == 1, host.Get<Percentage_Upgrades>().percentActive);
			Assert.Equal(tab == 2, ui.noGenButton.activeSelf);
		}
		Assert.True(host.Get<Upgrades>().upgradesActive);
		host.Click("UI_Controller.hideAllUI");
		Assert.False(ui.upgradeTab1.gameObject.activeSelf || ui.tabIcons.activeSelf || host.Get<Upgrades>().upgradesActive);

		host.Click("UI_Controller.showOptionsMenu");
		Assert.True(ui.optionsObject.activeSelf);
		// Each panel opened from a parent hides the parent and shows Back; one hideAllUI closes
		// the panel and shows the parent again.
		Action<string, GameObject, GameObject> openAndBack = (show, panel, parent) =>
		{
			host.Click("UI_Controller." + show);
			Assert.True(panel.activeSelf);
			Assert.False(parent.activeSelf);
			Assert.Equal("Back", ui.closeButtonText.text);
			host.Click("UI_Controller.hideAllUI");
			Assert.False(panel.activeSelf);
			Assert.True(parent.activeSelf);
		};
		openAndBack("showCredits", ui.creditsBase, ui.optionsObject);
		openAndBack("showStats", ui.statsBase, ui.optionsObject);
		openAndBack("showPrestigeMenu", ui.prestigeBase, ui.optionsObject);
		// The prestige menu is opened again so the confirm panel has it as its parent.
		host.Click("UI_Controller.showPrestigeMenu");
		openAndBack("showPrestigeConfirm", ui.prestigeConfirm, ui.prestigeBase);
		host.Click("UI_Controller.hideAllUI");
		host.Click("UI_Controller.openSettingsMenu");
		openAndBack("showValueLegend", ui.valueLegendBase, ui.settingsBase);
		openAndBack("showAutoSaveLoad", ui.autoSaveBase, ui.settingsBase);
		host.Click("UI_Controller.showAutoSaveLoad");
		openAndBack("showAutoSaveConfirm", ui.autoSaveConfirm, ui.autoSaveBase);
		// Each hideAllUI backs out one level: from the backup panel to settings, then to options,
		// where the button reads Close.
		host.Click("UI_Controller.hideAllUI");
		host.Click("UI_Controller.hideAllUI");
		Assert.True(ui.optionsObject.activeSelf);
		Assert.Equal("Close", ui.closeButtonText.text);
		host.Click("UI_Controller.hideAllUI");
		Assert.False(ui.optionsObject.activeSelf);
		Assert.Equal(UI_Controller.currentMenuState.none, ui.currentState);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void TheStatisticsShowWhatTheGameSends()
	{
		GameHost host = Play.Started(1e5);
		host.Click("UI_Controller.showOptionsMenu");
		host.Click("UI_Controller.showStats");
		// Two blocks take six taps.
		Play.Dig(host, 2);
		host.Click("Upgrades.upgradeDigger", "true");
		host.Click("Upgrades.upgradeFence", "true");
		host.Click("Upgrades.upgradeForeman", "true");
		host.Click("Upgrades.upgradeRefinery", "true");
		host.Click("Percentage_Upgrades.upgradeOverallPercent");
		Assert.Equal(": 6", host.Text("Statistics.total_Taps"));
		Assert.Equal(": 2", host.Text("Statistics.blocks_Mined"));
		Assert.Equal(": 2", host.Text("Statistics.dirt_Per_Block"));
		Assert.Equal(": 2%", host.Text("Statistics.special_Block_Percentage"));
		Assert.Equal(": 1", host.Text("Statistics.auto_Dig_Count"));
		Assert.Equal(": 4", host.Text("Statistics.auto_Dig_Time"));
		Assert.Equal("6", host.Text("Statistics.Gnome_Blocks_Count"));
		Assert.Equal(": 2%", host.Text("Statistics.overall_Percent"));
		Assert.Equal(": 1", host.Text("Statistics.base_Dirt"));
		// Switched off and on again, the labels keep their own prefix.
		GameObject stats = host.Get<Statistics>().gameObject;
		// The statistics object is switched off and on before one more block is dug.
		stats.SetActive(false);
		stats.SetActive(true);
		Play.Dig(host, 1);
		Assert.Equal(": 3", host.Text("Statistics.blocks_Mined"));
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void BlocksPerTapShowsAThirdAndAHalfBeforeWholeBlocks()
	{
		GameHost host = Play.Started(1000);
		// At tap level 0 a tap mines a third of a block, at level 1 half, and at level 2 a whole
		// block.
		Assert.Equal(": 0.33", host.Text("Statistics.blocks_Per_Tap"));
		host.Click("Upgrades.upgradeTap", "true");
		Assert.Equal(": 0.50", host.Text("Statistics.blocks_Per_Tap"));
		host.Click("Upgrades.upgradeTap", "true");
		Assert.Equal(": 1", host.Text("Statistics.blocks_Per_Tap"));
		Assert.Equal(0, host.Exceptions);
	}
}
