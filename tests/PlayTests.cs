// Jobs 4 to 8: tap to dig, the auto digger, gnomes, lands, day and night.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test here builds its own host through Play and ends by asserting the host recorded no
/// exceptions.
/// </summary>
public class PlayTests
{
	/// <summary>Digs up to and through the next gnome block; the gnome leaves within 1.5 s.</summary>
	static GnomeMovement SendGnome(GameHost host)
	{
		Game_Controller gc = host.Get<Game_Controller>();
		// The bound of 644 is two fields of 322 blocks, so the search ends even if no block of
		// type 5 comes up; digging one block at a time stops with a type 5 block as the current
		// one.
		for (int i = 0; i < 644 && gc.currentGround[gc.currentGroundProgress].currentType != 5; i++)
		{
			Play.Dig(host, 1);
		}
		// This extra block is the type 5 block itself, and mining it sends the gnome.
		Play.Dig(host, 1);
		// 1.6 s is just past the 1.5 s within which the gnome is expected to have left.
		host.Wait(1.6f);
		// The newest gnome is the one nearest the spawn that still carries dirt.
		return Engine.objects.Select(o => o.GetComponent<GnomeMovement>())
			.Where(g => g != null && g.gameObject.activeInHierarchy && g.dirtCounter.text != "")
			.OrderByDescending(g => g.transform.position.x).First();
	}

	[Fact]
	public void EveryThirdTapMinesABlockAndAFullFieldRollsANewOne()
	{
		GameHost host = Play.Started();
		Game_Controller gc = host.Get<Game_Controller>();
		Transform block = gc.currentGround[0].transform;
		// Two taps change nothing yet: the counter still reads 0 Dirt, and only the third tap
		// mines a block, which is why Play.Dig taps three times per block.
		host.Tap();
		host.Tap();
		Assert.Equal("0 Dirt", host.Text("Game_Controller.dirtCounter"));
		host.Tap();
		Assert.Equal("1 Dirt", host.Text("Game_Controller.dirtCounter"));
		Assert.Equal("+1", host.Text("Game_Controller.announceObject(Clone)"));
		// The character stands 0.12 to the right of the mined block at the same height, compared
		// to four decimal places.
		Assert.Equal(block.position.x + 0.12f, gc.character.transform.position.x, 4);
		Assert.Equal(block.position.y, gc.character.transform.position.y, 4);
		Assert.True(gc.currentGround[0].isHidden);
		// Single also asserts that exactly one active dirt piece was dropped for the block.
		GameObject piece = Engine.objects.Single(o => o.name == "Dirt_Dropper.dirt(Clone)" && o.activeSelf);
		// After 0.2 s the piece has fallen below dd1, and after 0.7 s in all it has been switched
		// off.
		host.Wait(0.2f);
		Assert.True(piece.transform.position.y < gc.dd1.transform.position.y);
		host.Wait(0.5f);
		Assert.False(piece.activeSelf);

		// Together with the first block this makes 322, one full field: the mine counts as
		// completed and progress returns to block 0, shown again.
		Play.Dig(host, 321);
		Assert.Equal(": 322", host.Text("Statistics.blocks_Mined"));
		Assert.Equal(": 1", host.Text("Statistics.mines_Completed"));
		Assert.Equal(0, gc.currentGroundProgress);
		Assert.False(gc.currentGround[0].isHidden);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void ABoughtDiggerMinesABlockEveryAutoDigTimeWithoutTaps()
	{
		GameHost host = Play.Started(1000);
		Game_Controller gc = host.Get<Game_Controller>();
		host.Click("Upgrades.upgradeDigger", "true");
		Assert.Equal(4, gc.autoDigTime);
		double dirt = gc.dirt;
		// With an autoDigTime of 4 no block is dug at 3.8 s, one is dug by 4.2 s, and by 12.2 s
		// the blocks dug at 4, 8 and 12 s make three.
		host.Wait(3.8f);
		Assert.Equal(0, gc.overallBlocks);
		host.Wait(0.4f);
		Assert.Equal(1, gc.overallBlocks);
		Assert.True(gc.dirt > dirt);
		host.Wait(8f);
		Assert.Equal(3, gc.overallBlocks);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void AMinedGnomeBlockSendsAGnomeThatDeliversItsDirtAtGnomeEnd()
	{
		GameHost host = Play.SpecialField();
		Game_Controller gc = host.Get<Game_Controller>();
		GnomeMovement gnome = SendGnome(host);
		// The counter's first character is dropped so the rest parses as the amount carried.
		double carried = double.Parse(gnome.dirtCounter.text.Substring(1));
		Assert.Equal(gc.gnomeSpawn.position.y, gnome.transform.position.y);
		double lifetime = gc.overallDirt;
		// The counter empties when the dirt is handed over; 90 frames bound the wait.
		for (int i = 0; i < 90 && gnome.dirtCounter.text != ""; i++)
		{
			host.Wait(Engine.FrameTime);
		}
		// Lifetime dirt grows by exactly the amount the gnome carried.
		Assert.Equal(lifetime + carried, gc.overallDirt);
		// The gnome must end no more than 0.05 to the right of the GnomeEnd marker.
		Assert.True(gnome.transform.position.x - GameObject.FindGameObjectWithTag("GnomeEnd").transform.position.x < 0.05f);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void ASpecialGnomeRollReachesOresWorthMoreThanCoal()
	{
		GameHost host = Play.SpecialField();
		// Five rolls of coal (x2) make 10; any copper, silver, gold or diamond roll makes more.
		bool more = false;
		// Up to 15 gnomes are sent, stopping at the first carrying more than 10.
		for (int i = 0; i < 15 && !more; i++)
		{
			more = double.Parse(SendGnome(host).dirtCounter.text.Substring(1)) > 10;
		}
		Assert.True(more);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void LifetimeDirtPastEachGoalOpensTheNextLandWithItsHeadlineLooksAndBonus()
	{
		GameHost host = Play.Started();
		Game_Controller gc = host.Get<Game_Controller>();
		Day_Night dn = host.Get<Day_Night>();
		// Block 5 stands for the field; its sprite is expected to change with each land.
		Change_Block_Events block = gc.currentGround[5];
		// Before any goal the bar shows no progress towards the first goal of 1.00b.
		Assert.Equal("0 / 1.00b", host.Text("Game_Controller.progressBarText"));
		var lands = new[] {
			new { goal = "1e9", headline = "UnderWater_Transition.underwaterText", sky = dn.underwaterSky, dirt = block.underwaterDirt, progress = "1.00b / 1.00q" },
			new { goal = "1e15", headline = "Moon_Transition.moonText", sky = dn.moonSky, dirt = block.moonDirt, progress = "1.00q / 1.00s" },
			new { goal = "1e21", headline = "Sun_Transition.sunText", sky = dn.sunSky, dirt = block.sunDirt, progress = "1.00s / 1.00oct" },
			new { goal = "1e27", headline = "Dimension_Transition.dimensionText", sky = dn.dirtSky.gameObject, dirt = block.baseDirtBlock, progress = "1.00oct" }
		};
		// Each goal is clicked in as lifetime dirt, opening land 1 to 4 in turn; land 3, for
		// example, gives a modifier of 1.5 and "Bonus dirt: 150%".
		for (int land = 1; land <= 4; land++)
		{
			host.Click("Game_Controller.addDirt", lands[land - 1].goal);
			Assert.NotEqual("", host.Text(lands[land - 1].headline));
			Assert.Equal(land, gc.currentLand);
			Assert.Equal(0.5f * land, gc.landDirtModifier);
			Assert.Equal("Bonus dirt: " + 50 * land + "%", host.Text("Statistics.Bonus_Dirt"));
			Assert.Equal(lands[land - 1].progress, host.Text("Game_Controller.progressBarText"));
			Assert.True(lands[land - 1].sky.activeSelf);
			Assert.Same(lands[land - 1].dirt, block.GetComponent<SpriteRenderer>().sprite);
			// The headline is expected to clear within 5 s, before the next land opens.
			host.Wait(5f);
			Assert.Equal("", host.Text(lands[land - 1].headline));
		}
		// Opening a later land switches the earlier land's sky off.
		Assert.False(dn.underwaterSky.activeSelf);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void SixtySecondsOfDayThenOfNightAndEachDayEndCountsACycle()
	{
		GameHost host = Play.Started();
		Day_Night dn = host.Get<Day_Night>();
		Assert.True(dn.skySprite.gameObject.activeSelf);
		Assert.False(dn.nightSky.activeSelf);
		// These 55 s come on top of the 8 s that Started already waits.
		host.Wait(55f);
		Assert.True(dn.nightSky.activeSelf && dn.stars.activeSelf && dn.moon.activeSelf);
		Assert.False(dn.skySprite.gameObject.activeSelf);
		Assert.Equal(": 1", host.Text("Statistics.day_Cycles"));
		// A further 60 s brings the day back, and the count stays at 1 because only a day's end
		// counts a cycle.
		host.Wait(60f);
		Assert.True(dn.skySprite.gameObject.activeSelf && dn.sun.activeSelf);
		Assert.False(dn.nightSky.activeSelf);
		Assert.Equal(": 1", host.Text("Statistics.day_Cycles"));
		// The other lands run their own cycles and count their days too.
		foreach (string goal in new[] { "1e9", "1e15", "1e21" })
		{
			// Each goal opens the next land, and 120 s runs one full day and night there, adding
			// one cycle per land.
			host.Click("Game_Controller.addDirt", goal);
			host.Wait(120f);
		}
		Assert.Equal(": 4", host.Text("Statistics.day_Cycles"));
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void TheFirstNightInTheDirtDimensionShowsTheNightSky()
	{
		GameHost host = Play.Started();
		Day_Night dn = host.Get<Day_Night>();
		// 1e27 is the goal of the dirt dimension, the fourth land in the lands test.
		host.Click("Game_Controller.addDirt", "1e27");
		Assert.True(dn.dirtSky.gameObject.activeSelf);
		Assert.False(dn.dirtNightSky.activeSelf);
		host.Wait(55f);
		Assert.Equal(": 1", host.Text("Statistics.day_Cycles"));
		Assert.True(dn.dirtNightSky.activeSelf && dn.stars.activeSelf);
		Assert.False(dn.dirtSky.gameObject.activeSelf);
		Assert.Equal(0, host.Exceptions);
	}
}
