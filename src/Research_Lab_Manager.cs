/*
 * Sells one-time research upgrades for dirt and applies their effects to other controllers. Each
 * upgrade has an int flag on this class: 0 means not bought and 1 means bought, while
 * tapMultiplier has three levels (0, 1, 2). To restore saved state, call setResearchVars to copy
 * the saved flags, then setActiveResearchVars to push each bought effect onto the game, mine,
 * boost, percentage and upgrade controllers. While the lab view is active (set by
 * moveCamToResearch, cleared by diableResearchLab), Update colours each button by affordability or
 * marks it active. The buy methods check the price against currentGC.dirt, set the flag, apply the
 * effect, remove the dirt and report through the announcement panel and sound manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Research_Lab_Manager : MonoBehaviour {
	//bools
	public int offlineDigger;
	public int offlineMines;
	public int specialBlockBoost;
	public int autoGenerator;
	public int gnomeBoost;
	public int tapMultiplier;
	public int allDiamondMines;
	public int priceReduction;

	//current managers

	public Game_Controller currentGC;
	public Mine_Controller currentMC;
	public Boost_Controller currentBC;
	public Percentage_Upgrades currentPU;
	public Announcement_Panel currentAP;
	public Upgrades currentU;
	public Sound soundManager;

	/// <summary>
	/// Only its x and y are used; moveCamToResearch keeps the camera's own z.
	/// </summary>
	public Transform camPos;
	/// <summary>
	/// Gates all of Update, so the lab buttons are only refreshed while this is true.
	/// </summary>
	public bool researchLabActive;

	//text
	public Text dirtText;

	/// <summary>
	/// Source text that Update copies into dirtText, so the lab shows the same dirt figure as the
	/// main view.
	/// </summary>
	public TextMesh mainDirtText;

	//images
	public Sprite greenSprite;
	public Sprite redSprite;
	public Image diggerButton;
	public Image specialButton;
	public Image generatorButton;
	public Image gnomeButton;
	public Image tapButton;
	public Image mineButton;
	public Image diamondButton;
	public Image priceButton;
	public Image tapButtonFirst;

	public GameObject diggerActive;
	public GameObject specialActive;
	public GameObject generatorActive;
	public GameObject gnomeActive;
	public GameObject tapActive;
	public GameObject mineActive;
	public GameObject diamondActive;
	public GameObject priceActive;
	public GameObject tapFirstActive;

	public Text diggerText;
	public Text specialText;
	public Text generatorText;
	public Text gnomeText;
	public Text tapText;
	public Text mineText;
	public Text diamondText;
	public Text priceText;
	public Text tapFirstText;

	public Sprite activeSprite;

	//prices
	private double offlineDiggerPrice = 10000;
	private double specialBlockBoostPrice = 50000;
	private double autoGeneratorPrice = 100000000;
	private double gnomeBoostPrice = 100000000000;
	private double tapMultiplierPriceFirst = 10000000000000;
	private double tapMultiplierPrice = 10000000000000000;
	private double offlineMinesPrice = 10000000000000000000;
	private double allDiamondMinesPrice = 1000000000000000000000d;
	private double priceReductionPrice = 100000000000000000000000000000d;

	/// <summary>
	/// Only copies values into the flags and triggers no effects; call setActiveResearchVars
	/// afterwards. The parameter order (od, om, sbb, ag, gb, tm, adm, pr) differs from the
	/// assignment order, so match callers by name.
	/// </summary>
	public void setResearchVars(int od,int om,int sbb,int ag, int gb,int tm, int adm, int pr){
		offlineDigger = od;
		offlineMines = om;
		specialBlockBoost = sbb;
		autoGenerator = ag;
		tapMultiplier = tm;
		allDiamondMines = adm;
		priceReduction = pr;
		gnomeBoost = gb;


	}
	/// <summary>
	/// Applies effects only for flags equal to 1. The tap check uses != 0, so levels 1 and 2 both
	/// just turn on the same tapMultiplierActive flag.
	/// </summary>
	public void setActiveResearchVars(){
		if(offlineDigger == 1)
		{
			setOfflineDiggerOn();
		}
		if(offlineMines == 1){
			setOfflineMinesOn ();
		}
		if(autoGenerator == 1){
			setAutoGeneratorOn ();
		}
		if(specialBlockBoost == 1){
			setSpecialBoostOn();
		}
		if(tapMultiplier != 0){
			setTapMultiplierOn();
		}
		if(allDiamondMines == 1){
			setAllDiamondMinesOn();
		}
		if(priceReduction == 1){
			setAllPriceReductionOn();
		}
		if(gnomeBoost == 1){
			setGnomeBoostOn();
		}
	}
	/// <summary>
	/// Turns on the effect of every upgrade whose flag is still 0 but leaves the flags unchanged.
	/// Update therefore keeps showing these upgrades as unbought and purchasable.
	/// </summary>
	public void setActiveResearchVarsTEST(){
		if(offlineDigger == 0)
		{
			setOfflineDiggerOn();
		}
		if(offlineMines == 0){
			setOfflineMinesOn ();
		}
		if(autoGenerator == 0){
			setAutoGeneratorOn ();
		}
		if(specialBlockBoost == 0){
			setSpecialBoostOn();
		}
		if(tapMultiplier == 0){
			setTapMultiplierOn();
		}
		if(allDiamondMines == 0){
			setAllDiamondMinesOn();
		}
		if(priceReduction == 0){
			setAllPriceReductionOn();
		}
		if(gnomeBoost == 0){
			setGnomeBoostOn();
		}
	}

	void setTapMultiplierOn(){
		currentGC.tapMultiplierActive = true;
	}
	void setOfflineDiggerOn(){
		currentMC.offlineDigger = true;
	}
	void setOfflineMinesOn(){
		currentMC.offlineMine = true;
	}
	void setSpecialBoostOn(){
		currentGC.specialBoostActive = true;
	}
	void setAutoGeneratorOn(){
		currentBC.autoGen = true;
	}
	void setGnomeBoostOn(){
		currentGC.gnomeBoostActive = true;
	}
	/// <summary>
	/// Unlike the other setters, this sets no flag; it only asks currentMC to recompute return
	/// amounts.
	/// </summary>
	void setAllDiamondMinesOn(){
		currentMC.recalculateReturnAmounts();
	}
	/// <summary>
	/// Recomputes prices in three controllers (mine, percentage upgrades, upgrades); it sets no
	/// flag of its own.
	/// </summary>
	void setAllPriceReductionOn(){
		currentMC.recalculatePrices ();
		currentPU.recalcualtePrices();
		currentU.recalculatePrices();
	}
	/// <summary>
	/// Only stops Update's refresh; it does not move the camera back.
	/// </summary>
	public void diableResearchLab(){
		researchLabActive = false;
	}
	// Update is called once per frame
	void Update () {
		// Same pattern for each upgrade: if unbought, the button is green when dirt ≥ price and
		// red otherwise; if bought, the active overlay, the "ACTIVE" text and activeSprite are set
		// once. The sprite-inequality and activeSelf checks stop the same value being reassigned
		// every frame.
		if(researchLabActive){
			if(offlineDigger == 0){
				if(currentGC.dirt >= offlineDiggerPrice){
					if(diggerButton.sprite != greenSprite){
						diggerButton.sprite = greenSprite;
					}
				}
				else{
					if(diggerButton.sprite != redSprite){
						diggerButton.sprite = redSprite;
					}
				}
			}
			else{
				if(!diggerActive.activeSelf){
					diggerActive.SetActive(true);
					diggerText.text = "ACTIVE";
					diggerButton.sprite = activeSprite;
				}
			}
			if(offlineMines == 0){
				if(currentGC.dirt >= offlineMinesPrice){
					if(mineButton.sprite != greenSprite){
						mineButton.sprite = greenSprite;
					}
				}
				else{
					if(mineButton.sprite != redSprite){
						mineButton.sprite = redSprite;
					}
				}
			}
			else{
				if(!mineActive.activeSelf){
					mineActive.SetActive(true);
					mineText.text = "ACTIVE";
					mineButton.sprite = activeSprite;
				}
			}
			if(specialBlockBoost == 0){
				if(currentGC.dirt >= specialBlockBoostPrice){
					if(specialButton.sprite != greenSprite){
						specialButton.sprite = greenSprite;
					}
				}
				else{
					if(specialButton.sprite != redSprite){
						specialButton.sprite = redSprite;
					}
				}
			}
			else{
				if(!specialActive.activeSelf){
					specialActive.SetActive(true);
					specialText.text = "ACTIVE";
					specialButton.sprite = activeSprite;
				}
			}
			if(autoGenerator == 0){
				if(currentGC.dirt >= autoGeneratorPrice){
					if(generatorButton.sprite != greenSprite){
						generatorButton.sprite = greenSprite;
					}
				}
				else{
					if(generatorButton.sprite != redSprite){
						generatorButton.sprite = redSprite;
					}
				}
			}
			else{
				if(!generatorActive.activeSelf){
					generatorActive.SetActive(true);
					generatorText.text = "ACTIVE";
					generatorButton.sprite = activeSprite;
				}
			}
			if(gnomeBoost == 0){
				if(currentGC.dirt >= gnomeBoostPrice){
					if(gnomeButton.sprite != greenSprite){
						gnomeButton.sprite = greenSprite;
					}
				}
				else{
					if(gnomeButton.sprite != redSprite){
						gnomeButton.sprite = redSprite;
					}
				}
			}
			else{
				if(!gnomeActive.activeSelf){
					gnomeActive.SetActive(true);
					gnomeText.text = "ACTIVE";
					gnomeButton.sprite = activeSprite;
				}
			}
			// With tap at 0, the second tap button is always red because it needs the first tier.
			// Example: dirt 1e14 gives a green first button (≥ 1e13) and a red second button. At 1
			// the first button shows active and the second is priced; at 2 (any other value) both
			// show active.
			if(tapMultiplier == 0){
				if(currentGC.dirt >= tapMultiplierPriceFirst){
					if(tapButtonFirst.sprite != greenSprite){
						tapButtonFirst.sprite = greenSprite;
					}
				}
				else{
					if(tapButtonFirst.sprite != redSprite){
						tapButtonFirst.sprite = redSprite;
					}
				}
				if(tapButton.sprite != redSprite){
					tapButton.sprite = redSprite;
				}
			}
			else if(tapMultiplier == 1){
				if(!tapFirstActive.activeSelf){
					tapFirstActive.SetActive(true);
					tapFirstText.text = "ACTIVE";
					tapButtonFirst.sprite = activeSprite;
				}
				if(currentGC.dirt >= tapMultiplierPrice){
					if(tapButton.sprite != greenSprite){
						tapButton.sprite = greenSprite;
					}
				}
				else{
					if(tapButton.sprite != redSprite){
						tapButton.sprite = redSprite;
					}
				}
			}
			else{
				if(!tapFirstActive.activeSelf){
					tapFirstActive.SetActive(true);
					tapFirstText.text = "ACTIVE";
					tapButtonFirst.sprite = activeSprite;
				}
				if(!tapActive.activeSelf){
					tapActive.SetActive(true);
					tapText.text = "ACTIVE";
					tapButton.sprite = activeSprite;
				}
			}
			if(allDiamondMines == 0){
				if(currentGC.dirt >= allDiamondMinesPrice){
					if(diamondButton.sprite != greenSprite){
						diamondButton.sprite = greenSprite;
					}
				}
				else{
					if(diamondButton.sprite != redSprite){
						diamondButton.sprite = redSprite;
					}
				}
			}
			else{
				if(!diamondActive.activeSelf){
					diamondActive.SetActive(true);
					diamondText.text = "ACTIVE";
					diamondButton.sprite = activeSprite;
				}
			}
			if(priceReduction == 0){
				if(currentGC.dirt >= priceReductionPrice){
					if(priceButton.sprite != greenSprite){
						priceButton.sprite = greenSprite;
					}
				}
				else{
					if(priceButton.sprite != redSprite){
						priceButton.sprite = redSprite;
					}
				}
			}
			else{
				if(!priceActive.activeSelf){
					priceActive.SetActive(true);
					priceText.text = "ACTIVE";
					priceButton.sprite = activeSprite;
				}
			}
			// Copies only when the text differs, which avoids setting the UI text every frame.
			if(dirtText.text != mainDirtText.text){
				dirtText.text = mainDirtText.text;
			}
		}
	}
	/// <summary>
	/// Every buy method follows this order: flag, effect, removeDirt, announcement, success sound.
	/// If the upgrade is already bought the call does nothing, with no message or sound.
	/// </summary>
	public void buyOfflineDigger(){
		if(offlineDigger == 0){
			if(currentGC.dirt >= offlineDiggerPrice){
				offlineDigger = 1;
				setOfflineDiggerOn ();
				currentGC.removeDirt(offlineDiggerPrice);
				currentAP.addAnnouncement ("Digger research complete!");
				soundManager.playUpgradeSuccess ();
			}
			else{
				currentAP.addAnnouncement ("Not enough dirt!");
				soundManager.playUpgradeFail ();
			}
		}
	}
	public void buyOfflineMines(){
		if(offlineMines == 0){
			if(currentGC.dirt >= offlineMinesPrice){
				offlineMines = 1;
				setOfflineMinesOn();
				currentGC.removeDirt(offlineMinesPrice);
				currentAP.addAnnouncement ("Mine research complete!");
				soundManager.playUpgradeSuccess ();
			}
			else{
				currentAP.addAnnouncement ("Not enough dirt!");
				soundManager.playUpgradeFail ();
			}
		}
	}
	public void buySpecialBlockBoost(){
		if(specialBlockBoost == 0){
			if(currentGC.dirt >=specialBlockBoostPrice){
				specialBlockBoost = 1;
				setSpecialBoostOn ();
				currentGC.removeDirt(specialBlockBoostPrice);
				currentAP.addAnnouncement ("Block research complete!");
				soundManager.playUpgradeSuccess ();
			}
			else{
				currentAP.addAnnouncement ("Not enough dirt!");
				soundManager.playUpgradeFail ();
			}
		}
	}
	public void buyAutoGenerator(){
		if(autoGenerator == 0){
			if(currentGC.dirt >=autoGeneratorPrice){
				autoGenerator = 1;
				setAutoGeneratorOn ();
				currentGC.removeDirt(autoGeneratorPrice);
				currentAP.addAnnouncement ("Generator research complete!");
				soundManager.playUpgradeSuccess ();
			}
			else{
				currentAP.addAnnouncement ("Not enough dirt!");
				soundManager.playUpgradeFail ();
			}
		}
	}
	public void buyGnomeBoost(){
		if(gnomeBoost == 0){
			if(currentGC.dirt >= gnomeBoostPrice){
				gnomeBoost = 1;
				setGnomeBoostOn();
				currentGC.removeDirt(gnomeBoostPrice);
				currentAP.addAnnouncement ("Gnome research complete!");
				soundManager.playUpgradeSuccess ();
			}
			else{
				currentAP.addAnnouncement ("Not enough dirt!");
				soundManager.playUpgradeFail ();
			}
		}
	}
	/// <summary>
	/// First tap tier: moves tapMultiplier from 0 to 1. Calls at level 1 or 2 fall through
	/// silently.
	/// </summary>
	public void buyTapMultiplierFirst(){
		if(tapMultiplier == 0){
			if(currentGC.dirt >= tapMultiplierPriceFirst){
				tapMultiplier = 1;
				setTapMultiplierOn();
				currentGC.removeDirt(tapMultiplierPriceFirst);
				currentAP.addAnnouncement ("Tap research complete!");
				soundManager.playUpgradeSuccess ();
			}
			else{
				currentAP.addAnnouncement ("Not enough dirt!");
				soundManager.playUpgradeFail ();
			}
		}
	}
	/// <summary>
	/// Second tap tier: only level 1 can upgrade, to 2. Any other level takes the else branch,
	/// which announces the requirement and plays the fail sound.
	/// </summary>
	public void buyTapMultiplier(){
		if(tapMultiplier == 1){
			if(currentGC.dirt >= tapMultiplierPrice){
				tapMultiplier = 2;
				setTapMultiplierOn();
				currentGC.removeDirt(tapMultiplierPrice);
				currentAP.addAnnouncement ("Tap research complete!");
				soundManager.playUpgradeSuccess ();
			}
			else{
				currentAP.addAnnouncement ("Not enough dirt!");
				soundManager.playUpgradeFail ();
			}
		}
		else{
			currentAP.addAnnouncement ("Tap Tap Tap required!");
			soundManager.playUpgradeFail ();
		}
	}
	/// <summary>
	/// The flag is set before the recalculation runs and before the dirt is removed.
	/// </summary>
	public void buyAllDiamondMines(){
		if(allDiamondMines == 0){
			if(currentGC.dirt >= allDiamondMinesPrice){
				allDiamondMines = 1;
				setAllDiamondMinesOn();
				currentGC.removeDirt(allDiamondMinesPrice);
				currentAP.addAnnouncement ("Diamond research complete!");
				soundManager.playUpgradeSuccess ();
			}
			else{
				currentAP.addAnnouncement ("Not enough dirt!");
				soundManager.playUpgradeFail ();
			}
		}
	}
	/// <summary>
	/// The flag is set before the three price recalculations, and the price removed is the one
	/// fixed in priceReductionPrice.
	/// </summary>
	public void buyPriceReduction(){
		if(priceReduction == 0){
			if(currentGC.dirt >= priceReductionPrice){
				priceReduction = 1;
				setAllPriceReductionOn();
				currentGC.removeDirt(priceReductionPrice);
				currentAP.addAnnouncement ("Price research complete!");
				soundManager.playUpgradeSuccess ();
			}
			else{
				currentAP.addAnnouncement ("Not enough dirt!");
				soundManager.playUpgradeFail ();
			}
		}
	}

	/// <summary>
	/// Keeps the camera's z so its depth is unchanged, then enables Update's button refresh.
	/// </summary>
	public void moveCamToResearch(){
		Camera.main.transform.position = new Vector3(camPos.position.x,camPos.position.y,Camera.main.transform.position.z);
		researchLabActive = true;
	}
}
