// Starts the game through the host's scene, as the console program does, on a new data folder.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;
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

	/// <summary>A later start on dir's save, through the intro straight into the game.</summary>
	public static GameHost Restarted(string dir)
	{
		GameHost host = new GameHost(dir);
		host.Wait(7f);
		return host;
	}

	public static void Dig(GameHost host, int blocks)
	{
		for (int i = 0; i < blocks * 3; i++)
		{
			host.Tap();
		}
	}

	/// <summary>The foreman at 99 % and a new field dug to, so every block is special.</summary>
	public static GameHost SpecialField()
	{
		GameHost host = Started(1e25);
		for (int i = 0; i < 99; i++)
		{
			host.Click("Upgrades.upgradeForeman", "false");
		}
		Dig(host, 322);
		host.Wait(5f);
		return host;
	}

	/// <summary>The text of the named Text or TextMesh object, active or not.</summary>
	public static string Text(this GameHost host, string name)
	{
		GameObject o = Engine.objects.First(g => g.name == name);
		Text text = o.GetComponent<Text>();
		return text != null ? text.text : o.GetComponent<TextMesh>().text;
	}

	/// <summary>The message queued last on the announcement panel.</summary>
	public static string Announced(GameHost host)
	{
		return host.Get<Announcement_Panel>().announceQueue.Last();
	}

	/// <summary>Writes a save file in the game's own Marshal layout, as Save_Load's StructToByteArray does.</summary>
	public static void WriteFile<T>(string dir, string name, T data) where T : struct
	{
		byte[] buf = new byte[Marshal.SizeOf(data)];
		GCHandle handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
		Marshal.StructureToPtr(data, handle.AddrOfPinnedObject(), false);
		handle.Free();
		File.WriteAllBytes(Path.Combine(dir, name), buf);
	}

	public static Save_Load.saveDataDirtIncTwo ReadFile(string dir, string name = "DirtTwoData.dat")
	{
		GCHandle handle = GCHandle.Alloc(File.ReadAllBytes(Path.Combine(dir, name)), GCHandleType.Pinned);
		Save_Load.saveDataDirtIncTwo data = Marshal.PtrToStructure<Save_Load.saveDataDirtIncTwo>(handle.AddrOfPinnedObject());
		handle.Free();
		return data;
	}
}
