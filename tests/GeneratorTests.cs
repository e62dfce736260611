// Jobs 11 and 23: the generator, its upgrades and boosts, and the generator info popup.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Runs whole games through GameHost to check the generator: buying it and its three upgrades in
/// order, the 20-second cycle that ends in one of four outcomes, the foreman boost's hold on block
/// looks and pay, and the generator tutorial popup. The helpers judge outcomes by what the scene
/// shows rather than by internal state. These are the countdown label, the one sprite a block
/// shows, and the "+N" a mined block pops up. That last is divided by the block's worth from Pays,
/// so pay rates compare across block types. Every test ends by asserting that the host caught no
/// exceptions.
/// </summary>
public class GeneratorTests
{
	/// <summary>What a block of each code pays at base 1: dirt, coal, copper, silver, gold, gnome, diamond.</summary>
	static readonly double[] Pays = { 1, 2, 4, 6, 11, 1, 101 };

	/// <summary>
	/// The countdown label reads "Boost in ..." while waiting and otherwise carries an outcome such
	/// as "Boost Ready!", "+4% Dirt!" or a building name with "Boost Active!".
	/// </summary>
	static string Boost(GameHost host)
	{
		return host.Get<Boost_Controller>().timeTillNext.text;
	}

	/// <summary>Waits out the running boost and the countdown; returns what shows then, with the dirt just before.</summary>
	static string NextBoost(GameHost host, out double dirtBefore)
	{
		// The first loop lets any running boost or message end, for up to 1800 frames (60 s at
		// 1/30 s a frame). The second waits through the countdown for up to 900 frames (30 s),
		// sampling dirt each frame so dirtBefore is the amount one frame before the outcome
		// appears.
		dirtBefore = host.Get<Game_Controller>().dirt;
		for (int i = 0; i < 1800 && !Boost(host).StartsWith("Boost in"); i++)
		{
			host.Wait(Engine.FrameTime);
		}
		for (int i = 0; i < 900 && Boost(host).StartsWith("Boost in"); i++)
		{
			dirtBefore = host.Get<Game_Controller>().dirt;
			host.Wait(Engine.FrameTime);
		}
		return Boost(host);
	}

	/// <summary>The code of the one look a block shows (same codes as Pays).</summary>
	static int Look(Change_Block_Events b)
	{
		// Codes 1 to 6 map onto the ore renderers by index c - 1, and code 0 (dirt) is the block's
		// own SpriteRenderer being enabled; Assert.Single fails if a block shows no look or
		// several at once.
		SpriteRenderer[] ores = { b.coal, b.copper, b.silver, b.gold, b.gnome, b.diamond };
		List<int> shown = Enumerable.Range(1, 6).Where(c => ores[c - 1].gameObject.activeSelf).ToList();
		if (b.GetComponent<SpriteRenderer>().enabled)
		{
			shown.Add(0);
		}
		return Assert.Single(shown);
	}

	/// <summary>The "+N" the last mined block popped up.</summary>
	static double Popped(GameHost host)
	{
		// Drops the leading "+" and parses with the invariant culture, so a decimal point reads
		// the same on any machine.
		return double.Parse(host.Text("Game_Controller.announceObject(Clone)").Substring(1), CultureInfo.InvariantCulture);
	}

	/// <summary>Waits for the digger's next block; its pay divided by the block's worth.</summary>
	static double DiggerPayPerWorth(GameHost host)
	{
		Game_Controller gc = host.Get<Game_Controller>();
		double blocks = gc.overallBlocks;
		int type = 0;
		// type is re-read each frame until overallBlocks changes, so it names the block that sat
		// at the dig point just before the digger took it; the loop gives up after 300 frames (10
		// s). Dividing by Pays leaves the multiplier, e.g. a gold block popping +22 gives 22 / 11
		// = 2.
		for (int i = 0; i < 300 && gc.overallBlocks == blocks; i++)
		{
			type = gc.currentGround[gc.currentGroundProgress].currentType;
			host.Wait(Engine.FrameTime);
		}
		return Popped(host) / Pays[type];
	}

	[Fact]
	public void TheBuiltGeneratorReadiesABoostEveryTwentySecondsThatATapOnTheLitBuildingFires()
	{
		// The starting 1.4e9 must pay for the three buildings plus the generator and its upgrades,
		// which come to 1.25e9 at the prices the next test checks.
		GameHost host = Play.Started(1.4e9);
		Game_Controller gc = host.Get<Game_Controller>();
		Boost_Controller bc = host.Get<Boost_Controller>();
		Ground_Generator_Optimised ground = host.Get<Ground_Generator_Optimised>();
		host.Click("Upgrades.upgradeDigger", "true");
		host.Click("Upgrades.upgradeForeman", "true");
		host.Click("Upgrades.upgradeRefinery", "true");
		// The unboosted multiplier, measured once so the refinery branch below can check that it
		// doubles.
		double basePay = DiggerPayPerWorth(host);
		host.Click("Generator_Manager.buyGenerator");
		Assert.Equal("Generator Built!", Play.Announced(host));
		host.Click("Generator_Manager.getUpgrade1");
		host.Click("Generator_Manager.getUpgrade2");
		host.Click("Generator_Manager.getUpgrade3");
		// Building the generator and taking all three upgrades puts the boost controller at level
		// 4.
		Assert.Equal(4, bc.generatorInt);
		// The first boost comes 20 s after the last upgrade: at 19.8 s the countdown still shows,
		// and at 20 s it has gone.
		host.Wait(19.8f);
		Assert.StartsWith("Boost in", Boost(host));
		host.Wait(0.2f);
		Assert.DoesNotContain("Boost in", Boost(host));

		// Each cycle ends either with a 4% dirt gain or with exactly one building's collider
		// enabled, whose tag names the boost. Outcomes are random, so the loop runs until all four
		// have appeared or 60 cycles pass.
		Collider2D[] buildings = { bc.diggerCollider, bc.foremanCollider, bc.refineryCollider };
		HashSet<string> seen = new HashSet<string>();
		for (int cycle = 0; cycle < 60 && seen.Count < 4; cycle++)
		{
			double dirtBefore;
			if (NextBoost(host, out dirtBefore) == "+4% Dirt!")
			{
				// 1.0399 rather than 1.04 leaves room for rounding in the 4% gain.
				Assert.True(gc.dirt >= dirtBefore * 1.0399);
				seen.Add("Dirt");
				continue;
			}
			Assert.Equal("Boost Ready!", Boost(host));
			string lit = Assert.Single(buildings, c => c.enabled).tag;
			seen.Add(lit);
			double blocks = gc.overallBlocks;
			host.Tap(lit);
			// The tap fires the boost: the label names the building and every building collider is
			// disabled again.
			Assert.Equal(lit + "\nBoost Active!", Boost(host));
			Assert.DoesNotContain(buildings, c => c.enabled);
			if (lit == "Digger")
			{
				// Digger boost: at least three blocks are mined within one second.
				host.Wait(1f);
				Assert.True(gc.overallBlocks - blocks >= 3);
			}
			else if (lit == "Foreman")
			{
				// Foreman boost: every visible block shares one look, which must be gold (4) or
				// diamond (6).
				int shown = Assert.Single(ground.currentBlocks.Where(b => !b.isHidden).Select(Look).Distinct());
				Assert.Contains(shown, new[] { 4, 6 });
			}
			else
			{
				// Refinery boost: the digger's pay per worth is exactly twice basePay.
				Assert.Equal(2 * basePay, DiggerPayPerWorth(host));
			}
		}

		Assert.Equal(4, seen.Count);

		// Once the auto generator is researched, the outcome fires with no tap, so the label reads
		// active or dirt and no building stays lit.
		host.Click("Research_Lab_Manager.buyAutoGenerator");
		double before;
		Assert.Matches("Boost Active!|Dirt!", NextBoost(host, out before));
		Assert.DoesNotContain(buildings, c => c.enabled);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void GeneratorUpgradesGoInOrderEachOnceAndOnlyForTheirPriceWhichTurnsTheirButtonGreen()
	{
		GameHost host = Play.Started();
		Game_Controller gc = host.Get<Game_Controller>();
		Generator_Manager gm = host.Get<Generator_Manager>();
		Image[] buttons = { gm.generatorMainButton, gm.generatorButton1, gm.generatorButton2, gm.generatorButton3 };
		Text[] prices = { null, gm.u1Price, gm.u2Price, gm.u3Price };
		string[] buys = { "buyGenerator", "getUpgrade1", "getUpgrade2", "getUpgrade3" };
		double[] costs = { 10000000, 40000000, 200000000, 1000000000 };
		// Bought out of order, the next upgrade names what it still needs.
		string[] ahead = { null, "Requires Upgrade 1!", "Requires Upgrade 1 & 2!", null };
		host.Click("Generator_Manager.setGenUpgradesActive");
		// Each round tops dirt up to one below the price and checks that the button is red and the
		// buy refused. It then adds the last unit, so the button turns green and the buy spends
		// exactly all the dirt.
		for (int i = 0; i < 4; i++)
		{
			// A frame passes after each dirt change so the manager can recolour the button before
			// it is checked.
			gc.addDirtNoProgress(costs[i] - 1);
			host.Wait(Engine.FrameTime);
			Assert.Same(gm.redSprite, buttons[i].sprite);
			host.Click("Generator_Manager." + buys[i]);
			Assert.Equal("Need More Dirt!", Play.Announced(host));
			// Trying the next upgrade while an earlier one is missing names what is still needed;
			// ahead is null where that check is not made.
			if (ahead[i] != null)
			{
				host.Click("Generator_Manager." + buys[i + 1]);
				Assert.Equal(ahead[i], Play.Announced(host));
			}

			gc.addDirtNoProgress(1);
			host.Wait(Engine.FrameTime);
			Assert.Same(gm.greenSprite, buttons[i].sprite);
			host.Click("Generator_Manager." + buys[i]);
			Assert.Equal(i == 0 ? "Generator Built!" : "Generator Upgraded!", Play.Announced(host));
			Assert.Equal(i + 1, gm.generatorInt);
			// Dirt at 0 shows the price is exactly costs[i], e.g. 40000000 for upgrade 1.
			Assert.Equal(0, gc.dirt);
			// The generator itself has no price label (prices[0] is null), so the "Purchased" and
			// repeat-buy checks start at upgrade 1.
			if (i > 0)
			{
				Assert.Equal("Purchased", prices[i].text);
				host.Click("Generator_Manager." + buys[i]);
				Assert.Equal("Already Purchased!", Play.Announced(host));
			}
		}
		Assert.Equal(4, host.Get<Boost_Controller>().generatorInt);
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void AfterAForemanBoostEachBlockShowsTheOreItPaysAndGnomeBlocksSendGnomes()
	{
		GameHost host = Play.SpecialField();
		Game_Controller gc = host.Get<Game_Controller>();
		Ground_Generator_Optimised ground = host.Get<Ground_Generator_Optimised>();
		host.Click("Generator_Manager.buyGenerator");
		host.Click("Generator_Manager.getUpgrade1");

		double dirtBefore;
		// The first outcome here must be a ready boost, and the tap assumes the Foreman building
		// is the one lit.
		Assert.Equal("Boost Ready!", NextBoost(host, out dirtBefore));
		host.Tap("Foreman");
		// After 10.1 s the boost is over and the countdown is back, yet each block still shows the
		// ore its type pays.
		host.Wait(10.1f);
		Assert.StartsWith("Boost in", Boost(host));
		Assert.All(ground.currentBlocks, b => Assert.Equal(b.currentType, Look(b)));

		HashSet<int> mined = new HashSet<int>();
		// Digs one block at a time until all six ore looks have been mined, checking that each
		// popped pay equals the look's worth, e.g. a diamond pops +101.
		while (mined.Count < 6)
		{
			int look = Look(gc.currentGround[gc.currentGroundProgress]);
			Play.Dig(host, 1);
			Assert.Equal(Pays[look], Popped(host));
			// The first gnome block must bring out an active object with GnomeMovement within 1.6
			// s.
			if (look == 5 && !mined.Contains(5))
			{
				host.Wait(1.6f);
				Assert.Contains(Engine.objects, o => o.activeInHierarchy && o.GetComponent<GnomeMovement>() != null);
			}
			// Dirt (0) is not counted, so the loop ends only once all six ores have been mined.
			if (look != 0)
			{
				mined.Add(look);
			}
		}
		Assert.Equal(0, host.Exceptions);
	}

	[Fact]
	public void GeneratorPopupShowsTheBoostLinesAndCountdownDemoThenOkClosesIt()
	{
		GameHost host = Play.Started();
		Generator_Tutorial popup = host.Get<Generator_Tutorial>();
		host.Click("Generator_Tutorial.setNext");
		// After setNext no active object named Generator_Tutorial.next remains, and the info lines
		// carry the boost text.
		Assert.Null(GameObject.Find("Generator_Tutorial.next"));
		Assert.Equal("Occasionally The generator", popup.info1.text);
		Assert.Equal("glows for 20s boost!", popup.info4.text);
		// The demo countdown shows "2" after 1 s and "Boost Ready!" with the digger glowing after
		// a further 2.1 s. After 1.6 s more the glow is off, the OK collider is enabled and the
		// count has restarted at "3".
		host.Wait(1f);
		Assert.Equal("2", popup.generatorCount.text);
		host.Wait(2.1f);
		Assert.Equal("Boost Ready!", popup.generatorCount.text);
		Assert.True(popup.diggerGlow.enabled);
		host.Wait(1.6f);
		Assert.False(popup.diggerGlow.enabled);
		Assert.True(popup.okBorder.GetComponent<Collider2D>().enabled);
		Assert.Equal("3", popup.generatorCount.text);

		host.Click("Generator_Tutorial.setOK");
		// OK removes the popup, so no active object of that name remains.
		Assert.Null(GameObject.Find("Generator_Tutorial"));
		Assert.Equal(0, host.Exceptions);
	}
}
