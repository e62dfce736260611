/*
 * Keeps the player's prestige bonus, prestige count and block baseline in a struct, and pushes the
 * bonus and count to the game controller and statistics display. setupBasePrestige zeroes that
 * state, and loadPrestigeData reuses whatever was already loaded into it. applyPrestige runs in a
 * fixed order: it calls setConfig on Save_Load, adds the prestige percentage to the saved bonus,
 * and resets the progress, skin and upgrade fields of Save_Load's save struct to starting values.
 * Only then does it hand the struct back through setConfigPrestige.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System;

public class Pretige_Save : MonoBehaviour 
{
    /// <summary>
    /// Shared by every method here. applyPrestige keeps it equal to the matching fields in
    /// Save_Load's save struct.
    /// </summary>
    public prestigeData currentPrestige;

    private FileInfo prestigeFile;
    private string filePath;

    public Game_Controller currentGC;
    public Prestige_Manager currentPM;
    public Save_Load currentSL;
    public Quarry_Save currentQS;
    public Percentage_Upgrades currentPU;
    public Extras_Manager currentEM;
    public Statistics currentStats;
    public Notification_Panel currentNP;

    public struct prestigeData
    {
        public double extraBlocksPerMine;
        public float prestigeCount;
        public double lastBlocksMined;
    }

    public void startPrestige()
    {
        currentGC.setPrestigeAmount(currentPrestige.extraBlocksPerMine);
        currentStats.setPrestigeCountText(currentPrestige.prestigeCount);
    }

    /// <summary>
    /// Zeroes all three prestige fields, then calls startPrestige so the controller and statistics
    /// text show the zeroed values.
    /// </summary>
    public void setupBasePrestige()
    {
        currentPrestige.extraBlocksPerMine = 0f;
        currentPrestige.prestigeCount = 0;
        currentPrestige.lastBlocksMined = 0d;
        startPrestige();
    }

    public void loadPrestigeData()
    {
        startPrestige();
    }

    /// <summary>
    /// Converts blocks mined since the saved baseline into extra bonus by dividing by 100 twice.
    /// For example, 1,000,000 current blocks against a baseline of 0 gives 10,000 after the first
    /// division and adds 100 after the second. If currentBlocks is below the baseline, the added
    /// amount is negative. The notification reports only the amount added, not the new total.
    /// </summary>
    public void loadPrestigeDataMerge(double currentBlocks)
    {
        double offsetAmount = 100d;
        double savedBlocksMined = currentPrestige.lastBlocksMined;
        double blockDifference = (currentBlocks - savedBlocksMined) / offsetAmount;
        double prestigeOffset = blockDifference / offsetAmount;
        currentPrestige.extraBlocksPerMine += prestigeOffset;
        currentGC.setPrestigeAmount(currentPrestige.extraBlocksPerMine);
        currentStats.setPrestigeCountText(currentPrestige.prestigeCount);
        currentNP.addTextToQueue("Due to changes. Your old prestige value has been applied <color=lime>+" + currentGC.getDirtAsStringForAnnounce(prestigeOffset) + " base dirt!</color>",0);
    }

    public void applyPrestige()
    {
        // Runs before any field of currentSaveDirtTwo is read or changed below.
        currentSL.setConfig();

        double percentageBlocksMined = 0;
        percentageBlocksMined = currentPM.getPrestigePercent();

        // Both lines store the same sum, so the local state and the save struct agree. For
        // example, a percentage of 5 on a saved bonus of 10 gives 15 in both.
        currentPrestige.extraBlocksPerMine = percentageBlocksMined + currentSL.currentSaveDirtTwo.extraBlocksPerMine;
        currentSL.currentSaveDirtTwo.extraBlocksPerMine = percentageBlocksMined + currentSL.currentSaveDirtTwo.extraBlocksPerMine;

        currentPrestige.prestigeCount = currentPrestige.prestigeCount + 1;
        currentSL.currentSaveDirtTwo.prestigeCount = currentPrestige.prestigeCount;
        // Becomes the baseline that loadPrestigeDataMerge subtracts from the current block count.
        currentSL.currentSaveDirtTwo.lastBlocksMined = currentGC.overallBlocks;


        currentSL.currentSaveDirtTwo.dirtAmount = 0;
        currentSL.currentSaveDirtTwo.upgradeTapCount = 0;
        currentSL.currentSaveDirtTwo.upgradeDiggerCount = 0;
        currentSL.currentSaveDirtTwo.upgradeFenceCount = 0;
        currentSL.currentSaveDirtTwo.upgradeForemanCount = 0;
        currentSL.currentSaveDirtTwo.upgradeRefineryCount = 0;

        // Whole seconds from the local clock's tick count, in the same form Quarry_Save uses.
        currentSL.currentSaveDirtTwo.lastQuitTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;


        currentSL.currentSaveDirtTwo.hasDemonSkin = false;
        currentSL.currentSaveDirtTwo.hasDiggerSkin = false;
        currentSL.currentSaveDirtTwo.hasFactorySkin = false;
        currentSL.currentSaveDirtTwo.hasNameCompany = false;
        currentSL.currentSaveDirtTwo.demonSkinActive = 0;
        currentSL.currentSaveDirtTwo.diggerskinActive = 0;
        currentSL.currentSaveDirtTwo.factorySkinActive = 0;
        currentSL.currentSaveDirtTwo.nameCompany = "Dirt Inc";

        currentSL.currentSaveDirtTwo.tapPercentage = 0;
        currentSL.currentSaveDirtTwo.diggerPercentage = 0;
        currentSL.currentSaveDirtTwo.quarryPercentage = 0;
        currentSL.currentSaveDirtTwo.refineryPercentage = 0;
        currentSL.currentSaveDirtTwo.overallPercentage = 0;

        // Unlike the surrounding fields, this one is reset to 132 rather than 0.
        currentSL.currentSaveDirtTwo.maxBlocks = 132;
        currentSL.currentSaveDirtTwo.generatorUpgradeCount = 0;
        currentSL.currentSaveDirtTwo.dirtMineUpgradeCount = 0;
        currentSL.currentSaveDirtTwo.coalMineUpgradeCount = 0;
        currentSL.currentSaveDirtTwo.copperMineUpgradeCount = 0;
        currentSL.currentSaveDirtTwo.silverMineUpgradeCount = 0;
        currentSL.currentSaveDirtTwo.goldMineUpgradeCount = 0;
        currentSL.currentSaveDirtTwo.diamondMineUpgradeCount = 0;
        currentSL.currentSaveDirtTwo.currentLand = 0;
        currentSL.currentSaveDirtTwo.overallDirt = 0;
        currentSL.currentSaveDirtTwo.offlineDigger = 0;
        currentSL.currentSaveDirtTwo.offlineMines = 0;
        currentSL.currentSaveDirtTwo.specialBlockBoost = 0;
        currentSL.currentSaveDirtTwo.autoGenerator = 0;
        currentSL.currentSaveDirtTwo.gnomeBoost = 0;
        currentSL.currentSaveDirtTwo.tapMultiplier = 0;
        currentSL.currentSaveDirtTwo.allDiamondMines = 0;
        currentSL.currentSaveDirtTwo.priceReduction = 0;
        


        // Called last, so it receives the fully reset save struct.
        currentSL.setConfigPrestige();
    }
}
