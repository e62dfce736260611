// Jobs 16, 19, 20, 21 and 22: screens, settings, skins and company name through ads, the banner ad,
// announcements and notifications.
using System.IO;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game through GameHost to check the menus: screen moves and the Escape key, and the
/// settings for max blocks, the FPS counter and music. It also covers the skins and company name
/// that ads unlock, the banner ad, and the notification and announcement queues. Two helpers read
/// private fields by reflection, the banner view held by Admob_Manager and the mine controller's
/// active flag, since the tests have no other way to reach them. Tests of saved state use a fresh
/// data folder, save with Save_Load.setConfig and start a second host on the same folder. Each test
/// ends by asserting zero exceptions on every host it ran.
/// </summary>
public class MenuTests
{
	static BannerView Banner(GameHost host)
	{
		// GetField returns null once the field is renamed or made public, and the test then fails
		// with a NullReferenceException rather than an assertion.
		FieldInfo f = typeof(Admob_Manager).GetField("currentBannerView", BindingFlags.NonPublic | BindingFlags.Instance);
		return (BannerView)f.GetValue(host.Get<Admob_Manager>());
	}

	static bool MinesOn(GameHost host)
	{
		// The same reflection read, for the flag that only the quarry screen turns on.
		FieldInfo f = typeof(Mine_Controller).GetField("mineControllerActive", BindingFlags.NonPublic | BindingFlags.Instance);
		return (bool)f.GetValue(host.Get<Mine_Controller>());
	}

	[Fact]
	public void ScreensMoveBetweenMainQuarryAndLabAndEscapeGoesBackThenQuits()
	{
		GameHost host = Play.Started();
		UI_Controller ui = host.Get<UI_Controller>();
		// Clicks a UI_Controller method and checks the full screen state. The camera x is -20 for
		// research, 0 for main and 20 for the quarry. The quarry canvas and mines are on only at
		// 20, and the research canvas and lab only at -20.
		System.Action<string, UI_Controller.currentGameScreen, float> go = (method, screen, x) => {
			host.Click("UI_Controller." + method);
			Assert.Equal(screen, ui.currentScreen);
			Assert.Equal(x, Camera.main.transform.position.x);
			Assert.Equal(x > 0, ui.quarryCanvas.enabled);
			Assert.Equal(x > 0, MinesOn(host));
			Assert.Equal(x < 0, ui.researchCanvas.enabled && host.Get<Research_Lab_Manager>().researchLabActive);
		};
		go("goLeftScreen", UI_Controller.currentGameScreen.Screen_Research, -20);
		// On the research screen the quarry button's label reads MAIN down the button, as does the
		// research button's on the quarry screen.
		Assert.Equal("M\nA\nI\nN", ui.quarryButtonText.text);
		go("goRightScreen", UI_Controller.currentGameScreen.Screen_Main, 0);
		go("goRightScreen", UI_Controller.currentGameScreen.Screen_Quarry, 20);
		Assert.Equal("M\nA\nI\nN", ui.researchButtonText.text);
		go("goLeftScreen", UI_Controller.currentGameScreen.Screen_Main, 0);
		// From here the direct jumps are checked in both directions, including a jump from the
		// quarry straight to research.
		go("goMineScreen", UI_Controller.currentGameScreen.Screen_Quarry, 20);
		go("goResearchScreen", UI_Controller.currentGameScreen.Screen_Research, -20);
		go("goMainScreen", UI_Controller.currentGameScreen.Screen_Main, 0);
		go("goMineScreen", UI_Controller.currentGameScreen.Screen_Quarry, 20);
		go("goMainScreen", UI_Controller.currentGameScreen.Screen_Main, 0);
		go("goMineScreen", UI_Controller.currentGameScreen.Screen_Quarry, 20);

		// The first Escape leaves the quarry for main and stops the mines without ending the game;
		// a second Escape on main ends the host.
		host.Key(KeyCode.Escape);
		Assert.Equal(UI_Controller.currentGameScreen.Screen_Main, ui.currentScreen);
		Assert.Equal(0f, Camera.main.transform.position.x);
		Assert.False(MinesOn(host));
		Assert.False(host.Ended);
		host.Key(KeyCode.Escape);
		Assert.True(host.Ended);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void SettingsSetMaxBlocksShowTheFpsCounterAndStopAndStartTheMusic()
	{
		GameHost host = Play.Started();
		// 500 is taken: the announcement echoes it and Game_Controller.maxBlocks becomes 500.
		host.Set("Settings_Manager.currentIPF", "500");
		host.Click("Settings_Manager.textChanged");
		Assert.Equal("Max blocks set at 500!", host.Text("Announcement_Panel.announceText"));
		Assert.Equal(500, host.Get<Game_Controller>().maxBlocks);

		// Show gives lines such as "Game_Controller.FPSCounterText = ...", and there are none
		// while the counter is off.
		Assert.Empty(host.Show("FPSCounterText"));
		host.Set("Settings_Manager.currentFPST", "on");
		host.Click("Settings_Manager.fpsToggleChanged");
		// The one-second wait lets the counter update before its text is read; the pattern accepts
		// any whole number.
		host.Wait(1f);
		Assert.Matches("^Game_Controller.FPSCounterText = FPS: [0-9]+$", Assert.Single(host.Show("FPSCounterText")));
		host.Set("Settings_Manager.currentFPST", "off");
		host.Click("Settings_Manager.fpsToggleChanged");
		host.Wait(1f);
		Assert.Empty(host.Show("FPSCounterText"));

		AudioSource music = host.Get<Music_Manager>().currentA;
		Assert.True(music.isPlaying);
		// Sound off stops the current music track within a second, and sound on restarts it at
		// once.
		host.Set("Sound.soundT", "off");
		host.Click("Sound.toggleChanged");
		host.Wait(1f);
		Assert.False(music.isPlaying);
		host.Set("Sound.soundT", "on");
		host.Click("Sound.toggleChanged");
		Assert.True(music.isPlaying);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void MaxBlocksRefusesTextKeepingTheOldValueAndCapsTheBlocksATapMines()
	{
		GameHost host = Play.Started(100000);
		Game_Controller gc = host.Get<Game_Controller>();
		// upgradeTapTen raises clickModifier to 9.
		host.Click("Upgrades.upgradeTapTen");
		Assert.Equal(9, gc.clickModifier);
		host.Set("Settings_Manager.currentIPF", "3");
		host.Click("Settings_Manager.textChanged");
		// Non-numeric text is refused: the field is put back to "3", maxBlocks stays 3, and the
		// last queued announcement is "Value less than 1!".
		host.Set("Settings_Manager.currentIPF", "abc");
		host.Click("Settings_Manager.textChanged");
		Assert.Equal("3", host.Text("Settings_Manager.currentIPF"));
		Assert.Equal(3, gc.maxBlocks);
		Assert.Equal("Value less than 1!", host.Get<Announcement_Panel>().announceQueue[^1]);

		// With maxBlocks at 3, one tap adds 9 to overallBlocks but moves currentGroundProgress on
		// by only 3. The cap limits how far the ground advances, not the blocks credited.
		int progress = gc.currentGroundProgress;
		double blocks = gc.overallBlocks;
		host.Tap();
		Assert.Equal(progress + 3, gc.currentGroundProgress);
		Assert.Equal(blocks + 9, gc.overallBlocks);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void AdsUnlockTheSkinsWhichThenToggleAndTheCompanyNameWhichTakesTheTypedName()
	{
		// A fresh data folder keeps this test's saved skins and name apart from other tests.
		string dir = Play.NewDataDir();
		GameHost host = Play.Started(0, dir);
		UI_Controller ui = host.Get<UI_Controller>();
		Extras_Manager em = host.Get<Extras_Manager>();
		// For each skin, the getter clicked while locked opens the ad-loading panel in place of
		// the skins menu. 0.2 s later the ad is complete and the skin has replaced the plain look.
		// After hideAllUI the same getter switches the skin back off and leaves the skins menu
		// open.
		foreach ((string get, Renderer skin, Renderer plain) in new[] {
			("getDemonSkin", em.demonForeman, em.defaultForeman), ("getDiggerSkin", em.hotRodDigger, em.defaultDigger),
			("getRefinerySkin", em.newFactory, em.defaultFactory) })
		{
			Assert.True(!skin.enabled && plain.enabled);
			host.Click("Game_Controller." + get);
			Assert.True(ui.adLoadingBase.activeSelf && !ui.skinsBase.activeSelf);
			host.Wait(0.2f);
			Assert.Equal("Ad complete!", ui.AdLoadingText.text);
			Assert.True(skin.enabled && !plain.enabled);
			host.Click("UI_Controller.hideAllUI");
			host.Click("Game_Controller." + get);
			Assert.True(!skin.enabled && plain.enabled && ui.skinsBase.activeSelf);
		}

		// The sign shows nothing until named. The first getNameSkin plays an ad that unlocks
		// naming, and the second opens the confirmation, where the typed name goes onto the sign
		// and its base is enabled.
		Assert.Empty(host.Show("currentCompanySign"));
		Assert.False(em.companyNameBase.enabled);
		host.Click("Game_Controller.getNameSkin");
		host.Wait(0.2f);
		Assert.Equal("Tap to name your company!", em.nameButtonText.text);
		host.Click("UI_Controller.hideAllUI");
		host.Click("Game_Controller.getNameSkin");
		Assert.True(ui.companyNameConfirm.activeSelf);
		host.Set("Settings_Manager.companyNameInputField", "Digging Ltd");
		host.Click("Settings_Manager.setCompanyName");
		Assert.Equal("Extras_Manager.currentCompanySign = Digging Ltd", Assert.Single(host.Show("currentCompanySign")));
		Assert.True(em.companyNameBase.enabled);

		// hideAllUI from the confirmation returns to the skins menu, and getSupportUs only plays
		// an ad.
		host.Click("UI_Controller.hideAllUI");
		Assert.True(ui.skinsBase.activeSelf && !ui.companyNameConfirm.activeSelf);
		host.Click("Game_Controller.getSupportUs");
		host.Wait(0.2f);
		Assert.Equal("Ad complete!", ui.AdLoadingText.text);

		// The save carries over: a host restarted on the same folder has the demon skin flag and
		// the company name.
		host.Click("Save_Load.setConfig");
		GameHost again = Play.Restarted(dir);
		Assert.True(again.Get<Extras_Manager>().hasDemonSkin);
		Assert.Equal("Digging Ltd", again.Text("Extras_Manager.currentCompanySign"));
		Assert.Equal(0, host.Exceptions + again.Exceptions);
	}

	[Fact]
	public void SkinsMenuOpensOnlyOnceRefineryForemanAndDiggerAreBought()
	{
		// With only the refinery and foreman bought, OpenSkinsMenu leaves the options menu as it
		// was; buying the digger as well lets it open.
		string dir = Play.NewDataDir();
		GameHost host = Play.Started(1000, dir);
		UI_Controller ui = host.Get<UI_Controller>();
		host.Click("Upgrades.upgradeRefinery", "true");
		host.Click("Upgrades.upgradeForeman", "true");
		host.Click("UI_Controller.showOptionsMenu");
		host.Click("UI_Controller.OpenSkinsMenu");
		Assert.False(ui.skinsBase.activeSelf);
		Assert.Equal(UI_Controller.currentMenuState.Options_Menu_Base, ui.currentState);
		host.Click("Upgrades.upgradeDigger", "true");
		host.Click("UI_Controller.OpenSkinsMenu");
		Assert.True(ui.skinsBase.activeSelf && !ui.optionsObject.activeSelf);
		Assert.Equal(UI_Controller.currentMenuState.Options_Menu_Skins, ui.currentState);
		// hideAllUI from the skins menu steps back to options rather than closing every menu.
		host.Click("UI_Controller.hideAllUI");
		Assert.True(ui.optionsObject.activeSelf && !ui.skinsBase.activeSelf);
		host.Click("UI_Controller.OpenSkinsMenu");

		// The unlock is saved: after a restart the skins menu opens at once without the buildings
		// being bought again.
		host.Click("Save_Load.setConfig");
		GameHost again = Play.Restarted(dir);
		again.Click("UI_Controller.OpenSkinsMenu");
		Assert.True(again.Get<UI_Controller>().skinsBase.activeSelf);
		Assert.Equal(0, host.Exceptions + again.Exceptions);
	}

	[Fact]
	public void BannerLoadsWhenTheGameStartsAndShowsAndHides()
	{
		// No banner exists during the tutorial; endTutorial loads one and it is shown within 0.1
		// s.
		GameHost host = Play.ToTutorial();
		Assert.Null(Banner(host));
		host.Click("Tutorial.endTutorial");
		host.Wait(0.1f);
		BannerView banner = Banner(host);
		Assert.True(banner.shown);
		host.Click("Admob_Manager.hideAdvert");
		Assert.False(banner.shown);
		host.Click("Admob_Manager.showAdvert");
		Assert.True(banner.shown);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void NotificationsWaitForCloseNotifyAndAnnouncementsShowOneAfterAnother()
	{
		string dir = Play.NewDataDir();
		// An empty DirtData.dat in the data folder makes the game start with two notifications
		// queued, the first about the old prestige value.
		File.WriteAllBytes(Path.Combine(dir, "DirtData.dat"), new byte[0]);
		GameHost host = Play.Started(0, dir);
		Notification_Panel np = host.Get<Notification_Panel>();
		Assert.Equal(2, np.notificationQueue.Count);
		Assert.StartsWith("Due to changes. Your old prestige value", np.currentNT.text);
		// The animator's Move parameter is 1 while a notification is showing and 2 while it
		// closes; the next one is up after a 1.1 s wait.
		Assert.Equal(1, np.currentAnimator.GetInteger("Move"));
		host.Wait(2f);
		host.Click("Notification_Panel.closeNotify");
		Assert.Equal(2, np.currentAnimator.GetInteger("Move"));
		host.Wait(1.1f);
		Assert.StartsWith("Due to changes, all quarry upgrades", np.currentNT.text);
		Assert.Equal(1, np.currentAnimator.GetInteger("Move"));
		host.Click("Notification_Panel.closeNotify");
		host.Wait(1.1f);
		Assert.Empty(np.notificationQueue);

		Announcement_Panel ap = host.Get<Announcement_Panel>();
		// The failed upgrade and two saves leave exactly "Need more dirt!" then one "Game Saved!"
		// in the queue, and the first is the one on show.
		host.Click("Upgrades.upgradeTap", "true");
		host.Click("Save_Load.setConfig");
		host.Click("Save_Load.setConfig");
		Assert.Equal(new[] { "Need more dirt!", "Game Saved!" }, ap.announceQueue);
		Assert.Equal("Need more dirt!", host.Text("Announcement_Panel.announceText"));
		// Each announcement stays about 1.3 s before the next replaces it. Once the queue empties,
		// the animator's Showing parameter is back to 0.
		host.Wait(1.3f);
		Assert.Equal("Game Saved!", host.Text("Announcement_Panel.announceText"));
		host.Wait(1.3f);
		Assert.Empty(ap.announceQueue);
		Assert.Equal(0, ap.announcePanelAnimator.GetInteger("Showing"));
		Assert.Equal(0, host.Exceptions);
	}
}
