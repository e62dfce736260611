using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class UI_Controller : MonoBehaviour {
	
	/// <summary>
	/// Each Animator uses an integer "Position" parameter. slideMainButtons treats 0 as the
	/// starting value and afterwards toggles between 1 and 2, reading leftButton's value as the
	/// shared position.
	/// </summary>
	public Animator leftButton;
	public Animator rightButton;
	public Animator upgradePanel;
	public Animator quarryButton;
	public Animator researchButton;

	/// <summary>
	/// These are the roots of the four upgrade tabs. A tab's content is its child objects, which
	/// are shown and hidden one by one, while the root's Image sprite marks the selected tab.
	/// </summary>
	public Transform upgradeTab1;
	public Transform upgradeTab2;
	public Transform upgradeTab3;
	public Transform upgradeTab4;


	/// <summary>
	/// Holds the index, 0 to 3, of the open upgrade tab. activateTab sets it, and hideAllUI reads
	/// it to know which tab's children to hide, then resets it to 0.
	/// </summary>
	private int currentTabID;
	public GameObject tabIcons;

	public Sprite highlightedTab;
	public Sprite deselectedTab;

	/// <summary>
	/// goLeftScreen moves Main to Research and goRightScreen moves Main to Quarry, so Research sits
	/// left of Main and Quarry sits right of it.
	/// </summary>
	public enum currentGameScreen {
		Screen_Main,
		Screen_Quarry,
		Screen_Research

	}
	public currentGameScreen currentScreen;

	/// <summary>
	/// hideAllUI and Escape switch on this value to decide which panel to close and which parent
	/// panel to restore. none means no panel is open.
	/// </summary>
	public enum currentMenuState {
		Upgrade_Tabs,
		Options_Menu_Base, 
		none,
		Options_Menu_Skins,
		Options_Menu_Stats,
		Options_Menu_Settings,
		Options_Menu_Credits,
		Settings_Menu_Load,
		Autosave_Confirm,
		Options_Prestige,
		Prestige_Confirm,
		Options_Menu_Company_Name_Confirm,
		Value_Legend,
		Ad_Loading,
		Ad_Processed
	}

	public currentMenuState currentState;

	public GameObject optionsObject;
	public GameObject skinsBase;
	public Extras_Manager currentEM;
	public Game_Controller currentGC;
	public Generator_Manager currentGM;
	public Mine_Controller currentMC;
	public Upgrades currentU;
	public Percentage_Upgrades currentPU;
	public Research_Lab_Manager currentRLM;

	public Text closeButtonText;

	public GameObject noGenButton;

	public GameObject statsBase;
	public GameObject settingsBase;
	public GameObject autoSaveBase;
	public GameObject autoSaveConfirm;
	public GameObject creditsBase;

	public GameObject prestigeBase;
	public GameObject prestigeConfirm;

	public GameObject companyNameConfirm;

	public GameObject valueLegendBase;

	public Text currentUpgradeDirtText;
	/// <summary>
	/// Update copies this text into currentUpgradeDirtText while the upgrade text is enabled.
	/// </summary>
	public TextMesh currentMainDirtText;

	public GameObject adLoadingBase;
	public Text AdLoadingText;

	public Text quarryButtonText;
	public Text researchButtonText;

	public Canvas researchCanvas;
	public Canvas quarryCanvas;

	// Use this for initialization
	void Start () {

		// Starts with no menu on the Main screen. Every tab's children and every tab root is
		// hidden, so when a root is later activated its children stay hidden until activateTab
		// turns them on.
		currentState = currentMenuState.none;
		currentScreen = currentGameScreen.Screen_Main;

		for (int i = 0; i < upgradeTab1.childCount; i++) {
			upgradeTab1.GetChild (i).gameObject.SetActive (false);
		}	

		for (int i = 0; i < upgradeTab2.childCount; i++) {
			upgradeTab2.GetChild (i).gameObject.SetActive (false);
		}

		for (int i = 0; i < upgradeTab3.childCount; i++) {
			upgradeTab3.GetChild (i).gameObject.SetActive (false);
		}

		for (int i = 0; i < upgradeTab4.childCount; i++) {
			upgradeTab4.GetChild (i).gameObject.SetActive (false);
		}

		upgradeTab1.gameObject.SetActive (false);
		upgradeTab2.gameObject.SetActive (false);
		upgradeTab3.gameObject.SetActive (false);
		upgradeTab4.gameObject.SetActive (false);

	}
	 
	/// <summary>
	/// Uses leftButton's Position as the shared state. At 1, the side buttons and upgrade panel
	/// move to 2, and hideSubButtons, which reads the value just set, moves quarry and research to
	/// 2 as well. At 2, they return to 1. At 0, all four side buttons go to 1 and the upgrade panel
	/// is left alone. Any other value does nothing.
	/// </summary>
	public void slideMainButtons() {  
		
		if (leftButton.GetInteger ("Position") == 1) { 
			leftButton.SetInteger ("Position", 2);
			rightButton.SetInteger ("Position", 2);
			upgradePanel.SetInteger ("Position", 2);
			hideSubButtons ();
		} else if (leftButton.GetInteger ("Position") == 2) { 
			leftButton.SetInteger ("Position", 1);
			rightButton.SetInteger ("Position", 1);
			upgradePanel.SetInteger ("Position", 1);
			hideSubButtons ();
		} else if (leftButton.GetInteger ("Position") == 0) {
			leftButton.SetInteger ("Position", 1);
			rightButton.SetInteger ("Position", 1);
			quarryButton.SetInteger ("Position", 1);
			researchButton.SetInteger ("Position", 1);
		}
	}

	/// <summary>
	/// Puts all four side buttons at 1 without touching the upgrade panel, the screen or the
	/// canvases.
	/// </summary>
	public void returnButtons() {
		leftButton.SetInteger ("Position", 1);
		rightButton.SetInteger ("Position", 1);
		quarryButton.SetInteger ("Position", 1);
		researchButton.SetInteger ("Position", 1);
	}

	/// <summary>
	/// Restores the Main layout on the UI side only: canvases off, both labels reset, buttons at 1
	/// and currentScreen set to Main. The camera, mine controller and research lab are not touched.
	/// </summary>
	public void resetAllButtons() {
		researchCanvas.enabled = false;
		quarryCanvas.enabled = false;
		quarryButtonText.text = "Q\nU\nA\nR\nR\nY";
		researchButtonText.text = "L\nA\nB";
		leftButton.SetInteger ("Position", 1);
		rightButton.SetInteger ("Position", 1);
		quarryButton.SetInteger ("Position", 1);
		researchButton.SetInteger ("Position", 1);
		currentScreen = currentGameScreen.Screen_Main;
	}

	/// <summary>
	/// Snaps the camera back to whichever screen currentScreen names by calling that screen's
	/// controller.
	/// </summary>
	public void resetAfterTransition() {
		switch (currentScreen) {
		case currentGameScreen.Screen_Main:
			currentGC.moveCamToMain ();
			break;
		case currentGameScreen.Screen_Quarry:
			currentMC.moveCamToQuarry ();
			break;
		case currentGameScreen.Screen_Research:
			currentRLM.moveCamToResearch ();
			break;
		}
	}

	/// <summary>
	/// At Position 1, only some side buttons return. On Main both do; on Quarry only research
	/// returns and quarry keeps the position goRightScreen gave it; on Research only quarry
	/// returns. At 2, both go to 2 whatever the screen.
	/// </summary>
	public void hideSubButtons() {
		if (leftButton.GetInteger ("Position") == 1) {
			switch (currentScreen) {
			case currentGameScreen.Screen_Main:
				quarryButton.SetInteger ("Position", 1);
				researchButton.SetInteger ("Position", 1);
				break;
			case currentGameScreen.Screen_Quarry:
				researchButton.SetInteger ("Position", 1);
				break;
			case currentGameScreen.Screen_Research:
				quarryButton.SetInteger ("Position", 1);
				break;
			}
		} else if (leftButton.GetInteger ("Position") == 2) {
			quarryButton.SetInteger ("Position", 2);
			researchButton.SetInteger ("Position", 2);
		}
	}

	/// <summary>
	/// Moves one screen left. From Main it goes to Research: the quarry button's label spells MAIN
	/// vertically and becomes the way back, while the research button moves to 2. From Quarry it
	/// returns to Main. On Research there is no case, so nothing happens.
	/// </summary>
	public void goLeftScreen() {
		switch (currentScreen) {
		case currentGameScreen.Screen_Main:
			quarryButtonText.text = "M\nA\nI\nN";
			researchButton.SetInteger ("Position", 2);
			currentScreen = currentGameScreen.Screen_Research;
			currentRLM.moveCamToResearch ();
			researchCanvas.enabled = true;	
			quarryCanvas.enabled = false;
			break;
		case currentGameScreen.Screen_Quarry:
			researchButtonText.text = "L\nA\nB";
			quarryButton.SetInteger ("Position", 1);
			currentScreen = currentGameScreen.Screen_Main;
			currentGC.moveCamToMain ();
			// Leaving Quarry also deactivates the mine controller that goRightScreen switched on.
			currentMC.setMineControllerInactive ();
			researchCanvas.enabled = false;	
			quarryCanvas.enabled = false;
			break;
		}
	}

	/// <summary>
	/// Mirrors goLeftScreen. From Main it goes to Quarry, relabels the research button as the way
	/// back and switches the mine controller on. From Research it returns to Main and disables the
	/// lab. On Quarry nothing happens.
	/// </summary>
	public void goRightScreen() {
		switch (currentScreen) {
		case currentGameScreen.Screen_Main:
			researchButtonText.text = "M\nA\nI\nN";
			quarryButton.SetInteger ("Position", 2);
			currentScreen = currentGameScreen.Screen_Quarry;
			currentMC.moveCamToQuarry ();
			currentMC.setMineControllerActive ();
			researchCanvas.enabled = false;	
			quarryCanvas.enabled = true;
			break;
		case currentGameScreen.Screen_Research:
			quarryButtonText.text = "Q\nU\nA\nR\nR\nY";
			researchButton.SetInteger ("Position", 1);
			currentScreen = currentGameScreen.Screen_Main;
			currentGC.moveCamToMain ();
			currentRLM.diableResearchLab ();
			researchCanvas.enabled = false;	
			quarryCanvas.enabled = false;
			break;
		}
	}

	/// <summary>
	/// Jumps straight to Main from either side screen and undoes whatever that screen enabled:
	/// labels reset, lab and mine controller disabled, canvases off. Both side buttons go to 2
	/// here; goMainScreenNoMenu is identical except that it puts them at 1. If already on Main,
	/// nothing happens.
	/// </summary>
	public void goMainScreen() {
		if (currentScreen != currentGameScreen.Screen_Main) {
			quarryButtonText.text = "Q\nU\nA\nR\nR\nY";
			researchButtonText.text = "L\nA\nB";
			researchButton.SetInteger ("Position", 2);
			quarryButton.SetInteger ("Position", 2);
			currentScreen = currentGameScreen.Screen_Main;
			currentGC.moveCamToMain ();
			currentRLM.diableResearchLab ();
			currentMC.setMineControllerInactive ();
			researchCanvas.enabled = false;	
			quarryCanvas.enabled = false;
		}
	}

	/// <summary>
	/// Update calls this when Escape is pressed with no menu open, so the side buttons come back to
	/// 1 rather than 2.
	/// </summary>
	public void goMainScreenNoMenu() {
		if (currentScreen != currentGameScreen.Screen_Main) {
			quarryButtonText.text = "Q\nU\nA\nR\nR\nY";
			researchButtonText.text = "L\nA\nB";
			researchButton.SetInteger ("Position", 1);
			quarryButton.SetInteger ("Position", 1);
			currentScreen = currentGameScreen.Screen_Main;
			currentGC.moveCamToMain ();
			currentRLM.diableResearchLab ();
			currentMC.setMineControllerInactive ();
			researchCanvas.enabled = false;	
			quarryCanvas.enabled = false;
		}
	}

	/// <summary>
	/// Jumps to Quarry from Main or Research, setting the same labels goRightScreen would. The mine
	/// controller is activated before the camera moves, and the research lab is disabled. If
	/// already on Quarry, nothing happens.
	/// </summary>
	public void goMineScreen() {
		if (currentScreen != currentGameScreen.Screen_Quarry) {
			quarryButtonText.text = "Q\nU\nA\nR\nR\nY";
			researchButtonText.text = "M\nA\nI\nN";
			researchButton.SetInteger ("Position", 2);
			quarryButton.SetInteger ("Position", 2);
			currentScreen = currentGameScreen.Screen_Quarry;
			currentMC.setMineControllerActive ();
			currentMC.moveCamToQuarry ();
			currentRLM.diableResearchLab ();
			researchCanvas.enabled = false;	
			quarryCanvas.enabled = true;
		}
	}

	/// <summary>
	/// Jumps to Research from Main or Quarry, relabelling the quarry button as MAIN and
	/// deactivating the mine controller. If already on Research, nothing happens.
	/// </summary>
	public void goResearchScreen() {
		if (currentScreen != currentGameScreen.Screen_Research) {
			quarryButtonText.text = "M\nA\nI\nN";
			researchButtonText.text = "L\nA\nB";
			researchButton.SetInteger ("Position", 2);
			quarryButton.SetInteger ("Position", 2);
			currentScreen = currentGameScreen.Screen_Research;
			currentRLM.moveCamToResearch ();
			currentMC.setMineControllerInactive ();
			researchCanvas.enabled = true;	
			quarryCanvas.enabled = false;
		}
	}

	/// <summary>
	/// Shows all four tab roots and the icons, then chooses the first tab by screen: tab 0 on Main
	/// and Research, tab 3 on Quarry, which activates the mine controller. Through activateTab,
	/// currentState becomes Upgrade_Tabs.
	/// </summary>
	public void showUpgradeTabs() {
		if (currentScreen == currentGameScreen.Screen_Main) {
			upgradeTab1.gameObject.SetActive (true);
			upgradeTab2.gameObject.SetActive (true);
			upgradeTab3.gameObject.SetActive (true);
			upgradeTab4.gameObject.SetActive (true);
			tabIcons.SetActive (true);
			activateTab (0);
			currentU.setUpgradesActive ();
		} else if (currentScreen == currentGameScreen.Screen_Quarry) {
			upgradeTab1.gameObject.SetActive (true);
			upgradeTab2.gameObject.SetActive (true);
			upgradeTab3.gameObject.SetActive (true);
			upgradeTab4.gameObject.SetActive (true);
			tabIcons.SetActive (true);
			activateTab (3);
		} else if (currentScreen == currentGameScreen.Screen_Research) {
			upgradeTab1.gameObject.SetActive (true);
			upgradeTab2.gameObject.SetActive (true);
			upgradeTab3.gameObject.SetActive (true);
			upgradeTab4.gameObject.SetActive (true);
			tabIcons.SetActive (true);
			activateTab (0);
		}
		// Enabling this text makes Update start mirroring the main dirt text into it; hideAllUI
		// disables it again.
		currentUpgradeDirtText.enabled = true;
	}

	/// <summary>
	/// From Options_Menu_Base, hideAllUI closes everything, the same as from Upgrade_Tabs.
	/// </summary>
	public void showOptionsMenu() {
		optionsObject.SetActive (true);
		currentState = currentMenuState.Options_Menu_Base;
	}

	/// <summary>
	/// Each show method below follows one pattern: set the close label, hide the parent panel if it
	/// is active, show the child panel and record its state, so a step back knows which parent to
	/// restore. Credits is a child of the options base.
	/// </summary>
	public void showCredits() {
		closeButtonText.text = "Back";
		if (optionsObject.activeSelf) {
			optionsObject.SetActive (false);
		}
		creditsBase.SetActive (true);
		currentState = currentMenuState.Options_Menu_Credits;
	}

	/// <summary>
	/// Stats is a child of the options base; stepping back returns to Options_Menu_Base with the
	/// label "Close".
	/// </summary>
	public void showStats() {
		closeButtonText.text = "Back";
		if (optionsObject.activeSelf) {
			optionsObject.SetActive (false);
		}
		statsBase.SetActive (true);
		currentState = currentMenuState.Options_Menu_Stats;
	}

	/// <summary>
	/// Opened from settings, so stepping back returns to Options_Menu_Settings.
	/// </summary>
	public void showAutoSaveLoad() {
		closeButtonText.text = "Back";
		if (settingsBase.activeSelf) {
			settingsBase.SetActive (false);
		}
		autoSaveBase.SetActive (true);
		currentState = currentMenuState.Settings_Menu_Load;
	}

	/// <summary>
	/// A child of the autosave load panel; stepping back returns to Settings_Menu_Load.
	/// </summary>
	public void showAutoSaveConfirm() {
		closeButtonText.text = "Back";
		if (autoSaveBase.activeSelf) {
			autoSaveBase.SetActive (false);
		}
		autoSaveConfirm.SetActive (true);
		currentState = currentMenuState.Autosave_Confirm;
	}

	/// <summary>
	/// Prestige is a child of the options base.
	/// </summary>
	public void showPrestigeMenu() {
		closeButtonText.text = "Back";
		if (optionsObject.activeSelf	) {
			optionsObject.SetActive (false);
		}
		prestigeBase.SetActive (true);
		currentState = currentMenuState.Options_Prestige;
	}

	/// <summary>
	/// A child of the prestige panel; stepping back returns to Options_Prestige.
	/// </summary>
	public void showPrestigeConfirm() {
		closeButtonText.text = "Back";
		if (prestigeBase.activeSelf	) {
			prestigeBase.SetActive (false);
		}
		prestigeConfirm.SetActive (true);
		currentState = currentMenuState.Prestige_Confirm;
	}

	/// <summary>
	/// A child of the skins panel; stepping back returns to Options_Menu_Skins.
	/// </summary>
	public void showCompanyNameConfirm() {
		closeButtonText.text = "Back";
		if (skinsBase.activeSelf) {
			skinsBase.SetActive (false);
		}
		companyNameConfirm.SetActive (true);
		currentState = currentMenuState.Options_Menu_Company_Name_Confirm;
	}

	/// <summary>
	/// A child of settings; stepping back returns to Options_Menu_Settings.
	/// </summary>
	public void showValueLegend() {
		closeButtonText.text = "Back";
		if (settingsBase.activeSelf) {
			settingsBase.SetActive (false);
		}
		valueLegendBase.SetActive (true);
		currentState = currentMenuState.Value_Legend;
	}

	/// <summary>
	/// Blanks the close label while the ad loads. Ad_Loading has no branch in hideAllUI or Escape,
	/// so neither can leave this state until showAdFailed or showAdComplete sets Ad_Processed.
	/// </summary>
	public void showADLoading() {
		closeButtonText.text = string.Empty;
		if (skinsBase.activeSelf) {
			skinsBase.SetActive (false);
		}
		adLoadingBase.SetActive (true);
		currentState = currentMenuState.Ad_Loading;
	}

	/// <summary>
	/// Both ad outcomes keep adLoadingBase visible and only replace its text. Closing from
	/// Ad_Processed restores the skins panel and the loading message.
	/// </summary>
	public void showAdFailed() {
		closeButtonText.text = "Back";
		currentState = currentMenuState.Ad_Processed;
		AdLoadingText.text = "No adverts are availiable at this time, please try again later. Sorry for any inconvenience!";
	}

	public void showAdComplete() {
		closeButtonText.text = "Back";
		currentState = currentMenuState.Ad_Processed;
		AdLoadingText.text = "Ad complete!";
	}

	/// <summary>
	/// Steps back one level from currentState. From Upgrade_Tabs or Options_Menu_Base it closes
	/// everything and slides the main buttons. From a first-level options panel it returns to the
	/// options base with "Close". From a nested panel it returns to that panel's parent with
	/// "Back". States with no branch, such as none and Ad_Loading, are left unchanged.
	/// </summary>
	public void hideAllUI() {
		if (currentState == currentMenuState.Upgrade_Tabs || currentState == currentMenuState.Options_Menu_Base) {
			// Only the open tab's children need hiding, because activateTab, through hideMainTabs,
			// already keeps the other three tabs' children hidden.
			switch (currentTabID) {
			case 0:
				if (upgradeTab1.childCount > 0) {
					for (int i = 0; i < upgradeTab1.childCount; i++) {
						upgradeTab1.GetChild (i).gameObject.SetActive (false);
					}
				}
				break;
			case 1:
				if (upgradeTab2.childCount > 0) {
					for (int i = 0; i < upgradeTab2.childCount; i++) {
						upgradeTab2.GetChild (i).gameObject.SetActive (false);
					}
				}
				break;
			case 2:
				if (upgradeTab3.childCount > 0) {
					for (int i = 0; i < upgradeTab3.childCount; i++) {
						upgradeTab3.GetChild (i).gameObject.SetActive (false);
					}
				}
				break;
			case 3:
				if (upgradeTab4.childCount > 0) {
					for (int i = 0; i < upgradeTab4.childCount; i++) {
						upgradeTab4.GetChild (i).gameObject.SetActive (false);
					}
				}
				break;
			}
			upgradeTab1.GetComponent<Image> ().sprite = deselectedTab;
			upgradeTab2.GetComponent<Image> ().sprite = deselectedTab;
			upgradeTab3.GetComponent<Image> ().sprite = deselectedTab;
			upgradeTab4.GetComponent<Image> ().sprite = deselectedTab;
			currentTabID = 0;
			if (upgradeTab1.gameObject.activeSelf) {
				upgradeTab1.gameObject.SetActive (false);
			}
			if (upgradeTab2.gameObject.activeSelf) {
				upgradeTab2.gameObject.SetActive (false);
			}
			if (upgradeTab3.gameObject.activeSelf) {
				upgradeTab3.gameObject.SetActive (false);
			}
			if (upgradeTab4.gameObject.activeSelf) {
				upgradeTab4.gameObject.SetActive (false);
			}
			if (tabIcons.activeSelf) {
				tabIcons.SetActive (false);
			}
			if (statsBase.activeSelf	) {
				statsBase.SetActive (false);
			}
			if (skinsBase.activeSelf	) {
				skinsBase.SetActive (false);
			}
			if (settingsBase.activeSelf	) {
				settingsBase.SetActive (false);
			}
			if (prestigeBase.activeSelf	) {
				prestigeBase.SetActive (false);
			}
			if (optionsObject.activeSelf	) {
				optionsObject.SetActive (false);
			}
			if (noGenButton.activeSelf) {
				noGenButton.SetActive (false);
			}
			// slideMainButtons toggles from leftButton's current Position, so closing flips the
			// buttons and upgrade panel between 1 and 2 rather than forcing one fixed position.
			slideMainButtons ();
			currentState = currentMenuState.none;
			// Three upgrade controllers are switched off here; the mine controller is not, so on
			// Quarry it stays active after the menu closes.
			currentPU.setPercentInactive ();
			currentU.setUpgradesInactive ();
			currentGM.setGenInactive ();
			currentUpgradeDirtText.enabled = false;
		} else if (currentState == currentMenuState.Options_Menu_Skins || currentState == currentMenuState.Options_Menu_Stats
			|| currentState == currentMenuState.Options_Menu_Settings || currentState == currentMenuState.Options_Menu_Credits || currentState == currentMenuState.Options_Prestige) {
			// First-level panels: whichever one is open is hidden, and the options base comes
			// back.
			if (statsBase.activeSelf	) {
				statsBase.SetActive (false);
			}
			if (skinsBase.activeSelf	) {
				skinsBase.SetActive (false);
			}
			if (settingsBase.activeSelf	) {
				settingsBase.SetActive (false);
			}
			if (creditsBase.activeSelf	) {
				creditsBase.SetActive (false);
			}
			if (prestigeBase.activeSelf	) {
				prestigeBase.SetActive (false);
			}
			optionsObject.SetActive (true);

			currentState = currentMenuState.Options_Menu_Base;
			closeButtonText.text = "Close";
		} else if (currentState == currentMenuState.Settings_Menu_Load) {
			// Autosave load steps back to the settings panel; the branches below handle the other
			// nested panels.
			if (autoSaveBase.activeSelf) {
				autoSaveBase.SetActive (false);
			}
			closeButtonText.text = "Back";
			settingsBase.SetActive (true);
			currentState = currentMenuState.Options_Menu_Settings;
		} else if (currentState == currentMenuState.Autosave_Confirm) {
			if (autoSaveConfirm.activeSelf) {
				autoSaveConfirm.SetActive (false);
			}
			closeButtonText.text = "Back";
			autoSaveBase.SetActive (true);
			currentState = currentMenuState.Settings_Menu_Load;
		} else if (currentState == currentMenuState.Prestige_Confirm) {
			if (prestigeConfirm.activeSelf) {
				prestigeConfirm.SetActive (false);
			}
			closeButtonText.text = "Back";
			prestigeBase.SetActive (true);
			currentState = currentMenuState.Options_Prestige;
		} else if (currentState == currentMenuState.Options_Menu_Company_Name_Confirm) {
			if (companyNameConfirm.activeSelf) {
				companyNameConfirm.SetActive (false);
			}
			closeButtonText.text = "Back";
			skinsBase.SetActive (true);
			currentState = currentMenuState.Options_Menu_Skins;
		} else if (currentState == currentMenuState.Value_Legend) {
			if (valueLegendBase.activeSelf) {
				valueLegendBase.SetActive (false);
			}
			closeButtonText.text = "Back";
			settingsBase.SetActive (true);
			currentState = currentMenuState.Options_Menu_Settings;
		} else if (currentState == currentMenuState.Ad_Processed) {
			if (adLoadingBase.activeSelf) {
				adLoadingBase.SetActive (false);
			}
			closeButtonText.text = "Back";
			skinsBase.SetActive (true);
			currentState = currentMenuState.Options_Menu_Skins;
			// Restores the loading message that the ad outcome replaced, so the next showADLoading
			// shows it again.
			AdLoadingText.text = "Your Ad is loading...\nPlease wait."; 
		}
	}

	/// <summary>
	/// tab must be 0 to 3; any other value leaves tabObject null for the lines below. The method
	/// records currentTabID, switches exactly one of four controllers on (upgrades, percentage,
	/// generator or mine) and the other three off, shows the tab's children with the highlighted
	/// sprite, and has hideMainTabs hide the rest.
	/// </summary>
	public void activateTab(int tab) {
		Transform tabObject = null;
		currentTabID = tab;
		switch (tab) {
		case 0:
			tabObject = upgradeTab1;
			currentU.setUpgradesActive ();
			currentPU.setPercentInactive ();
			currentGM.setGenInactive ();
			currentMC.setMineControllerInactive ();
			break;
		case 1:
			tabObject = upgradeTab2;
			currentU.setUpgradesInactive ();
			currentPU.setPercentActive ();
			currentGM.setGenInactive ();
			currentMC.setMineControllerInactive ();
			break;
		case 2:
			tabObject = upgradeTab3;
			currentU.setUpgradesInactive ();
			currentPU.setPercentInactive ();
			currentGM.setGenUpgradesActive ();
			currentMC.setMineControllerInactive ();
			break;
		case 3:
			tabObject = upgradeTab4;
			currentU.setUpgradesInactive ();
			currentPU.setPercentInactive ();
			currentGM.setGenInactive ();
			currentMC.setMineControllerActive ();
			break;

		}
		// Tab 2 depends on generators. With generatorInt at 0, its children stay hidden and
		// noGenButton shows instead; at 1 or more, the children show and noGenButton hides. Every
		// other tab hides noGenButton.
		if (tab == 2) {
			if (currentGM.generatorInt > 0) {
				if (noGenButton.activeSelf) {
					noGenButton.SetActive (false);
				}
				if (tabObject.childCount > 0) {
					for (int i = 0; i < tabObject.childCount; i++) {
						tabObject.GetChild (i).gameObject.SetActive (true);
					}
				}
			} else {
				noGenButton.SetActive (true);
			}
		} else {
			if (tabObject.childCount > 0) {
				for (int i = 0; i < tabObject.childCount; i++) {
					tabObject.GetChild (i).gameObject.SetActive (true);
				}
			}
			if (noGenButton.activeSelf) {
				noGenButton.SetActive (false);
			}
		}
		tabObject.GetComponent<Image> ().sprite = highlightedTab;
		hideMainTabs (tab);
		// Set last, after every object has been switched, so hideAllUI and Escape treat the menu
		// as the upgrade tabs.
		currentState = currentMenuState.Upgrade_Tabs;
			
	}

	/// <summary>
	/// Picks the three tabs other than tab, hides their children and gives them the deselected
	/// sprite; it has the same 0 to 3 precondition as activateTab.
	/// </summary>
	private void hideMainTabs(int tab) {
		Transform tabObject1 = null;
		Transform tabObject2 = null;
		Transform tabObject3 = null;
		switch (tab) {
		case 0:
			tabObject1 = upgradeTab2;
			tabObject2 = upgradeTab3;
			tabObject3 = upgradeTab4;
			break;
		case 1:
			tabObject1 = upgradeTab1;
			tabObject2 = upgradeTab3;
			tabObject3 = upgradeTab4;
			break;
		case 2:
			tabObject1 = upgradeTab1;
			tabObject2 = upgradeTab2;
			tabObject3 = upgradeTab4;
			break;
		case 3:
			tabObject1 = upgradeTab1;
			tabObject2 = upgradeTab2;
			tabObject3 = upgradeTab3;
			break;

		}
		if (tabObject1.childCount > 0) {
			for (int i = 0; i < tabObject1.childCount; i++) {
				tabObject1.GetChild (i).gameObject.SetActive (false);
			}
		}
		if (tabObject2.childCount > 0) {
			for (int i = 0; i < tabObject2.childCount; i++) {
				tabObject2.GetChild (i).gameObject.SetActive (false);
			}
		}
		if (tabObject3.childCount > 0) {
			for (int i = 0; i < tabObject3.childCount; i++) {
				tabObject3.GetChild (i).gameObject.SetActive (false);
			}
		}
		tabObject1.GetComponent<Image> ().sprite = deselectedTab;
		tabObject2.GetComponent<Image> ().sprite = deselectedTab;
		tabObject3.GetComponent<Image> ().sprite = deselectedTab;
	}
		

	
	// Update is called once per frame
	void Update () {
		// Escape follows the same one-step-back graph as hideAllUI. With no menu open, it returns
		// from Quarry or Research to Main without sliding the buttons out, and on Main it quits
		// the application. Ad_Loading has no case, so Escape does nothing while an ad loads.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			switch (currentState) {
			case currentMenuState.Options_Menu_Base:
				hideAllUI ();
				break;
			case currentMenuState.Upgrade_Tabs:
				hideAllUI ();
				break;
			case currentMenuState.none:
				if (currentScreen == currentGameScreen.Screen_Quarry || currentScreen == currentGameScreen.Screen_Research) {
					goMainScreenNoMenu ();
				} else {
					Application.Quit();
				}
				break;
			// Unlike hideAllUI, which hides every first-level panel, each Escape case here hides
			// only its own panel before showing the options base.
			case currentMenuState.Options_Menu_Skins:
				if (skinsBase.activeSelf	) {
					skinsBase.SetActive (false);
				}
				optionsObject.SetActive (true);

				currentState = currentMenuState.Options_Menu_Base;
				closeButtonText.text = "Close";
				break;
			case currentMenuState.Options_Menu_Stats:
				if (statsBase.activeSelf	) {
					statsBase.SetActive (false);
				}
				optionsObject.SetActive (true);
				currentState = currentMenuState.Options_Menu_Base;
				closeButtonText.text = "Close";
				break;
			case currentMenuState.Options_Menu_Settings:
				if (settingsBase.activeSelf	) {
					settingsBase.SetActive (false);
				}
				optionsObject.SetActive (true);
				currentState = currentMenuState.Options_Menu_Base;
				closeButtonText.text = "Close";
				break;
			case currentMenuState.Settings_Menu_Load:
				if (autoSaveBase.activeSelf) {
					autoSaveBase.SetActive (false);
				}
				closeButtonText.text = "Back";
				settingsBase.SetActive (true);
				currentState = currentMenuState.Options_Menu_Settings;
				break;
			case currentMenuState.Autosave_Confirm:
				if (autoSaveConfirm.activeSelf) {
					autoSaveConfirm.SetActive (false);
				}
				closeButtonText.text = "Back";
				autoSaveBase.SetActive (true);
				currentState = currentMenuState.Settings_Menu_Load;
				break;
			case currentMenuState.Options_Menu_Credits:
				if (creditsBase.activeSelf	) {
					creditsBase.SetActive (false);
				}
				optionsObject.SetActive (true);
				currentState = currentMenuState.Options_Menu_Base;
				closeButtonText.text = "Close";
				break;
			case currentMenuState.Prestige_Confirm:
				if (prestigeConfirm.activeSelf) {
					prestigeConfirm.SetActive (false);
				}
				closeButtonText.text = "Back";
				prestigeBase.SetActive (true);
				currentState = currentMenuState.Options_Prestige;
				break;
			case currentMenuState.Options_Prestige:
				if (prestigeBase.activeSelf	) {
					prestigeBase.SetActive (false);
				}
				optionsObject.SetActive (true);
				currentState = currentMenuState.Options_Menu_Base;
				closeButtonText.text = "Close";
				break;
			case currentMenuState.Options_Menu_Company_Name_Confirm:
				if (companyNameConfirm.activeSelf) {
					companyNameConfirm.SetActive (false);
				}
				closeButtonText.text = "Back";
				skinsBase.SetActive (true);
				currentState = currentMenuState.Options_Menu_Skins;
				break;
			case currentMenuState.Value_Legend:
				if (valueLegendBase.activeSelf) {
					valueLegendBase.SetActive (false);
				}
				closeButtonText.text = "Back";
				settingsBase.SetActive (true);
				currentState = currentMenuState.Options_Menu_Settings;
				break;
			case currentMenuState.Ad_Processed:
				if (adLoadingBase.activeSelf) {
					adLoadingBase.SetActive (false);
				}
				closeButtonText.text = "Back";
				skinsBase.SetActive (true);
				currentState = currentMenuState.Options_Menu_Skins;
				AdLoadingText.text = "Your Ad is loading...\nPlease wait.";
				break;
			}

		}
		// Mirrors the main dirt counter only while the upgrade text is enabled and only when the
		// two strings differ, so the text is not reassigned every frame.
		if (currentUpgradeDirtText.enabled && currentUpgradeDirtText.text != currentMainDirtText.text) {
			currentUpgradeDirtText.text = currentMainDirtText.text;
		}
	}

	/// <summary>
	/// Opens skins only when currentEM.getExtras() returns true; otherwise the options base stays
	/// open and currentState is unchanged.
	/// </summary>
	public void OpenSkinsMenu() {
		if (currentEM.getExtras()) {
			closeButtonText.text = "Back";
			if (optionsObject.activeSelf) {
				optionsObject.SetActive (false);
			}
			skinsBase.SetActive (true);
			currentState = currentMenuState.Options_Menu_Skins;
		}
	}

	/// <summary>
	/// Settings is the parent of the autosave load and value legend panels, which both step back to
	/// it.
	/// </summary>
	public void openSettingsMenu() {
		closeButtonText.text = "Back";
		if (optionsObject.activeSelf) {
			optionsObject.SetActive (false);
		}
		settingsBase.SetActive (true);
		currentState = currentMenuState.Options_Menu_Settings;
	}
}
