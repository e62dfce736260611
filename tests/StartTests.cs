// Jobs 1 and 2: the start sequence and the tutorial.
using UnityEngine;
using Xunit;

/// <summary>
/// Two xUnit tests drive the game through a GameHost on a fresh data directory, advancing time with
/// Wait, acting through Click and Set on named members, then checking texts, components and
/// PlayerPrefs. The first covers the first-run intro and the policy gate before the tutorial. The
/// second walks the tutorial's steps into the game and then starts a second host on the same
/// directory. Both end by requiring zero exceptions.
/// </summary>
public class StartTests
{
	[Fact]
	public void FirstRunDigsTheIntroThenTheAcceptedPolicyLeadsToTheTutorial()
	{
		GameHost host = new GameHost(Play.NewDataDir());
		host.Wait(0.1f);
		Assert.Equal("Game Saved!", host.Text("Announcement_Panel.announceText"));
		// By 4.5 s in total, every start dirt child must be inactive, so the intro has finished
		// digging.
		host.Wait(4.4f);
		Transform startDirt = host.Get<Start_Animation>().startDirtObject;
		for (int i = 0; i < startDirt.childCount; i++)
		{
			Assert.False(startDirt.GetChild(i).gameObject.activeSelf);
		}
		Credits credits = host.Get<Credits>();
		Assert.True(credits.darkenPanel.activeSelf);

		// Accepting before the toggle is on plays the fail sound and leaves the darken panel up,
		// even 4 s later.
		host.Click("Credits.acceptPolicy");
		Assert.Same(host.Get<Sound>().upgradeFail, Camera.main.GetComponent<AudioSource>().lastOneShot);
		host.Wait(4f);
		Assert.True(credits.darkenPanel.activeSelf);
		Assert.False(host.Get<Tutorial>().tutorialCanvas.activeSelf && !host.Get<Tutorial>().mainGameCanvas.enabled);

		// Accepting after the toggle is set and confirmed clears the panel and stores Policy as 1.
		host.Set("Credits.currentToggle", "on");
		host.Click("Credits.confirm");
		host.Click("Credits.acceptPolicy");
		Assert.False(credits.darkenPanel.activeSelf);
		host.Wait(3f);
		Assert.False(host.Get<Tutorial>().mainGameCanvas.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("Policy"));
		Assert.NotEqual("Tutorial1.dirtCount = 0 Dirt", Assert.Single(host.Show("Tutorial1.dirtCount")));
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void TutorialStepsThroughItsDemosAndEndsInTheGameWhichTheNextRunEntersStraight()
	{
		string dir = Play.NewDataDir();
		GameHost host = Play.ToTutorial(dir);
		// The New Game popup's replay, before the game has started.
		host.Click("Game_Controller.startTutotial");
		host.Click("Tutorial.forward");
		Assert.Equal("Tutorial Step 2/4", host.Text("Tutorial.currentTutorialTextStep"));
		Assert.True(host.Get<Tutorial2>().gameObject.activeSelf);
		host.Click("Tutorial.forward");
		// Going forward then backward lands back on step 2.
		host.Click("Tutorial.backward");
		Assert.Equal("Tutorial Step 2/4", host.Text("Tutorial.currentTutorialTextStep"));
		host.Click("Tutorial.forward");
		host.Wait(2f);
		Assert.NotEqual("Tutorial3.dirtCount = 0 Dirt", Assert.Single(host.Show("Tutorial3.dirtCount")));
		host.Click("Tutorial.forward");
		Assert.Equal("Tutorial Step 4/4", host.Text("Tutorial.currentTutorialTextStep"));
		// The last forward leaves the tutorial, sets tutorialFirstRun to 2 and starts the game
		// with 0 Dirt.
		host.Click("Tutorial.forward");
		host.Wait(0.5f);
		Assert.Equal(2, PlayerPrefs.GetInt("tutorialFirstRun"));
		Assert.True(host.Get<Game_Controller>().gameStarted);
		Assert.Equal("0 Dirt", host.Text("Game_Controller.dirtCounter"));

		// A second host on the same directory starts with the game already running and its canvas
		// enabled.
		GameHost again = Play.Restarted(dir);
		Assert.True(again.Get<Game_Controller>().gameStarted);
		Assert.True(again.Get<Tutorial>().mainGameCanvas.enabled);
		Assert.Equal(0, host.Exceptions + again.Exceptions);
	}
}
