/*
 * Runs a repeating boost cycle: boostTimer counts down maxTime seconds, then spawnBoost picks a
 * random kind from the first generatorInt kinds (digger, foreman, refinery, dirt pile). Each
 * do...Reqs method checks its upgrade count and then arms the boost (collider and glow), applies
 * it at once when autoGen is set, or falls through to the next kind. Applied boosts run a cooldown
 * that fills rechargeBar, undoes the effect and restarts boostTimer.
 */
using UnityEngine;
using System.Collections;

public class Boost_Controller : MonoBehaviour {

	public Ground_Generator_Optimised currentG;
	public Game_Controller currentGC;
	public Sound soundManager;
	public TextMesh timeTillNext;
	float selectedTime;
	public int maxTime = 20;
	public bool isRefinery;
	public bool isDigger;
	public bool isForeman;
	public Collider2D refineryCollider;
	public Collider2D diggerCollider;
	public Collider2D foremanCollider;
	public Renderer refineryGlow;
	public Renderer foremanGlow;
	public Renderer diggerGlow;
	public Renderer foremanSkinGlow;
	public Renderer diggerSkinGlow;
	public Renderer refinerySkinGlow;
	public Upgrades currentU;
	public Quarry_Save currentQS;
	public GameObject rechargeBar;
	/// <summary>
	/// Size of the random pool, 1 to 4 in spawnBoost order; any other value makes spawnBoost do
	/// nothing, so the cycle stops.
	/// </summary>
	public int generatorInt;
	public bool autoGen;

	/// <summary>
	/// Only gI is stored; the three bool arguments are not used.
	/// </summary>
	public void setUpgradeUnlocks (bool u1, bool u2, bool u3, int gI) {
		generatorInt = gI;
	}

	public void startBoostTimer () {
		StartCoroutine (boostTimer ());
	}

	IEnumerator boostTimer () {
		float i = 0.0f;
		if (!timeTillNext.GetComponent<Renderer>().enabled) {
			timeTillNext.GetComponent<Renderer>().enabled = true;
		}
		while (i < maxTime) {
			i += Time.deltaTime;
			// n0 rounds the remaining seconds, so with maxTime 20 and i at 7.4 the label reads
			// Boost in 13s.
			timeTillNext.text = ("Boost in\n" + (maxTime - i).ToString ("n0") + "s");
			yield return null;
		}
		timeTillNext.text = ("Boost Ready!");
		spawnBoost ();
	}

	/// <summary>
	/// A missing upgrade falls through to foreman, refinery and dirt pile in turn, but stops and
	/// restarts the timer at the kind numbered generatorInt. For example, with generatorInt 3, a
	/// roll of 0 and no digger, foreman or refinery upgrades, no boost spawns and boostTimer runs
	/// again.
	/// </summary>
	void doDiggerReqs () {
		if (currentU.upgradeDiggerCount > 0) {
			// Without autoGen the boost is only armed; the flag, collider and glow stay on until
			// doDiggerBoost runs.
			if (!autoGen) {
				isDigger = true;
				diggerCollider.enabled = true;
				if (currentQS.currentData.diggerskinActive == 0) {
					diggerGlow.enabled = true;
				} else {
					diggerSkinGlow.enabled = true;
				}
			} else {
				soundManager.playBoost();
				doDiggerBoost();
			}
		} else {
			if (generatorInt == 1) {
				startBoostTimer();
			} else {
				doForemanReqs();
			}
		}
	}

	void doForemanReqs () {
		if (currentU.upgradeForemanCount > 0) {
			if (!autoGen) {
				isForeman = true;
				foremanCollider.enabled = true;
				if (currentQS.currentData.demonSkinActive == 0) {
					foremanGlow.enabled = true;
				} else {
					foremanSkinGlow.enabled = true;
				}
			} else {
				soundManager.playBoost();
				doAllSpecialBoost();
			}
		} else {
			if (generatorInt == 2) {
				startBoostTimer();
			} else {
				doRefineryReqs();
			}
		}
	}

	void doRefineryReqs () {
		if (currentU.upgradeRefineryCount > 0) {
			if (!autoGen) {
				isRefinery = true;
				refineryCollider.enabled = true;
				if (currentQS.currentData.factorySkinActive == 0) {
					refineryGlow.enabled = true;
				} else {
					refinerySkinGlow.enabled = true;
				}
			} else {
				soundManager.playBoost();
				doDoubleDirtValue();
			}
		} else {
			if (generatorInt == 3) {
				startBoostTimer();
			} else {
				doDirtPileReqs();
			}
		}
	}

	void doDirtPileReqs () {
		StartCoroutine (doFlatDirtAmount ());
	}

	void spawnBoost () {
		switch (generatorInt) {
		case 1:
			doDiggerReqs();
			break;
		case 2:
			// The int overload of Random.Range excludes the upper bound, so each case has equal
			// odds.
			int r2 = Random.Range(0, 2);
			switch (r2) {
			case 0:
				doDiggerReqs();
				break;
			case 1:
				doForemanReqs();
				break;
			}
			break;
		case 3:
			int r3 = Random.Range(0, 3);
			switch (r3) {
			case 0:
				doDiggerReqs();
				break;
			case 1:
				doForemanReqs();
				break;
			case 2:
				doRefineryReqs();
				break;
			}
			break;
		case 4:
			int r4 = Random.Range(0, 4);
			switch (r4) {
			case 0:
				doDiggerReqs();
				break;
			case 1:
				doForemanReqs();
				break;
			case 2:
				doRefineryReqs();
				break;
			case 3:
				doDirtPileReqs();
				break;
			}
			break;
		}
	}

	public void doAllSpecialBoost () {
		timeTillNext.text = ("Foreman\nBoost Active!");
		isForeman = false;
		foremanCollider.enabled = false;
		// Turns off whichever glow, plain or skin, was lit for the armed foreman.
		if (foremanGlow.enabled) {
			foremanGlow.enabled = false;
		} else if (foremanSkinGlow.enabled) {
			foremanSkinGlow.enabled = false;
		}
		// All blocks become gold or diamond with equal odds, until allSpecialCooldown reverts them
		// 10 seconds later.
		int rand = Random.Range (0, 2);
		switch (rand) {
		case 0:
			currentG.changeAllGold();
			break;
		case 1:
			currentG.changeAllDiamond();
			break;
		}
		StartCoroutine (allSpecialCooldown ());
	}

	IEnumerator allSpecialCooldown () {
		float i = 0.0f;
		while (i < 10.0f) {
			i += Time.deltaTime;
			// The bar's x scale grows from 0 to 2.6 across the cooldown (5 s in gives 1.3), and
			// its y scale is kept.
			rechargeBar.transform.localScale = Vector3.Lerp(new Vector3(0.0f, rechargeBar.transform.localScale.y,1.0f), new Vector3(2.6f,rechargeBar.transform.localScale.y,1.0f), i / 10.0f);
			yield return null;
		}
		// Empties the bar, reverts the blocks and restarts boostTimer, closing the boost loop.
		rechargeBar.transform.localScale = new Vector3(0.0f, rechargeBar.transform.localScale.y,1.0f);
		currentG.changeAllBlocksBack ();
		StartCoroutine (boostTimer ());
	}
	
	public void doDiggerBoost () {
		timeTillNext.text = ("Digger\nBoost Active!");
		currentGC.setDiggerBoost ();
		StartCoroutine (diggerBoostCooldown ());
	}
	IEnumerator diggerBoostCooldown () {
		isDigger = false;
		diggerCollider.enabled = false;
		if (diggerGlow.enabled) {
			diggerGlow.enabled = false;
		} else {
			diggerSkinGlow.enabled = false;
		}
		float i = 0.0f;
		while (i < 20.0f) {
			i += Time.deltaTime;
			rechargeBar.transform.localScale = Vector3.Lerp(new Vector3(0.0f, rechargeBar.transform.localScale.y,1.0f), new Vector3(2.6f,rechargeBar.transform.localScale.y,1.0f), i / 20.0f);
			yield return null;
		}
		rechargeBar.transform.localScale = new Vector3(0.0f, rechargeBar.transform.localScale.y,1.0f);
		currentGC.endDiggerBoost ();
		StartCoroutine (boostTimer ());
	}
	
	public IEnumerator doFlatDirtAmount () {
		// The dirt gift is immediate; the 3 second wait only keeps the message visible before the
		// next countdown.
		currentGC.giveTenPercentDirt ();
		currentGC.updateVisualDirt (true, true);
		float i = 0.0f;
		timeTillNext.text = "+4% Dirt!";
		while (i < 3.0f) {
			i += Time.deltaTime;
			yield return null;
		}
		StartCoroutine (boostTimer ());
	}

	public void doDoubleDirtValue () {
		timeTillNext.text = ("Refinery\nBoost Active!");
		isRefinery = false;
		refineryCollider.enabled = false;
		if (refineryGlow.enabled) {
			refineryGlow.enabled = false;
		} else {
			refinerySkinGlow.enabled = false;
		}
		currentGC.setDoubleDirt ();
		StartCoroutine (doubleDirtCooldown ());
	}
	IEnumerator doubleDirtCooldown () {
		float i = 0.0f;
		while (i < 20.0f) {
			i += Time.deltaTime;
			rechargeBar.transform.localScale = Vector3.Lerp(new Vector3(0.0f, rechargeBar.transform.localScale.y,1.0f), new Vector3(2.6f,rechargeBar.transform.localScale.y,1.0f), i / 20.0f);
			yield return null;
		}
		rechargeBar.transform.localScale = new Vector3(0.0f, rechargeBar.transform.localScale.y,1.0f);
		currentGC.endDoubleDirt ();
		StartCoroutine (boostTimer ());
	}
}
