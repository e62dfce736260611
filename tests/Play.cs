// Starts the game through the host's scene, as the console program does, on a new data folder.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
	public static string NewDataDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "dig-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>The intro, the policy accepted, and the tutorial opened after the 6 s wait.</summary>
	public static GameHost ToTutorial(string dir = null)
	{
		GameHost host = new GameHost(dir ?? NewDataDir());
		host.Wait(4.5f);
		host.Set("Credits.currentToggle", "on");
		host.Click("Credits.confirm");
		host.Click("Credits.acceptPolicy");
		host.Wait(3f);
		return host;
	}

	/// <summary>A first run played into the game, with dirt to spend.</summary>
	public static GameHost Started(double dirt = 0, string dir = null)
	{
		GameHost host = ToTutorial(dir);
		host.Click("Tutorial.endTutorial");
		host.Wait(0.5f);
		host.Get<Game_Controller>().addDirtNoProgress(dirt);
		return host;
	}
}
