/*
 * Works out the prestige bonus from purchase counts read off Upgrades, Percentage_Upgrades and
 * Mine_Controller, and writes it into two texts.
 */
using UnityEngine;
using UnityEngine.UI;

public class Prestige_Manager : MonoBehaviour
{
    public Game_Controller currentGC;
    public Upgrades currentU;
    public Percentage_Upgrades currentPU;
    public Mine_Controller currentMC;
    public Save_Load currentS;
    private double currentPercent;
    public Pretige_Save currentPS;
    public Text percentageText, percentageTextWindow;

    public Prestige_Manager()
    {
        
    }

    /// <summary>
    /// Sums the sixteen counts and subtracts 20, so the first 20 purchases give nothing. A positive
    /// remainder n gives 1.0088^n - 1; for example, a total of 30 gives n = 10 and a bonus of about
    /// 0.0916. Totals of 20 or less give 0.
    /// </summary>
    public void setPrestigePercent()
    {
        int dirtPrestige = 0;
        dirtPrestige += currentU.upgradeTapCount;
        dirtPrestige += currentU.upgradeDiggerCount;
        dirtPrestige += currentU.upgradeFenceCount;
        dirtPrestige += currentU.upgradeForemanCount;
        dirtPrestige += currentU.upgradeRefineryCount;
        dirtPrestige += currentPU.tapPercentCount;
        dirtPrestige += currentPU.diggerPercentCount;
        dirtPrestige += currentPU.quarryPercentCount;
        dirtPrestige += currentPU.refineryPercentCount;
        dirtPrestige += currentPU.overallPercentCount;
        dirtPrestige += currentMC.dirtUpgradeCount;
        dirtPrestige += currentMC.coalUpgradeCount;
        dirtPrestige += currentMC.copperUpgradeCount;
        dirtPrestige += currentMC.silverUpgradeCount;
        dirtPrestige += currentMC.goldUpgradeCount;
        dirtPrestige += currentMC.diamondUpgradeCount;
        dirtPrestige -= 20;
        if (dirtPrestige > 0)
        {
            currentPercent = System.Math.Pow(1.0088f, dirtPrestige);
            currentPercent -= 1;
        }
        else
        {
            currentPercent = 0;
        }

        percentageText.text = "A Prestige at this point will give you +" + currentGC.getDirtAsStringForAnnounce(currentPercent) + " base dirt!";
        percentageTextWindow.text = "- All current data will be wiped!\n\n- Statistics will remain!\n\n- Your base dirt will increase by " + currentGC.getDirtAsStringForAnnounce(currentPercent) + "!";
    }

    /// <summary>
    /// Recomputes on each call, which also refreshes both texts, and returns the new value.
    /// </summary>
    public double getPrestigePercent()
    {
        setPrestigePercent();
        return currentPercent;
    }
}
