/*
 * Chooses, loads, migrates and writes the game's single binary save, moving values between one
 * marshaled struct and the scene's controllers. Start picks a path by which files exist. An older
 * DirtData.dat is converted into the newer layout and then deleted. An existing DirtTwoData.dat is
 * read directly. Otherwise an empty file is created and filled with defaults. Every path pushes
 * values into the controllers and ends in loadGameData, which clears isLoading and starts a
 * 60-second save loop. Saves copy live controller state back into currentSaveDirtTwo and overwrite
 * the file with its raw marshaled bytes: on a timer, on quit, on focus loss, and on request
 * through setConfig.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System;

public class Save_Load : MonoBehaviour {

	/// <summary>
	/// Filled only on the migration path, from the bytes of DirtData.dat. Its quarry totals are
	/// later handed to refundDirt.
	/// </summary>
	public saveDataQuarryPrestige currentSaveQuarryPrestige;
	/// <summary>
	/// The working save. Every load path fills it, every save path refreshes it from the
	/// controllers, and StructToByteArray turns it into the exact bytes written to filePath.
	/// </summary>
	public saveDataDirtIncTwo currentSaveDirtTwo; 

	/// <summary>
	/// Used only to test whether a save file exists and to delete the old one; all reads and writes
	/// go through filePath.
	/// </summary>
	FileInfo saveFile;
	/// <summary>
	/// Path that every read and write targets. Start leaves it at DirtTwoData.dat, except on the
	/// migration path, where it stays at DirtData.dat until loadDataFromQuarryPrestige has read the
	/// old file and switches it.
	/// </summary>
	string filePath;
	public Game_Controller currentGC;
	public Ground_Generator_Optimised currentGG;
	public Upgrades currentU;
	public Generator_Manager currentGM;
	public Percentage_Upgrades currentPU;
	public Music_Manager currentMM;
	public Extras_Manager currentEM;
	public Mine_Controller currentMC;
	public Announcement_Panel currentAP;
	public Research_Lab_Manager currentRLM;
	public AudioSource backgroundAS;
	public Quarry_Save currentQS;
	public Pretige_Save currentPS;
	/// <summary>
	/// Starts true and is cleared by loadGameData once the controllers hold their values;
	/// getLoading exposes it.
	/// </summary>
	public bool isLoading = true;
	/// <summary>
	/// Gates the periodic save and the quit save. The focus-loss save in OnApplicationFocus does
	/// not check it.
	/// </summary>
	public bool saveOnQuit = true;
	bool canPause;
	/// <summary>
	/// Set by OnApplicationQuit so that later focus events skip both their save and their resume
	/// call.
	/// </summary>
	bool isQuitting;
	
	// Use this for initialization
	void Start () {
		
		// Defaults are written only when a key is absent, so a value already stored is never
		// replaced. Save flushes each default at once.
		if(!PlayerPrefs.HasKey("Mute")){
			PlayerPrefs.SetInt("Mute",1);
			PlayerPrefs.Save();
		}
		if(!PlayerPrefs.HasKey("FPS")){
			PlayerPrefs.SetInt("FPS",0);
			PlayerPrefs.Save();
		}

		// DirtData.dat holds the older saveDataQuarryPrestige layout and is checked first. If it
		// exists, the player is migrated even when DirtTwoData.dat is also present.
		filePath = Application.persistentDataPath + "/DirtData.dat";
		saveFile = new FileInfo(filePath);

		if(!saveFile.Exists){

			filePath = Application.persistentDataPath + "/DirtTwoData.dat";
			saveFile = new FileInfo(filePath);

			if(!saveFile.Exists){

				// Creates an empty file. setDataFromFresh ends in setConfig, which overwrites it
				// with the default struct.
				FileStream _fs = File.Create(filePath);
				_fs.Close();

				setDataFromFresh();
			}
			else{

				loadDataFromDirtTwo();
			}
		}
		else{

			loadDataFromQuarryPrestige();
		}
		
	}

	/// <summary>
	/// Final stage shared by all three load paths. It assumes currentSaveDirtTwo is fully populated
	/// and pushes it into the game, ground, upgrade, generator, extras and research controllers.
	/// The load paths call StartMineControl before it and setupPercentageUpgrades after it.
	/// </summary>
	public void loadGameData(){

		currentGC.setVars(currentSaveDirtTwo.dirtAmount,currentSaveDirtTwo.overallBlocks,currentSaveDirtTwo.killedGnomes,currentSaveDirtTwo.fullMinesMined,currentSaveDirtTwo.tapCount,currentSaveDirtTwo.dayCycles,currentSaveDirtTwo.upgradeTapCount,currentSaveDirtTwo.upgradeFenceCount,currentSaveDirtTwo.upgradeRefineryCount,currentSaveDirtTwo.upgradeDiggerCount,currentSaveDirtTwo.maxBlocks,currentSaveDirtTwo.overallDirt);
		currentGG.createGround(currentSaveDirtTwo.upgradeForemanCount);
		currentU.setUpgrades(currentSaveDirtTwo.upgradeTapCount,currentSaveDirtTwo.upgradeDiggerCount,currentSaveDirtTwo.upgradeFenceCount,currentSaveDirtTwo.upgradeForemanCount,currentSaveDirtTwo.upgradeRefineryCount);
		currentGM.setUpgrades(currentSaveDirtTwo.generatorUpgradeCount);
		// currentEM receives its references before setupExtras is called on it.
		currentEM.currentQS = currentQS;
		currentEM.currentSM = currentGC.currentSM;
		currentEM.setupExtras(currentSaveDirtTwo.hasDemonSkin,currentSaveDirtTwo.hasDiggerSkin,currentSaveDirtTwo.hasFactorySkin, currentSaveDirtTwo.hasNameCompany, currentSaveDirtTwo.demonSkinActive,currentSaveDirtTwo.diggerskinActive,currentSaveDirtTwo.factorySkinActive, currentSaveDirtTwo.nameCompany);
		currentRLM.setActiveResearchVars();

		// Cleared only after every controller above has been given its values, so getLoading
		// reports true for the whole load.
		isLoading = false;

		currentGC.setContinue();
		// Each call starts a new savePeriod chain. The chain keeps restarting itself until this
		// component is destroyed or its object deactivated.
		StartCoroutine(savePeriod());
	}

	/// <summary>
	/// Reads DirtTwoData.dat into currentSaveDirtTwo. It then seeds the quarry, prestige,
	/// percentage and research holders directly, before the setup calls further down.
	/// </summary>
	void loadDataFromDirtTwo(){

		// The returned object holds a boxed saveDataDirtIncTwo, so the cast unboxes a copy of it
		// into the working save.
		currentSaveDirtTwo = (saveDataDirtIncTwo)GetNextStructureValueDirtTwo();
		currentQS.currentData.lastQuitTime = currentSaveDirtTwo.lastQuitTime;
		currentQS.currentData.hasDemonSkin = currentSaveDirtTwo.hasDemonSkin;
		currentQS.currentData.hasDiggerSkin = currentSaveDirtTwo.hasDiggerSkin;
		currentQS.currentData.hasFactorySkin = currentSaveDirtTwo.hasFactorySkin;
		currentQS.currentData.hasNameCompany = currentSaveDirtTwo.hasNameCompany;
		currentQS.currentData.demonSkinActive = currentSaveDirtTwo.demonSkinActive;
		currentQS.currentData.diggerskinActive =  currentSaveDirtTwo.diggerskinActive;
		currentQS.currentData.factorySkinActive = currentSaveDirtTwo.factorySkinActive;
		currentQS.currentData.nameCompany = currentSaveDirtTwo.nameCompany;
		currentPS.currentPrestige.extraBlocksPerMine = currentSaveDirtTwo.extraBlocksPerMine;
		currentPS.currentPrestige.prestigeCount = currentSaveDirtTwo.prestigeCount;
		currentPS.currentPrestige.lastBlocksMined = currentSaveDirtTwo.lastBlocksMined;
		currentPU.tapPercentCount = currentSaveDirtTwo.tapPercentage;
		currentPU.diggerPercentCount = currentSaveDirtTwo.diggerPercentage;
		currentPU.quarryPercentCount = currentSaveDirtTwo.quarryPercentage;
		currentPU.refineryPercentCount = currentSaveDirtTwo.refineryPercentage;
		currentPU.overallPercentCount = currentSaveDirtTwo.overallPercentage;
		
		currentRLM.setResearchVars(currentSaveDirtTwo.offlineDigger,currentSaveDirtTwo.offlineMines,currentSaveDirtTwo.specialBlockBoost,currentSaveDirtTwo.autoGenerator,currentSaveDirtTwo.gnomeBoost,currentSaveDirtTwo.tapMultiplier,currentSaveDirtTwo.allDiamondMines,currentSaveDirtTwo.priceReduction);

		currentPS.loadPrestigeData();

		currentGC.setLandModifier(currentSaveDirtTwo.currentLand);
		
		// Mine control starts from the saved quit time and mine levels, before loadGameData runs.
		currentMC.StartMineControl(currentSaveDirtTwo.lastQuitTime, currentSaveDirtTwo.dirtMineUpgradeCount, currentSaveDirtTwo.coalMineUpgradeCount, currentSaveDirtTwo.copperMineUpgradeCount, currentSaveDirtTwo.silverMineUpgradeCount, currentSaveDirtTwo.goldMineUpgradeCount, currentSaveDirtTwo.diamondMineUpgradeCount);

		loadGameData();
		
		currentPU.setupPercentageUpgrades();
	}

	/// <summary>
	/// Replaces the working save with sf, overwrites the file at filePath with its bytes, and
	/// reloads scene index 0. Nothing is copied from the controllers first, so sf is written
	/// exactly as given.
	/// </summary>
	public void loadDataFromAutosave(saveDataDirtIncTwo sf){

		currentSaveDirtTwo = sf;

		// FileMode.Create creates the file, or truncates an existing one to zero length, before
		// the write.
		FileStream _fs = new FileStream(filePath, FileMode.Create);

		try{

			byte[] buf = StructToByteArray(currentSaveDirtTwo);
			
			BinaryWriter bw = new BinaryWriter(_fs);
			
			bw.Write(buf);
			
			// Closing the writer also closes _fs, which flushes the bytes to disk.
			bw.Close();
			
			bw = null;
		} 
		catch(Exception ex) {
			
			throw ex;
		}

		// Reached only when the write did not throw.
		Application.LoadLevel(0);
	}

	/// <summary>
	/// Migrates an old-layout save. It reads DirtData.dat and builds a new saveDataDirtIncTwo from
	/// the fields both layouts share. It then deletes the old file, writes the new one, and loads
	/// the game from the converted values.
	/// </summary>
	void loadDataFromQuarryPrestige(){

		// Must run while filePath still points at DirtData.dat; the path is switched only further
		// down.
		currentSaveQuarryPrestige = (saveDataQuarryPrestige)GetNextStructureValueQuarryPrestige();
		currentSaveDirtTwo = new saveDataDirtIncTwo();

		//carry over
		currentSaveDirtTwo.dirtAmount = currentSaveQuarryPrestige.dirtAmount;
		// Float counters from the old layout widen into double fields without loss; for example,
		// 1234.5f becomes 1234.5.
		currentSaveDirtTwo.overallBlocks = currentSaveQuarryPrestige.overallBlocks;
		currentSaveDirtTwo.killedGnomes = currentSaveQuarryPrestige.killedGnomes;
		currentSaveDirtTwo.fullMinesMined = currentSaveQuarryPrestige.fullMinesMined;
		currentSaveDirtTwo.tapCount = currentSaveQuarryPrestige.tapCount;
		currentSaveDirtTwo.dayCycles = currentSaveQuarryPrestige.dayCycles;
		currentSaveDirtTwo.upgradeTapCount = currentSaveQuarryPrestige.upgradeTapCount;
		currentSaveDirtTwo.upgradeDiggerCount = currentSaveQuarryPrestige.upgradeDiggerCount;
		currentSaveDirtTwo.upgradeFenceCount = currentSaveQuarryPrestige.upgradeFenceCount;
		currentSaveDirtTwo.upgradeForemanCount = currentSaveQuarryPrestige.upgradeForemanCount;
		currentSaveDirtTwo.upgradeRefineryCount = currentSaveQuarryPrestige.upgradeRefineryCount;

		// The old quit time is not carried over; now is stamped instead. Ticks are 100-nanosecond
		// units, so dividing by TicksPerSecond (10,000,000) gives whole seconds since DateTime's
		// epoch. For example, 25,000,000 ticks gives 2, because integer division drops the half
		// second.
		currentSaveDirtTwo.lastQuitTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;
		currentSaveDirtTwo.hasDemonSkin = currentSaveQuarryPrestige.hasDemonSkin;
		currentSaveDirtTwo.hasDiggerSkin = currentSaveQuarryPrestige.hasDiggerSkin;
		currentSaveDirtTwo.hasFactorySkin = currentSaveQuarryPrestige.hasFactorySkin;
		currentSaveDirtTwo.hasNameCompany = currentSaveQuarryPrestige.hasNameCompany;
		currentSaveDirtTwo.demonSkinActive = currentSaveQuarryPrestige.demonSkinActive;
		currentSaveDirtTwo.diggerskinActive =  currentSaveQuarryPrestige.diggerskinActive;
		currentSaveDirtTwo.factorySkinActive = currentSaveQuarryPrestige.factorySkinActive;
		currentSaveDirtTwo.nameCompany = currentSaveQuarryPrestige.nameCompany;
		currentSaveDirtTwo.extraBlocksPerMine = currentSaveQuarryPrestige.extraBlocksPerMine;
		currentSaveDirtTwo.prestigeCount = currentSaveQuarryPrestige.prestigeCount;
		currentSaveDirtTwo.lastBlocksMined = currentSaveQuarryPrestige.lastBlocksMined;

		// maxBlocks is written as 132, the same value setDataFromFresh uses.
		currentSaveDirtTwo.maxBlocks = 132;

		//convert old upgrades to new
		if(currentSaveDirtTwo.upgradeFenceCount == 16){
			currentSaveDirtTwo.generatorUpgradeCount = 1;
		}
		else if(currentSaveDirtTwo.upgradeFenceCount == 17){
			currentSaveDirtTwo.generatorUpgradeCount = 2;
		}
		else if(currentSaveDirtTwo.upgradeFenceCount == 18){
			currentSaveDirtTwo.generatorUpgradeCount = 3;
		}
		else if(currentSaveDirtTwo.upgradeFenceCount == 19){
			currentSaveDirtTwo.generatorUpgradeCount = 4;
		}

		//start mines at 0
		currentSaveDirtTwo.dirtMineUpgradeCount = 0;
		currentSaveDirtTwo.coalMineUpgradeCount = 0;
		currentSaveDirtTwo.copperMineUpgradeCount = 0;
		currentSaveDirtTwo.silverMineUpgradeCount = 0;
		currentSaveDirtTwo.goldMineUpgradeCount = 0;
		currentSaveDirtTwo.diamondMineUpgradeCount = 0;

		// Land, lifetime dirt and every research level start from zero in the converted save.
		currentSaveDirtTwo.currentLand = 0;
		currentSaveDirtTwo.overallDirt = 0;

		currentSaveDirtTwo.offlineDigger = 0;
		currentSaveDirtTwo.offlineMines = 0;
		currentSaveDirtTwo.specialBlockBoost = 0;
		currentSaveDirtTwo.autoGenerator = 0;
		currentSaveDirtTwo.gnomeBoost = 0;
		currentSaveDirtTwo.tapMultiplier = 0;
		currentSaveDirtTwo.allDiamondMines = 0;
		currentSaveDirtTwo.priceReduction = 0;

		// The quarry holder gets its own reading of the clock, taken after the one stored in the
		// struct, so the two values can differ by a second.
		currentQS.currentData.lastQuitTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;
		currentQS.currentData.hasDemonSkin = currentSaveQuarryPrestige.hasDemonSkin;
		currentQS.currentData.hasDiggerSkin = currentSaveQuarryPrestige.hasDiggerSkin;
		currentQS.currentData.hasFactorySkin = currentSaveQuarryPrestige.hasFactorySkin;
		currentQS.currentData.hasNameCompany = currentSaveQuarryPrestige.hasNameCompany;
		currentQS.currentData.demonSkinActive = currentSaveQuarryPrestige.demonSkinActive;
		currentQS.currentData.diggerskinActive =  currentSaveQuarryPrestige.diggerskinActive;
		currentQS.currentData.factorySkinActive = currentSaveQuarryPrestige.factorySkinActive;
		currentQS.currentData.nameCompany = currentSaveQuarryPrestige.nameCompany;
		currentPS.currentPrestige.extraBlocksPerMine = currentSaveQuarryPrestige.extraBlocksPerMine;
		currentPS.currentPrestige.prestigeCount = currentSaveQuarryPrestige.prestigeCount;
		currentPS.currentPrestige.lastBlocksMined = currentSaveQuarryPrestige.lastBlocksMined;
		currentPU.tapPercentCount = currentSaveQuarryPrestige.tapPercentage;
		currentPU.diggerPercentCount = currentSaveQuarryPrestige.diggerPercentage;
		currentPU.quarryPercentCount = currentSaveQuarryPrestige.quarryPercentage;
		currentPU.refineryPercentCount = currentSaveQuarryPrestige.refineryPercentage;
		currentPU.overallPercentCount = currentSaveQuarryPrestige.overallPercentage;

		// Deleting the old file makes later launches take the DirtTwoData.dat branch of Start
		// instead of migrating again.
		filePath = Application.persistentDataPath + "/DirtData.dat";
		saveFile = new FileInfo(filePath);
		saveFile.Delete();

		filePath = Application.persistentDataPath + "/DirtTwoData.dat";
		// From here on filePath names the new file, so this write and every later save go there.
		FileStream _fs = File.Create(filePath);
		_fs.Close();

		// The converted struct is written before the controllers are set up, so the new file
		// exists even if a later step throws.
		WriteStructureAll();

		currentRLM.setResearchVars(currentSaveDirtTwo.offlineDigger,currentSaveDirtTwo.offlineMines,currentSaveDirtTwo.specialBlockBoost,currentSaveDirtTwo.autoGenerator,currentSaveDirtTwo.gnomeBoost,currentSaveDirtTwo.tapMultiplier,currentSaveDirtTwo.allDiamondMines,currentSaveDirtTwo.priceReduction);
		// Unlike the direct load, prestige data is merged using the carried-over block total.
		currentPS.loadPrestigeDataMerge(currentSaveDirtTwo.overallBlocks);
		currentGC.setLandModifier(currentSaveDirtTwo.currentLand);
		
		currentMC.StartMineControl(currentSaveDirtTwo.lastQuitTime, currentSaveDirtTwo.dirtMineUpgradeCount, currentSaveDirtTwo.coalMineUpgradeCount, currentSaveDirtTwo.copperMineUpgradeCount, currentSaveDirtTwo.silverMineUpgradeCount, currentSaveDirtTwo.goldMineUpgradeCount, currentSaveDirtTwo.diamondMineUpgradeCount);
		
		loadGameData();
		
		currentPU.setupPercentageUpgrades();

		// Runs after loadGameData. It hands the old save's quarry dirt, offline dirt, workers,
		// mines, machines, delivery yards and warehouses to the mine controller once the game
		// state is in place.
		currentMC.refundDirt(currentSaveQuarryPrestige.collectedQuarryDirt, currentSaveQuarryPrestige.collectedOfflineDirt, currentSaveQuarryPrestige.workers, currentSaveQuarryPrestige.mines, currentSaveQuarryPrestige.machines, currentSaveQuarryPrestige.deliveryYardCount, currentSaveQuarryPrestige.warehouseCount);

	}

	/// <summary>
	/// Builds the starting save for a new player and pushes it through the same controller setup as
	/// a load. It ends with setConfig, which snapshots the controllers and writes the first real
	/// contents to the empty file.
	/// </summary>
	void setDataFromFresh(){

		currentSaveDirtTwo = new saveDataDirtIncTwo();

		currentSaveDirtTwo.dirtAmount = 0;
		currentSaveDirtTwo.overallBlocks = 0;
		currentSaveDirtTwo.killedGnomes = 0;
		currentSaveDirtTwo.fullMinesMined = 0;
		currentSaveDirtTwo.tapCount = 0;
		currentSaveDirtTwo.dayCycles = 0;
		currentSaveDirtTwo.upgradeTapCount = 0;
		currentSaveDirtTwo.upgradeDiggerCount = 0;
		currentSaveDirtTwo.upgradeFenceCount = 0;
		currentSaveDirtTwo.upgradeForemanCount = 0;
		currentSaveDirtTwo.upgradeRefineryCount = 0;
		currentSaveDirtTwo.lastQuitTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;
		currentSaveDirtTwo.hasDemonSkin = false;
		currentSaveDirtTwo.hasDiggerSkin = false;
		currentSaveDirtTwo.hasFactorySkin = false;
		currentSaveDirtTwo.hasNameCompany = false;
		currentSaveDirtTwo.demonSkinActive = 0;
		currentSaveDirtTwo.diggerskinActive =  0;
		currentSaveDirtTwo.factorySkinActive = 0;
		currentSaveDirtTwo.nameCompany = "Dirt Inc";
		currentSaveDirtTwo.extraBlocksPerMine = 0;
		currentSaveDirtTwo.prestigeCount = 0;
		currentSaveDirtTwo.lastBlocksMined = 0;
		currentSaveDirtTwo.maxBlocks = 132;

		currentSaveDirtTwo.generatorUpgradeCount = 0;
		
		currentSaveDirtTwo.dirtMineUpgradeCount = 0;
		currentSaveDirtTwo.coalMineUpgradeCount = 0;
		currentSaveDirtTwo.copperMineUpgradeCount = 0;
		currentSaveDirtTwo.silverMineUpgradeCount = 0;
		currentSaveDirtTwo.goldMineUpgradeCount = 0;
		currentSaveDirtTwo.diamondMineUpgradeCount = 0;

		currentSaveDirtTwo.overallDirt = 0;
		currentSaveDirtTwo.currentLand = 0;
		currentSaveDirtTwo.overallDirt = 0;

		currentSaveDirtTwo.offlineDigger = 0;
		currentSaveDirtTwo.offlineMines = 0;
		currentSaveDirtTwo.specialBlockBoost = 0;
		currentSaveDirtTwo.autoGenerator = 0;
		currentSaveDirtTwo.gnomeBoost = 0;
		currentSaveDirtTwo.tapMultiplier = 0;
		currentSaveDirtTwo.allDiamondMines = 0;
		currentSaveDirtTwo.priceReduction = 0;
		currentQS.currentData.lastQuitTime = currentSaveDirtTwo.lastQuitTime;
		currentQS.currentData.nameCompany = currentSaveDirtTwo.nameCompany;

		// A new player gets base prestige values instead of loading or merging saved ones.
		currentPS.setupBasePrestige();

		currentGC.setLandModifier(currentSaveDirtTwo.currentLand);
		currentMC.StartMineControl(currentSaveDirtTwo.lastQuitTime, currentSaveDirtTwo.dirtMineUpgradeCount, currentSaveDirtTwo.coalMineUpgradeCount, currentSaveDirtTwo.copperMineUpgradeCount, currentSaveDirtTwo.silverMineUpgradeCount, currentSaveDirtTwo.goldMineUpgradeCount, currentSaveDirtTwo.diamondMineUpgradeCount);

		loadGameData();

		currentPU.setupPercentageUpgrades();

		// Also posts the "Game Saved!" announcement on first launch.
		setConfig();
	}

	/// <summary>
	/// Waits about 60 seconds of scaled frame time, saves if saveOnQuit is set, then starts a fresh
	/// copy of itself, so saving repeats roughly once a minute. Time.deltaTime follows
	/// Time.timeScale, so while timeScale is 0 the count never advances. At 30 frames per second
	/// the loop yields about 1,800 times before saving.
	/// </summary>
	IEnumerator savePeriod(){

		float i = 0;

		while(i < 60f){

			i+= Time.deltaTime;

			yield return null;
		}

		if(saveOnQuit){

			// Refreshes the quit time in currentQS.currentData, which the snapshot below copies
			// into lastQuitTime.
			currentQS.setLastQuit();

			// The snapshot takes counters from the game controller, upgrade levels from Upgrades,
			// and skins, name and quit time from the quarry holder. It takes prestige values from
			// currentPrestige, percentages from Percentage_Upgrades, and research levels from the
			// lab. Generator and mine upgrade counts are not among them and keep whatever the
			// struct already held.
			currentSaveDirtTwo.dirtAmount = currentGC.dirt;
			currentSaveDirtTwo.overallBlocks = currentGC.overallBlocks;
			currentSaveDirtTwo.killedGnomes = currentGC.killedGnomes;
			currentSaveDirtTwo.fullMinesMined = currentGC.fullMinesMined;
			currentSaveDirtTwo.tapCount = currentGC.tapCount;
			currentSaveDirtTwo.dayCycles = currentGC.dayCycles;
			currentSaveDirtTwo.upgradeTapCount = currentU.upgradeTapCount;
			currentSaveDirtTwo.upgradeDiggerCount = currentU.upgradeDiggerCount;
			currentSaveDirtTwo.upgradeFenceCount = currentU.upgradeFenceCount;
			currentSaveDirtTwo.upgradeForemanCount = currentU.upgradeForemanCount;
			currentSaveDirtTwo.upgradeRefineryCount = currentU.upgradeRefineryCount;
			currentSaveDirtTwo.lastQuitTime = currentQS.currentData.lastQuitTime;
			currentSaveDirtTwo.hasDemonSkin = currentQS.currentData.hasDemonSkin;
			currentSaveDirtTwo.hasDiggerSkin = currentQS.currentData.hasDiggerSkin;
			currentSaveDirtTwo.hasFactorySkin = currentQS.currentData.hasFactorySkin;
			currentSaveDirtTwo.hasNameCompany = currentQS.currentData.hasNameCompany;
			currentSaveDirtTwo.demonSkinActive = currentQS.currentData.demonSkinActive;
			currentSaveDirtTwo.diggerskinActive =  currentQS.currentData.diggerskinActive;
			currentSaveDirtTwo.factorySkinActive = currentQS.currentData.factorySkinActive;
			currentSaveDirtTwo.nameCompany = currentQS.currentData.nameCompany;
			currentSaveDirtTwo.extraBlocksPerMine = currentPS.currentPrestige.extraBlocksPerMine;
			currentSaveDirtTwo.prestigeCount = currentPS.currentPrestige.prestigeCount;
			currentSaveDirtTwo.lastBlocksMined = currentPS.currentPrestige.lastBlocksMined;
			currentSaveDirtTwo.tapPercentage = currentPU.tapPercentCount;
			currentSaveDirtTwo.diggerPercentage = currentPU.diggerPercentCount;
			currentSaveDirtTwo.quarryPercentage = currentPU.quarryPercentCount;
			currentSaveDirtTwo.refineryPercentage = currentPU.refineryPercentCount;
			currentSaveDirtTwo.overallPercentage = currentPU.overallPercentCount;
			currentSaveDirtTwo.overallDirt = currentGC.overallDirt;			
			currentSaveDirtTwo.currentLand = currentGC.currentLand;
			currentSaveDirtTwo.maxBlocks = currentGC.maxBlocks;
			
			currentSaveDirtTwo.offlineDigger = currentRLM.offlineDigger;
			currentSaveDirtTwo.offlineMines = currentRLM.offlineMines;
			currentSaveDirtTwo.specialBlockBoost = currentRLM.specialBlockBoost;
			currentSaveDirtTwo.autoGenerator = currentRLM.autoGenerator;
			currentSaveDirtTwo.gnomeBoost = currentRLM.gnomeBoost;
			currentSaveDirtTwo.tapMultiplier = currentRLM.tapMultiplier;
			currentSaveDirtTwo.allDiamondMines = currentRLM.allDiamondMines;
			currentSaveDirtTwo.priceReduction = currentRLM.priceReduction;

			// The same write as WriteStructureAll: truncate the file, write the marshaled bytes,
			// close.
			FileStream _fs = new FileStream(filePath, FileMode.Create);
			
			try{
				
				byte[] buf = StructToByteArray(currentSaveDirtTwo);
				
				BinaryWriter bw = new BinaryWriter(_fs);
				
				bw.Write(buf);
				
				bw.Close();
				
				bw = null;
			} 
			catch(Exception ex) {
				
				throw ex;
			}
		}

		// The current coroutine ends after this line, and the new one begins the next 60-second
		// wait.
		StartCoroutine(savePeriod());
	}

	/// <summary>
	/// Saves a final snapshot when the application quits, if saveOnQuit is set. isQuitting is
	/// raised only inside that branch, so when saveOnQuit is false, focus events still run during
	/// shutdown.
	/// </summary>
	void OnApplicationQuit(){
		
		if(saveOnQuit){

			isQuitting = true;

			currentQS.setLastQuit();
			
			currentSaveDirtTwo.dirtAmount = currentGC.dirt;
			currentSaveDirtTwo.overallBlocks = currentGC.overallBlocks;
			currentSaveDirtTwo.killedGnomes = currentGC.killedGnomes;
			currentSaveDirtTwo.fullMinesMined = currentGC.fullMinesMined;
			currentSaveDirtTwo.tapCount = currentGC.tapCount;
			currentSaveDirtTwo.dayCycles = currentGC.dayCycles;
			currentSaveDirtTwo.upgradeTapCount = currentU.upgradeTapCount;
			currentSaveDirtTwo.upgradeDiggerCount = currentU.upgradeDiggerCount;
			currentSaveDirtTwo.upgradeFenceCount = currentU.upgradeFenceCount;
			currentSaveDirtTwo.upgradeForemanCount = currentU.upgradeForemanCount;
			currentSaveDirtTwo.upgradeRefineryCount = currentU.upgradeRefineryCount;
			currentSaveDirtTwo.lastQuitTime = currentQS.currentData.lastQuitTime;
			currentSaveDirtTwo.hasDemonSkin = currentQS.currentData.hasDemonSkin;
			currentSaveDirtTwo.hasDiggerSkin = currentQS.currentData.hasDiggerSkin;
			currentSaveDirtTwo.hasFactorySkin = currentQS.currentData.hasFactorySkin;
			currentSaveDirtTwo.hasNameCompany = currentQS.currentData.hasNameCompany;
			currentSaveDirtTwo.demonSkinActive = currentQS.currentData.demonSkinActive;
			currentSaveDirtTwo.diggerskinActive =  currentQS.currentData.diggerskinActive;
			currentSaveDirtTwo.factorySkinActive = currentQS.currentData.factorySkinActive;
			currentSaveDirtTwo.nameCompany = currentQS.currentData.nameCompany;
			currentSaveDirtTwo.extraBlocksPerMine = currentPS.currentPrestige.extraBlocksPerMine;
			currentSaveDirtTwo.prestigeCount = currentPS.currentPrestige.prestigeCount;
			currentSaveDirtTwo.lastBlocksMined = currentPS.currentPrestige.lastBlocksMined;
			currentSaveDirtTwo.tapPercentage = currentPU.tapPercentCount;
			currentSaveDirtTwo.diggerPercentage = currentPU.diggerPercentCount;
			currentSaveDirtTwo.quarryPercentage = currentPU.quarryPercentCount;
			currentSaveDirtTwo.refineryPercentage = currentPU.refineryPercentCount;
			currentSaveDirtTwo.overallPercentage = currentPU.overallPercentCount;
			currentSaveDirtTwo.overallDirt = currentGC.overallDirt;			
			currentSaveDirtTwo.currentLand = currentGC.currentLand;
			currentSaveDirtTwo.maxBlocks = currentGC.maxBlocks;
			
			currentSaveDirtTwo.offlineDigger = currentRLM.offlineDigger;
			currentSaveDirtTwo.offlineMines = currentRLM.offlineMines;
			currentSaveDirtTwo.specialBlockBoost = currentRLM.specialBlockBoost;
			currentSaveDirtTwo.autoGenerator = currentRLM.autoGenerator;
			currentSaveDirtTwo.gnomeBoost = currentRLM.gnomeBoost;
			currentSaveDirtTwo.tapMultiplier = currentRLM.tapMultiplier;
			currentSaveDirtTwo.allDiamondMines = currentRLM.allDiamondMines;
			currentSaveDirtTwo.priceReduction = currentRLM.priceReduction;

			FileStream _fs = new FileStream(filePath, FileMode.Create);
			
			try{
				
				byte[] buf = StructToByteArray(currentSaveDirtTwo);
				
				BinaryWriter bw = new BinaryWriter(_fs);
				
				bw.Write(buf);
				
				bw.Close();
				
				bw = null;
			} 
			catch(Exception ex) {
				
				throw ex;
			}
		}
	}
	
	/// <summary>
	/// Unity passes true when the application gains focus and false when it loses it, so
	/// pausedStatus carries that focus flag. The Time.time check ignores focus events during the
	/// first half second of play.
	/// </summary>
	void OnApplicationFocus(bool pausedStatus){
		
		if(Time.time > 0.5f && !isQuitting){

			// On focus loss, the quit time is stamped here directly and a full save is written
			// without checking saveOnQuit.
			if(!pausedStatus){

				// Seconds since DateTime's epoch, in the same form as the other timestamps in this
				// class.
				currentQS.currentData.lastQuitTime = System.DateTime.Now.Ticks / System.TimeSpan.TicksPerSecond;

				currentSaveDirtTwo.dirtAmount = currentGC.dirt;
				currentSaveDirtTwo.overallBlocks = currentGC.overallBlocks;
				currentSaveDirtTwo.killedGnomes = currentGC.killedGnomes;
				currentSaveDirtTwo.fullMinesMined = currentGC.fullMinesMined;
				currentSaveDirtTwo.tapCount = currentGC.tapCount;
				currentSaveDirtTwo.dayCycles = currentGC.dayCycles;
				currentSaveDirtTwo.upgradeTapCount = currentU.upgradeTapCount;
				currentSaveDirtTwo.upgradeDiggerCount = currentU.upgradeDiggerCount;
				currentSaveDirtTwo.upgradeFenceCount = currentU.upgradeFenceCount;
				currentSaveDirtTwo.upgradeForemanCount = currentU.upgradeForemanCount;
				currentSaveDirtTwo.upgradeRefineryCount = currentU.upgradeRefineryCount;
				currentSaveDirtTwo.lastQuitTime = currentQS.currentData.lastQuitTime;
				currentSaveDirtTwo.hasDemonSkin = currentQS.currentData.hasDemonSkin;
				currentSaveDirtTwo.hasDiggerSkin = currentQS.currentData.hasDiggerSkin;
				currentSaveDirtTwo.hasFactorySkin = currentQS.currentData.hasFactorySkin;
				currentSaveDirtTwo.hasNameCompany = currentQS.currentData.hasNameCompany;
				currentSaveDirtTwo.demonSkinActive = currentQS.currentData.demonSkinActive;
				currentSaveDirtTwo.diggerskinActive =  currentQS.currentData.diggerskinActive;
				currentSaveDirtTwo.factorySkinActive = currentQS.currentData.factorySkinActive;
				currentSaveDirtTwo.nameCompany = currentQS.currentData.nameCompany;
				currentSaveDirtTwo.extraBlocksPerMine = currentPS.currentPrestige.extraBlocksPerMine;
				currentSaveDirtTwo.prestigeCount = currentPS.currentPrestige.prestigeCount;
				currentSaveDirtTwo.lastBlocksMined = currentPS.currentPrestige.lastBlocksMined;
				currentSaveDirtTwo.tapPercentage = currentPU.tapPercentCount;
				currentSaveDirtTwo.diggerPercentage = currentPU.diggerPercentCount;
				currentSaveDirtTwo.quarryPercentage = currentPU.quarryPercentCount;
				currentSaveDirtTwo.refineryPercentage = currentPU.refineryPercentCount;
				currentSaveDirtTwo.overallPercentage = currentPU.overallPercentCount;
				currentSaveDirtTwo.overallDirt = currentGC.overallDirt;			
				currentSaveDirtTwo.currentLand = currentGC.currentLand;
				currentSaveDirtTwo.maxBlocks = currentGC.maxBlocks;

				currentSaveDirtTwo.offlineDigger = currentRLM.offlineDigger;
				currentSaveDirtTwo.offlineMines = currentRLM.offlineMines;
				currentSaveDirtTwo.specialBlockBoost = currentRLM.specialBlockBoost;
				currentSaveDirtTwo.autoGenerator = currentRLM.autoGenerator;
				currentSaveDirtTwo.gnomeBoost = currentRLM.gnomeBoost;
				currentSaveDirtTwo.tapMultiplier = currentRLM.tapMultiplier;
				currentSaveDirtTwo.allDiamondMines = currentRLM.allDiamondMines;
				currentSaveDirtTwo.priceReduction = currentRLM.priceReduction;

				FileStream _fs = new FileStream(filePath, FileMode.Create);
				
				try{
					
					byte[] buf = StructToByteArray(currentSaveDirtTwo);
					
					BinaryWriter bw = new BinaryWriter(_fs);
					
					bw.Write(buf);
					
					bw.Close();
					
					bw = null;
				} 
				catch(Exception ex) {
					
					throw ex;
				}
			}
			else{

				// On regaining focus, the most recently stored quit time is passed to the mine
				// controller.
				currentMC.externalDirtPause(currentQS.currentData.lastQuitTime);
			}
		}		
	}

	/// <summary>
	/// Snapshots the controllers into currentSaveDirtTwo, writes it to filePath, and announces the
	/// save. It is public and is also the last step of setDataFromFresh.
	/// </summary>
	public void setConfig(){

		currentSaveDirtTwo.dirtAmount = currentGC.dirt;
		currentSaveDirtTwo.overallBlocks = currentGC.overallBlocks;
		currentSaveDirtTwo.killedGnomes = currentGC.killedGnomes;
		currentSaveDirtTwo.fullMinesMined = currentGC.fullMinesMined;
		currentSaveDirtTwo.tapCount = currentGC.tapCount;
		currentSaveDirtTwo.dayCycles = currentGC.dayCycles;
		currentSaveDirtTwo.upgradeTapCount = currentU.upgradeTapCount;
		currentSaveDirtTwo.upgradeDiggerCount = currentU.upgradeDiggerCount;
		currentSaveDirtTwo.upgradeFenceCount = currentU.upgradeFenceCount;
		currentSaveDirtTwo.upgradeForemanCount = currentU.upgradeForemanCount;
		currentSaveDirtTwo.upgradeRefineryCount = currentU.upgradeRefineryCount;
		currentSaveDirtTwo.lastQuitTime = currentQS.currentData.lastQuitTime;
		currentSaveDirtTwo.hasDemonSkin = currentQS.currentData.hasDemonSkin;
		currentSaveDirtTwo.hasDiggerSkin = currentQS.currentData.hasDiggerSkin;
		currentSaveDirtTwo.hasFactorySkin = currentQS.currentData.hasFactorySkin;
		currentSaveDirtTwo.hasNameCompany = currentQS.currentData.hasNameCompany;
		currentSaveDirtTwo.demonSkinActive = currentQS.currentData.demonSkinActive;
		currentSaveDirtTwo.diggerskinActive =  currentQS.currentData.diggerskinActive;
		currentSaveDirtTwo.factorySkinActive = currentQS.currentData.factorySkinActive;
		currentSaveDirtTwo.nameCompany = currentQS.currentData.nameCompany;
		currentSaveDirtTwo.extraBlocksPerMine = currentPS.currentPrestige.extraBlocksPerMine;
		currentSaveDirtTwo.prestigeCount = currentPS.currentPrestige.prestigeCount;
		currentSaveDirtTwo.lastBlocksMined = currentPS.currentPrestige.lastBlocksMined;
		currentSaveDirtTwo.tapPercentage = currentPU.tapPercentCount;
		currentSaveDirtTwo.diggerPercentage = currentPU.diggerPercentCount;
		currentSaveDirtTwo.quarryPercentage = currentPU.quarryPercentCount;
		currentSaveDirtTwo.refineryPercentage = currentPU.refineryPercentCount;
		currentSaveDirtTwo.overallPercentage = currentPU.overallPercentCount;
		currentSaveDirtTwo.overallDirt = currentGC.overallDirt;			
		currentSaveDirtTwo.currentLand = currentGC.currentLand;
		currentSaveDirtTwo.maxBlocks = currentGC.maxBlocks;
		
		currentSaveDirtTwo.offlineDigger = currentRLM.offlineDigger;
		currentSaveDirtTwo.offlineMines = currentRLM.offlineMines;
		currentSaveDirtTwo.specialBlockBoost = currentRLM.specialBlockBoost;
		currentSaveDirtTwo.autoGenerator = currentRLM.autoGenerator;
		currentSaveDirtTwo.gnomeBoost = currentRLM.gnomeBoost;
		currentSaveDirtTwo.tapMultiplier = currentRLM.tapMultiplier;
		currentSaveDirtTwo.allDiamondMines = currentRLM.allDiamondMines;
		currentSaveDirtTwo.priceReduction = currentRLM.priceReduction;

		WriteStructureAll();

		// Shown only after WriteStructureAll returns; a failed write throws before the
		// announcement.
		currentAP.addAnnouncement("Game Saved!");
	}

	/// <summary>
	/// Refreshes the working save from the controllers and returns it without writing to disk.
	/// Being a struct, it is returned by value, so later changes to currentSaveDirtTwo leave the
	/// caller's copy as it stood. Passing that copy to loadDataFromAutosave writes it unchanged.
	/// </summary>
	public saveDataDirtIncTwo getSaveForAuto(){

		currentSaveDirtTwo.dirtAmount = currentGC.dirt;
		currentSaveDirtTwo.overallBlocks = currentGC.overallBlocks;
		currentSaveDirtTwo.killedGnomes = currentGC.killedGnomes;
		currentSaveDirtTwo.fullMinesMined = currentGC.fullMinesMined;
		currentSaveDirtTwo.tapCount = currentGC.tapCount;
		currentSaveDirtTwo.dayCycles = currentGC.dayCycles;
		currentSaveDirtTwo.upgradeTapCount = currentU.upgradeTapCount;
		currentSaveDirtTwo.upgradeDiggerCount = currentU.upgradeDiggerCount;
		currentSaveDirtTwo.upgradeFenceCount = currentU.upgradeFenceCount;
		currentSaveDirtTwo.upgradeForemanCount = currentU.upgradeForemanCount;
		currentSaveDirtTwo.upgradeRefineryCount = currentU.upgradeRefineryCount;
		currentSaveDirtTwo.lastQuitTime = currentQS.currentData.lastQuitTime;
		currentSaveDirtTwo.hasDemonSkin = currentQS.currentData.hasDemonSkin;
		currentSaveDirtTwo.hasDiggerSkin = currentQS.currentData.hasDiggerSkin;
		currentSaveDirtTwo.hasFactorySkin = currentQS.currentData.hasFactorySkin;
		currentSaveDirtTwo.hasNameCompany = currentQS.currentData.hasNameCompany;
		currentSaveDirtTwo.demonSkinActive = currentQS.currentData.demonSkinActive;
		currentSaveDirtTwo.diggerskinActive =  currentQS.currentData.diggerskinActive;
		currentSaveDirtTwo.factorySkinActive = currentQS.currentData.factorySkinActive;
		currentSaveDirtTwo.nameCompany = currentQS.currentData.nameCompany;
		currentSaveDirtTwo.extraBlocksPerMine = currentPS.currentPrestige.extraBlocksPerMine;
		currentSaveDirtTwo.prestigeCount = currentPS.currentPrestige.prestigeCount;
		currentSaveDirtTwo.lastBlocksMined = currentPS.currentPrestige.lastBlocksMined;
		currentSaveDirtTwo.tapPercentage = currentPU.tapPercentCount;
		currentSaveDirtTwo.diggerPercentage = currentPU.diggerPercentCount;
		currentSaveDirtTwo.quarryPercentage = currentPU.quarryPercentCount;
		currentSaveDirtTwo.refineryPercentage = currentPU.refineryPercentCount;
		currentSaveDirtTwo.overallPercentage = currentPU.overallPercentCount;
		currentSaveDirtTwo.overallDirt = currentGC.overallDirt;			
		currentSaveDirtTwo.currentLand = currentGC.currentLand;
		currentSaveDirtTwo.maxBlocks = currentGC.maxBlocks;
		
		currentSaveDirtTwo.offlineDigger = currentRLM.offlineDigger;
		currentSaveDirtTwo.offlineMines = currentRLM.offlineMines;
		currentSaveDirtTwo.specialBlockBoost = currentRLM.specialBlockBoost;
		currentSaveDirtTwo.autoGenerator = currentRLM.autoGenerator;
		currentSaveDirtTwo.gnomeBoost = currentRLM.gnomeBoost;
		currentSaveDirtTwo.tapMultiplier = currentRLM.tapMultiplier;
		currentSaveDirtTwo.allDiamondMines = currentRLM.allDiamondMines;
		currentSaveDirtTwo.priceReduction = currentRLM.priceReduction;

		return currentSaveDirtTwo;
	}

	/// <summary>
	/// Writes the working save as it stands, with no snapshot from the controllers, then reloads
	/// scene index 0. WriteStructureAll either returns true or throws, so the reload follows every
	/// write that completes.
	/// </summary>
	public void setConfigPrestige(){

		if (WriteStructureAll()){
			
			Application.LoadLevel(0);
		}
	}

	public bool getLoading(){

		return isLoading;
	}

	/// <summary>
	/// Serializes currentSaveDirtTwo and replaces the contents of filePath with it. FileMode.Create
	/// truncates an existing file, so the file holds nothing until the write finishes. The result
	/// is true on success, and any exception propagates to the caller.
	/// </summary>
	public bool WriteStructureAll() {
		
		FileStream _fs = new FileStream(filePath, FileMode.Create);
		
		try{
			
			byte[] buf = StructToByteArray(currentSaveDirtTwo);
			
			BinaryWriter bw = new BinaryWriter(_fs);
			
			bw.Write(buf);
			
			bw.Close();
			
			bw = null;

			return true;
		} 
		catch(Exception ex) {
			
			throw ex;
		}
	}

	/// <summary>
	/// Copies the struct's marshaled form into a new byte array. Marshal.SizeOf gives the unmanaged
	/// size, and the array is pinned so its address stays fixed. StructureToPtr then writes the
	/// fields in declared order at that address, and the pin is released. The result has exactly
	/// Marshal.SizeOf bytes, which is what the read methods expect.
	/// </summary>
	byte[] StructToByteArray(saveDataDirtIncTwo _oStruct) {
		
		try{
			
			byte []buf = new byte[Marshal.SizeOf(_oStruct)];
			
			GCHandle handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
			
			// false: the newly allocated array holds no earlier structure whose contents would
			// need freeing.
			Marshal.StructureToPtr(_oStruct, handle.AddrOfPinnedObject(), false);
			
			handle.Free();
			
			return buf;
		}
		catch(Exception ex) {
			
			throw ex;
		}
	}

	/// <summary>
	/// Reads one saveDataQuarryPrestige from the start of filePath. A buffer of the struct's
	/// unmanaged size is filled from the file, pinned, and reinterpreted by PtrToStructure, and the
	/// boxed struct is returned. Any bytes past that size are ignored.
	/// </summary>
	public object GetNextStructureValueQuarryPrestige(){
		
		Stream _fs = new FileStream(filePath, FileMode.Open);
		
		byte[] buf = new byte[Marshal.SizeOf(new saveDataQuarryPrestige())];

		object _oReturnedClass = null;
		
		try{
			
			// For a file shorter than the struct, the unfilled tail of buf stays zero, so the
			// later fields come back as zero, false or an empty string.
			_fs.Read(buf, 0, buf.Length);
			
			GCHandle handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
			
			_oReturnedClass = Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(saveDataQuarryPrestige));
			
			handle.Free();
			
			// When the whole file has been consumed, the stream is also closed here, before the
			// return.
			if(_fs.Position >= _fs.Length){
				
				_fs.Close();
			}
			
			return _oReturnedClass;
		}
		catch(Exception ex) {
			
			throw ex;
		}
		finally {
			
			// A file longer than the struct, or a failed read, is closed here.
			_fs.Close();
		}
	}

	/// <summary>
	/// The same read as GetNextStructureValueQuarryPrestige, but sized and interpreted as
	/// saveDataDirtIncTwo, the layout that every save in this class writes.
	/// </summary>
	public object GetNextStructureValueDirtTwo(){
		
		Stream _fs = new FileStream(filePath, FileMode.Open);
		
		byte[] buf = new byte[Marshal.SizeOf(new saveDataDirtIncTwo())];
		
		object _oReturnedClass = null;
		
		try{
			
			_fs.Read(buf, 0, buf.Length);
			
			GCHandle handle = GCHandle.Alloc(buf, GCHandleType.Pinned);
			
			_oReturnedClass = Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(saveDataDirtIncTwo));
			
			handle.Free();
			
			if(_fs.Position >= _fs.Length){
				
				_fs.Close();
			}
			
			return _oReturnedClass;
		}
		catch(Exception ex) {
			
			throw ex;
		}
		finally {
			
			// A file longer than the struct, or a failed read, is closed here.
			_fs.Close();
		}
	}
	

	//Save Data
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi)]
	public struct saveDataQuarryPrestige{
		
		/// <summary>
		/// The older on-disk layout, read only during migration. With sequential layout, field
		/// order and types fix every byte offset, including alignment padding, and bools marshal as
		/// 4-byte values by default. Every field must therefore stay as declared even if migration
		/// never uses it, or later fields would be read from the wrong bytes.
		/// </summary>
		public bool click1;
		public bool click2;
		public int clickModifier;
		public float dirtModify;
		public bool autoDig;
		public int autoDigTime;
		public int autoDigAmount;
		public bool fenceActive;
		public float fenceTime;
		public int fencePanelCount;
		public int fenceTimeModifier;
		public float formanPercent;
		public float dirtAmount;
		public float overallBlocks;
		public float killedGnomes;
		public float fullMinesMined;
		public float tapCount;
		public float dayCycles;
		public int upgradeTapCount;
		public int upgradeDiggerCount;
		public int upgradeFenceCount;
		public int upgradeForemanCount;
		public int upgradeRefineryCount;
		public float tapCost;
		public float diggerCost;
		public float fenceCost;
		public float foremanCost;
		public float refineryCost;
		public int currentCharacter;
		public bool generatorUpgrade1;
		public bool generatorUpgrade2;
		public bool generatorUpgrade3;
		public long lastQuitTime;
		public int workers;
		public int mines;
		public int machines;
		public float collectedQuarryDirt;
		public float collectedOfflineDirt;
		public int deliveryYardCount;
		public int warehouseCount;
		public bool workerInfoView;
		public bool truckInfoView;
		public bool mineInfoView;
		public bool warehouseInfoView;
		public bool deliveryYardInfoView;
		public bool hasDemonSkin;
		public bool hasDiggerSkin;
		public bool hasFactorySkin;
		public bool hasNameCompany;
		public int demonSkinActive;
		public int diggerskinActive;
		public int factorySkinActive;
		/// <summary>
		/// The name takes a fixed 50-byte ANSI slot inside the struct's bytes.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
		public string nameCompany;
		public float extraBlocksPerMine;
		public float prestigeCount;
		public float lastBlocksMined;
		public int tapPercentage;
		public int diggerPercentage;
		public int quarryPercentage;
		public int refineryPercentage;
		public int overallPercentage;
		public float challengeCount;
	};

	/// <summary>
	/// The current on-disk layout, written by every save. Adding, removing, reordering or retyping
	/// a field changes Marshal.SizeOf and the offsets of the fields after it, so existing
	/// DirtTwoData.dat files would load with shifted values.
	/// </summary>
	[StructLayout(LayoutKind.Sequential,CharSet=CharSet.Ansi)]
	public struct saveDataDirtIncTwo{
		
		public double dirtAmount;
		public double overallBlocks;
		public float killedGnomes;
		public double fullMinesMined;
		public double tapCount;
		public double dayCycles;
		public int upgradeTapCount;
		public int upgradeDiggerCount;
		public int upgradeFenceCount;
		public int upgradeForemanCount;
		public int upgradeRefineryCount;
		/// <summary>
		/// Whole seconds since DateTime's epoch, computed as Ticks / TicksPerSecond.
		/// </summary>
		public long lastQuitTime;
		public bool hasDemonSkin;
		public bool hasDiggerSkin;
		public bool hasFactorySkin;
		public bool hasNameCompany;
		public int demonSkinActive;
		public int diggerskinActive;
		public int factorySkinActive;
		/// <summary>
		/// A fixed 50-byte ANSI field: at most 49 characters plus a terminating null. Longer names
		/// are cut when marshaled.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
		public string nameCompany;
		public double extraBlocksPerMine;
		public float prestigeCount;
		public double lastBlocksMined;
		public int tapPercentage;
		public int diggerPercentage;
		public int quarryPercentage;
		public int refineryPercentage;
		public int overallPercentage;
		public int generatorUpgradeCount;
		public int dirtMineUpgradeCount;
		public int coalMineUpgradeCount;
		public int copperMineUpgradeCount;
		public int silverMineUpgradeCount;
		public int goldMineUpgradeCount;
		public int diamondMineUpgradeCount;
		/// <summary>
		/// Set to 132 for new and migrated saves; otherwise copied from the game controller's
		/// maxBlocks.
		/// </summary>
		public int maxBlocks;
		public double overallDirt;
		public int currentLand;
		public int offlineDigger;
		public int offlineMines;
		public int specialBlockBoost;
		public int autoGenerator;
		public int gnomeBoost;
		public int tapMultiplier;
		public int allDiamondMines;
		public int priceReduction;
	};
}
