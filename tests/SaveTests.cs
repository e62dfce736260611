// Jobs 3, 24, 25 and 26: load at start, save, backups and prestige.
using System;
using System.IO;
using Xunit;

/// <summary>
/// Each test gives its host a fresh data folder and reads back what the game wrote there.
/// </summary>
public class SaveTests
{
	/// <summary>
	/// Whole seconds from local time, the unit this class compares lastQuitTime with.
	/// </summary>
	static long Now { get { return DateTime.Now.Ticks / TimeSpan.TicksPerSecond; } }

	[Fact]
	public void FreshStartWritesItsFirstFileWithTheDefaultCompanyNameAndTheQuitTime()
	{
		string dir = Play.NewDataDir();
		GameHost host = new GameHost(dir);
		host.Wait(0.1f);
		Save_Load.saveDataDirtIncTwo first = Play.ReadFile(dir);
		Assert.Equal("Dirt Inc", first.nameCompany);
		// The first file's quit time must fall within the last five seconds.
		Assert.InRange(first.lastQuitTime, Now - 5, Now);
		host.Quit();
		Assert.Equal("Dirt Inc", Play.ReadFile(dir).nameCompany);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void LaterStartLoadsTheDirtUpgradesMinesResearchSkinsAndCompanyNameOfItsFile()
	{
		string dir = Play.NewDataDir();
		// These lines mark the policy and tutorial as done, so the plain wait in Restarted is
		// expected to reach a started game.
		File.WriteAllLines(Path.Combine(dir, "PlayerPrefs.txt"), new[] { "Policy=1", "tutorialFirstRun=2" });
		Play.WriteFile(dir, "DirtTwoData.dat", new Save_Load.saveDataDirtIncTwo {
			dirtAmount = 12345, upgradeTapCount = 4, upgradeDiggerCount = 2, maxBlocks = 132, lastQuitTime = Now,
			goldMineUpgradeCount = 2, diamondMineUpgradeCount = 1, specialBlockBoost = 1, priceReduction = 1,
			hasDemonSkin = true, demonSkinActive = 1, hasNameCompany = true, nameCompany = "Mole Works" });
		GameHost host = Play.Restarted(dir);
		Assert.True(host.Get<Game_Controller>().gameStarted);
		Assert.Equal(12345, host.Get<Game_Controller>().dirt);
		Assert.Equal(4, host.Get<Upgrades>().upgradeTapCount);
		Assert.Equal(2, host.Get<Upgrades>().upgradeDiggerCount);
		Assert.Equal(2, host.Get<Mine_Controller>().goldUpgradeCount);
		Assert.Equal(1, host.Get<Mine_Controller>().diamondUpgradeCount);
		Assert.Equal(1, host.Get<Research_Lab_Manager>().specialBlockBoost);
		Assert.Equal(1, host.Get<Research_Lab_Manager>().priceReduction);
		Assert.True(host.Get<Extras_Manager>().demonForeman.enabled);
		Assert.False(host.Get<Extras_Manager>().defaultForeman.enabled);
		// Exactly one shown text names the company sign, and it carries the saved name.
		Assert.Equal("Extras_Manager.currentCompanySign = Mole Works", Assert.Single(host.Show("currentCompanySign")));
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void OldFormatFileIsConvertedOnceAndItsQuarryRefunded()
	{
		string dir = Play.NewDataDir();
		// Only the old format file is written; the game is expected to convert it.
		Play.WriteFile(dir, "DirtData.dat", new Save_Load.saveDataQuarryPrestige {
			dirtAmount = 1000, upgradeTapCount = 3, upgradeFenceCount = 17, hasNameCompany = true, nameCompany = "Old Pit",
			workers = 3, collectedQuarryDirt = 25, prestigeCount = 2 });
		GameHost host = Play.Started(0, dir);
		// The old file is removed once converted, and its values appear in the new file.
		Assert.False(File.Exists(Path.Combine(dir, "DirtData.dat")));
		Save_Load.saveDataDirtIncTwo converted = Play.ReadFile(dir);
		Assert.Equal(3, converted.upgradeTapCount);
		Assert.Equal(2, converted.generatorUpgradeCount);
		Assert.Equal("Old Pit", converted.nameCompany);
		Assert.Equal(2f, converted.prestigeCount);
		// The collected 25 comes back, and the three workers are refunded at 100, 150 and 225,
		// rising by 1.5 each.
		Assert.Equal(1000 + 25 + 100 + 150 + 225, host.Get<Game_Controller>().dirt);
		// Closing the first notification and waiting 1.1 s brings up the next one.
		host.Click("Notification_Panel.closeNotify");
		host.Wait(1.1f);
		Assert.Contains("all quarry upgrades have been refunded", host.Text("Notification_Panel.currentNT"));
		host.Quit();

		GameHost again = Play.Restarted(dir);
		// The converted file keeps 1000 + 25 + 475 = 1500, and no refund or notification is
		// repeated.
		Assert.Equal(1500, again.Get<Game_Controller>().dirt);
		Assert.Empty(again.Get<Notification_Panel>().notificationQueue);
		Assert.Equal(0, host.Exceptions + again.Exceptions);
	}

	[Fact]
	public void SaveButtonQuitFocusLossAndEveryMinuteWriteTheFile()
	{
		string dir = Play.NewDataDir();
		GameHost host = Play.Started(100, dir);
		Game_Controller gc = host.Get<Game_Controller>();
		// Each save path is checked by adding 100 and reading the file: 100 after the button, 200
		// after focus loss, 300 after a minute, 400 after quit.
		host.Click("Save_Load.setConfig");
		Assert.Equal("Game Saved!", host.Text("Announcement_Panel.announceText"));
		Assert.Equal(100, Play.ReadFile(dir).dirtAmount);
		gc.addDirtNoProgress(100);
		host.Focus(false);
		Assert.Equal(200, Play.ReadFile(dir).dirtAmount);
		gc.addDirtNoProgress(100);
		host.Wait(60f);
		Assert.Equal(300, Play.ReadFile(dir).dirtAmount);
		gc.addDirtNoProgress(100);
		host.Quit();
		Assert.Equal(400, Play.ReadFile(dir).dirtAmount);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void BackupsFillTheNextSlotEachMinuteAndAChosenSlotReloadsTheGame()
	{
		string dir = Play.NewDataDir();
		GameHost host = Play.Started(1000, dir);
		// Started has already waited 8 s, so 55 s more passes the first minute and fills backup 1.
		host.Wait(55f);
		Assert.StartsWith("Load Backup 1\n", host.Text("Auto_Save.autoButtonText1"));
		Assert.Equal("No File", host.Text("Auto_Save.autoButtonText2"));
		host.Get<Game_Controller>().addDirtNoProgress(1000);
		host.Wait(60f);
		Assert.StartsWith("Load Backup 2\n", host.Text("Auto_Save.autoButtonText2"));
		Assert.Equal("No File", host.Text("Auto_Save.autoButtonText3"));
		// Backup 1 still holds the 1000 of the first minute.
		Assert.Equal(1000, Play.ReadFile(dir, "AutoOne.dat").dirtAmount);
		host.Get<Game_Controller>().addDirtNoProgress(5000);

		// Loading gives 2000, the second backup's dirt, so argument 1 picks the second slot, and
		// the 5000 added after it is lost.
		host.Click("Auto_Save.prepAutosave", "1");
		host.Click("Auto_Save.loadFromAuto");
		host.Wait(7f);
		Assert.True(host.Get<Game_Controller>().gameStarted);
		Assert.Equal(2000, host.Get<Game_Controller>().dirt);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void PrestigeShowsItsBonusThenResetsTheRunAndReloadsWithItAndTheCount()
	{
		string dir = Play.NewDataDir();
		GameHost host = Play.Started(1e12, dir);
		for (int i = 0; i < 3; i++)
		{
			host.Click("Upgrades.upgradeTapTen");
		}
		host.Click("Prestige_Manager.setPrestigePercent");
		// Ten levels are expected to each add 0.88 %: 1.0088 to the 10th is about 1.0916, a bonus
		// of about 0.0916.
		double bonus = Math.Pow(1.0088f, 10) - 1;
		string shown = "+" + host.Get<Game_Controller>().getDirtAsStringForAnnounce(bonus) + " base dirt!";
		Assert.Equal("A Prestige at this point will give you " + shown, host.Text("Prestige_Manager.percentageText"));

		host.Click("Pretige_Save.applyPrestige");
		// Prestige resets the run and reloads, which needs the same 7 s as a restart.
		host.Wait(7f);
		Assert.True(host.Get<Game_Controller>().gameStarted);
		Assert.Equal(0, host.Get<Upgrades>().upgradeTapCount);
		Assert.Equal(0, host.Get<Game_Controller>().dirt);
		// Base dirt becomes 1 plus the bonus, checked to nine decimal places.
		Assert.Equal(1 + bonus, host.Get<Game_Controller>().getBaseDirt(), 9);
		Assert.Equal(1f, host.Get<Pretige_Save>().currentPrestige.prestigeCount);
		// The statistics count shows 1 only after startPrestige is clicked.
		host.Click("Pretige_Save.startPrestige");
		Assert.Equal(": 1", host.Text("Statistics.Prestige_Count"));
		Assert.Equal(0, host.Exceptions);
	}
}
