/*
 * Runs five upgrade tracks (tap, digger, fence, foreman and refinery), each with a level counter,
 * a cached cost that grows exponentially with level, and three Text labels. setUpgrades loads the
 * levels and fills costs, then labels. Each purchase checks GC.dirt against the cached cost,
 * passes the cost to GC.removeDirt, raises the level, recomputes cost and label, and copies the
 * level into currentSaveLoad.currentSaveQuarryPrestige. The Ten variants repeat that up to ten
 * times with one announcement. While upgradesActive is set, Update colours each button green or
 * red by affordability. Costs must be computed before labels, which print them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Upgrades : MonoBehaviour 
{
    public Game_Controller GC;
    public Extras_Manager currentEM;
    public Announcement_Panel currentAP;

    /// <summary>
    /// Current levels; each is the exponent in its cost formula and rises by one per purchase.
    /// Foreman purchases stop at 99.
    /// </summary>
    public int upgradeTapCount, upgradeDiggerCount, upgradeFenceCount, upgradeForemanCount, upgradeRefineryCount;

    public Text tapCostMesh, tapDescMesh, tapLevelMesh;
    public Text diggerCostMesh, diggerDescMesh, diggerLevelMesh;
    public Text fenceCostMesh, fenceDescMesh, fenceLevelMesh;
    public Text foremanCostMesh, foremanDescMesh, foremanLevelMesh;
    public Text refineryCostMesh, refineryDescMesh, refineryLevelMesh;
    public Save_Load currentSaveLoad;
    private Sound soundManager;
    /// <summary>
    /// Set in setUpgrades to extraBlocksPerMine + 1 and used only to scale the refinery label; it
    /// stays 0 until setUpgrades has run.
    /// </summary>
    private double baseDirt;

    public Pretige_Save currentPS;

    /// <summary>
    /// Costs cached by the set*Cost methods and compared with GC.dirt on every purchase and every
    /// Update; until setUpgrades or recalculatePrices runs, they are 0.
    /// </summary>
    private double tempTapCost, tempDiggerCost, tempFenceCost, tempForemanCost, tempRefineryCost;

    /// <summary>
    /// Toggled by setUpgradesActive and setUpgradesInactive; it only gates the button colouring in
    /// Update.
    /// </summary>
    public bool upgradesActive;

    public Sprite greenSprite, redSprite;

    public Image tapButton, diggerButton, fenceButton, foremanButton, refineryButton;

    /// <summary>
    /// Once recalculatePrices sets this, each later cost computation halves its result; nothing
    /// here sets it back to false.
    /// </summary>
    bool halfPrices;

    void Start()
    {
        // Found on the main camera; the Ten methods and announce call it, so they need Start to
        // have run.
        soundManager = Camera.main.GetComponent<Sound>();
    }

    /// <summary>
    /// Buys up to ten tap levels, rechecking dirt against tempTapCost each round because every
    /// purchase raises that cost. One message follows: "Upgraded 10!" after ten purchases,
    /// "Upgraded n!" with the count bought when dirt runs out partway, or "Not enough dirt!" with
    /// the fail sound when even the first round fails. Example: stopping in the fourth round (i =
    /// 3) reports "Upgraded 3!".
    /// </summary>
    public void upgradeTapTen()
    {
        for (int i = 0; i < 10; i++)
        {
            if (GC.dirt >= tempTapCost)
            {
                UpgradeTapNoAnnounce();

                if (i == 9)
                {
                    announce("Upgraded " + (i + 1) + "!", false, false);
                    soundManager.playUpgradeSuccess();
                }
            }
            else
            {
                // i is the number of purchases already made in this call.
                if (i > 0)
                {
                    soundManager.playUpgradeSuccess();
                    announce("Upgraded " + i + "!", false, false);
                }
                else
                {
                    soundManager.playUpgradeFail();
                    announce("Not enough dirt!", false, false);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Same loop as upgradeTapTen, run against tempDiggerCost through UpgradeDiggerNoAnnounce.
    /// </summary>
    public void upgradeDiggerTen()
    {
        for (int i = 0; i < 10; i++)
        {
            if (GC.dirt >= tempDiggerCost)
            {
                UpgradeDiggerNoAnnounce();

                if (i == 9)
                {
                    announce("Upgraded " + (i + 1) + "!", false, false);
                    soundManager.playUpgradeSuccess();
                }
            }
            else
            {
                if (i > 0)
                {
                    soundManager.playUpgradeSuccess();
                    announce("Upgraded " + i + "!", false, false);
                }
                else
                {
                    soundManager.playUpgradeFail();
                    announce("Not enough dirt!", false, false);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Same loop as upgradeTapTen, for the fence track.
    /// </summary>
    public void upgradeFenceTen()
    {
        for (int i = 0; i < 10; i++)
        {
            if (GC.dirt >= tempFenceCost)
            {
                UpgradeFenceNoAnnounce();

                if (i == 9)
                {
                    announce("Upgraded " + (i + 1) + "!", false, false);
                    soundManager.playUpgradeSuccess();
                }
            }
            else
            {
                if (i > 0)
                {
                    soundManager.playUpgradeSuccess();
                    announce("Upgraded " + i + "!", false, false);
                }
                else
                {
                    soundManager.playUpgradeFail();
                    announce("Not enough dirt!", false, false);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Like upgradeTapTen, but it also stops at level 99. When the first round is blocked with the
    /// level already at 99, no sound or message is given. setForemanVars then relabels the track,
    /// showing "No more upgrades" at 99. After ten successful rounds, the labels come from
    /// UpgradeForemanNoAnnounce instead.
    /// </summary>
    public void upgradeForemanTen()
    {
        for (int i = 0; i < 10; i++)
        {
            if (GC.dirt >= tempForemanCost && upgradeForemanCount < 99)
            {
                UpgradeForemanNoAnnounce();

                if (i == 9)
                {
                    announce("Upgraded " + (i + 1) + "!", false, false);
                    soundManager.playUpgradeSuccess();
                }
            }
            else
            {
                if (i > 0)
                {
                    soundManager.playUpgradeSuccess();
                    announce("Upgraded " + i + "!", false, false);
                }
                else if (upgradeForemanCount < 99)
                {
                    soundManager.playUpgradeFail();
                    announce("Not enough dirt!", false, false);
                }

                setForemanVars();
                break;
            }
        }
    }

    /// <summary>
    /// Same loop as upgradeTapTen for the refinery; its first-ever purchase also calls
    /// currentEM.refineryOn.
    /// </summary>
    public void upgradeRefineryTen()
    {
        for (int i = 0; i < 10; i++)
        {
            if (GC.dirt >= tempRefineryCost)
            {
                UpgradeRefineryNoAnnounce();

                if (i == 9)
                {
                    announce("Upgraded " + (i + 1) + "!", false, false);
                    soundManager.playUpgradeSuccess();
                }
            }
            else
            {
                if (i > 0)
                {
                    soundManager.playUpgradeSuccess();
                    announce("Upgraded " + i + "!", false, false);
                }
                else
                {
                    soundManager.playUpgradeFail();
                    announce("Not enough dirt!", false, false);
                }

                break;
            }
        }
    }

    public void setUpgradesActive()
    {
        upgradesActive = true;
    }

    public void setUpgradesInactive()
    {
        upgradesActive = false;
    }

    /// <summary>
    /// Each frame while upgradesActive is set, recolours each of the five buttons: green when
    /// GC.dirt covers the cached cost, red otherwise. A sprite is only assigned when it differs, so
    /// a steady state causes no writes.
    /// </summary>
    private void Update()
    {
        if (upgradesActive)
        {
            if (GC.dirt >= tempTapCost)
            {
                if (tapButton.sprite != greenSprite)
                {
                    tapButton.sprite = greenSprite;
                }
            }
            else
            {
                if (tapButton.sprite != redSprite)
                {
                    tapButton.sprite = redSprite;
                }
            }

            if (GC.dirt >= tempDiggerCost)
            {
                if (diggerButton.sprite != greenSprite)
                {
                    diggerButton.sprite = greenSprite;
                }
            }
            else
            {
                if (diggerButton.sprite != redSprite)
                {
                    diggerButton.sprite = redSprite;
                }
            }

            if (GC.dirt >= tempFenceCost)
            {
                if (fenceButton.sprite != greenSprite)
                {
                    fenceButton.sprite = greenSprite;
                }
            }
            else
            {
                if (fenceButton.sprite != redSprite)
                {
                    fenceButton.sprite = redSprite;
                }
            }

            // Foreman also shows red at level 99, whatever the dirt.
            if (GC.dirt >= tempForemanCost && upgradeForemanCount < 99)
            {
                if (foremanButton.sprite != greenSprite)
                {
                    foremanButton.sprite = greenSprite;
                }
            }
            else
            {
                if (foremanButton.sprite != redSprite)
                {
                    foremanButton.sprite = redSprite;
                }
            }

            if (GC.dirt >= tempRefineryCost)
            {
                if (refineryButton.sprite != greenSprite)
                {
                    refineryButton.sprite = greenSprite;
                }
            }
            else
            {
                if (refineryButton.sprite != redSprite)
                {
                    refineryButton.sprite = redSprite;
                }
            }
        }
    }

    /// <summary>
    /// Turns on halfPrices and rebuilds all five costs and labels. Because costs are recomputed
    /// from the level formula, calling this twice still halves only once, not twice.
    /// </summary>
    public void recalculatePrices()
    {
        halfPrices = true;

        setTapCost();
        setDiggerCost();
        setFenceCost();
        setForemanCost();
        setRefineryCost();

        setTapVars();
        setDiggerVars();
        setRefineryVars();
        setFenceVars();
        setForemanVars();
    }

    /// <summary>
    /// Cost is 100 × 1.55^level, halved when halfPrices is set. Example: level 2 gives 100 × 2.4025
    /// = 240.25, or 120.125 at half price. The float literal is widened to double, so results
    /// differ from exact decimal math in the last digits.
    /// </summary>
    private void setTapCost()
    {
        tempTapCost = 100 * Math.Pow(1.55f, upgradeTapCount);

        if (halfPrices)
        {
            tempTapCost = tempTapCost / 2;
        }
    }

    /// <summary>
    /// Cost is 50 × 1.45^level; level 3 gives 50 × 3.048625 ≈ 152.43.
    /// </summary>
    private void setDiggerCost()
    {
        tempDiggerCost = 50 * Math.Pow(1.45f, upgradeDiggerCount);

        if (halfPrices)
        {
            tempDiggerCost = tempDiggerCost / 2;
        }
    }

    /// <summary>
    /// Cost is 80 × 1.4^level; level 2 gives 80 × 1.96 = 156.8.
    /// </summary>
    private void setFenceCost()
    {
        tempFenceCost = 80 * Math.Pow(1.4f, upgradeFenceCount);

        if (halfPrices)
        {
            tempFenceCost = tempFenceCost / 2;
        }
    }

    /// <summary>
    /// Cost is 50 × 1.6^level; level 2 gives 50 × 2.56 = 128.
    /// </summary>
    private void setForemanCost()
    {
        tempForemanCost = 50 * Math.Pow(1.6f, upgradeForemanCount);

        if (halfPrices)
        {
            tempForemanCost = tempForemanCost / 2;
        }
    }

    /// <summary>
    /// Cost is 75 × 1.6^level; level 2 gives 75 × 2.56 = 192.
    /// </summary>
    private void setRefineryCost()
    {
        tempRefineryCost = 75 * Math.Pow(1.6f, upgradeRefineryCount);

        if (halfPrices)
        {
            tempRefineryCost = tempRefineryCost / 2;
        }
    }

    /// <summary>
    /// Builds the tap labels only; the bonus it computes is not passed anywhere. The bonus starts
    /// at 1 and, counting i from 1 to level − 2, gains 1 at i = 20, 25 and 30, and 2 at each
    /// multiple of 5 from 35. Example: level 42 runs i to 40, giving 1 + 3 + 4 = 8 and the plural
    /// wording.
    /// </summary>
    private void setTapVars()
    {
        int blocksPerTap = 1;

        if (upgradeTapCount > 2)
        {
            for (int i = 1; i <= (upgradeTapCount - 2); i++)
            {
                if (i > 15 && i % 5 == 0)
                {
                    if (i > 30)
                    {
                        blocksPerTap = blocksPerTap + 2;
                    }
                    else
                    {
                        blocksPerTap++;
                    }
                }
            }

            // Plural wording is used only once the bonus has grown past 1.
            if (blocksPerTap > 1)
            {
                tapDescMesh.text = "+" + getDirtValueToString(blocksPerTap) + " blocks per tap";
            }
            else
            {
                tapDescMesh.text = "+" + getDirtValueToString(blocksPerTap) + " block per tap";
            }
        }
        else
        {
            tapDescMesh.text = "+" + getDirtValueToString(blocksPerTap) + " block per tap";
        }

        tapLevelMesh.text = "Level: " + upgradeTapCount;
        // Prints the cost already cached, so setTapCost must run first.
        tapCostMesh.text = "Cost: " + getDirtValueToString(tempTapCost);
    }

    /// <summary>
    /// Builds the digger labels in three tiers. Level 0 shows the base rate and levels 1 to 4 show
    /// the speed step. Above 4, the bonus rule of setTapVars counts i from 1 to level − 4. Example:
    /// level 24 runs i to 20, so the bonus is 2 and the plural wording is used.
    /// </summary>
    private void setDiggerVars()
    {
        int diggerblocksPerSecond = 1;

        if (upgradeDiggerCount > 4)
        {
            for (int i = 1; i <= (upgradeDiggerCount - 4); i++)
            {
                if (i > 15 && i % 5 == 0)
                {
                    if (i > 30)
                    {
                        diggerblocksPerSecond = diggerblocksPerSecond + 2;
                    }
                    else
                    {
                        diggerblocksPerSecond++;
                    }
                }
            }

            if (diggerblocksPerSecond == 1)
            {
                diggerDescMesh.text = "Auto dig +" + getDirtValueToString(diggerblocksPerSecond) + " extra block";
            }
            else
            {
                diggerDescMesh.text = "Auto dig +" + getDirtValueToString(diggerblocksPerSecond) + " extra blocks";
            }

        }
        else if (upgradeDiggerCount > 0)
        {
            diggerDescMesh.text = "Auto dig 1 second faster";
        }
        else
        {
            diggerDescMesh.text = "Dig 1 block per 5 seconds";
        }

        diggerLevelMesh.text = "Level: " + upgradeDiggerCount;
        diggerCostMesh.text = "Cost: " + getDirtValueToString(tempDiggerCost);
    }

    /// <summary>
    /// Builds the refinery label. From level 3 up, the bonus rule of setTapVars runs over i from 1
    /// to the full level, with no offset, and the result is multiplied by baseDirt. Example: level
    /// 25 with baseDirt 3 counts 20 and 25, gives 3, and shows "+9 dirt per block". Levels 0 to 2
    /// show baseDirt alone.
    /// </summary>
    private void setRefineryVars()
    {
        double addedValue = 1;

        if (upgradeRefineryCount > 2)
        {
            for (int i = 1; i <= (upgradeRefineryCount); i++)
            {
                if (i > 15 && i % 5 == 0)
                {
                    if (i > 30)
                    {
                        addedValue = addedValue + 2;
                    }
                    else
                    {
                        addedValue++;
                    }
                }
            }

            addedValue = addedValue * baseDirt;
            

            refineryDescMesh.text = "+" + getDirtValueToString(addedValue) + " dirt per block";
        }
        else
        {
            addedValue = addedValue * baseDirt;
            refineryDescMesh.text = "+" + getDirtValueToString(addedValue) + " dirt per block";
        }

        refineryLevelMesh.text = "Level: " + upgradeRefineryCount;
        refineryCostMesh.text = "Cost: " + getDirtValueToString(tempRefineryCost);
    }

    /// <summary>
    /// At level 99, shows N/A and the maxed text; otherwise refreshes cost and level but leaves the
    /// description as it was.
    /// </summary>
    private void setForemanVars()
    {
        if (upgradeForemanCount == 99)
        {
            foremanCostMesh.text = "Cost: N/A";
            foremanLevelMesh.text = "Level: " + upgradeForemanCount;
            foremanDescMesh.text = "No more upgrades";
        }
        else
        {
            foremanCostMesh.text = "Cost: " + getDirtValueToString(tempForemanCost);
            foremanLevelMesh.text = "Level: " + upgradeForemanCount;
        }        
    }

    /// <summary>
    /// Builds the fence label using the bonus rule of setTapVars over i from 1 to the full level.
    /// Example: level 30 counts 20, 25 and 30 for a bonus of 4, shown as "+4 extra blocks".
    /// </summary>
    private void setFenceVars()
    {
        int fenceAddOn = 1;
        if (upgradeFenceCount > 0)
        {
            for (int i = 1; i <= (upgradeFenceCount); i++)
            {
                if (i > 15 && i % 5 == 0)
                {
                    if (i > 30)
                    {
                        fenceAddOn = fenceAddOn + 2;
                    }
                    else
                    {
                        fenceAddOn++;
                    }
                }
            }

            if (fenceAddOn > 1)
            {
                fenceDescMesh.text = "Gnomes deliver +" + getDirtValueToString(fenceAddOn) + " extra blocks";
            }
            else
            {
                fenceDescMesh.text = "Gnomes deliver +" + getDirtValueToString(fenceAddOn) + " extra block";
            }            
        }
        else
        {
            fenceDescMesh.text = "Gnomes deliver +" + getDirtValueToString(fenceAddOn) + " extra block";
        }

        fenceLevelMesh.text = "Level: " + upgradeFenceCount;
        fenceCostMesh.text = "Cost: " + getDirtValueToString(tempFenceCost);
    }

    /// <summary>
    /// Loads all five levels. baseDirt is set first because setRefineryVars reads it, and costs are
    /// set before labels because the labels print them. This method does not write the save record;
    /// it ends by calling GC.checkForExtras.
    /// </summary>
    public void setUpgrades(int taps, int digger, int fence, int foreman, int refinery)
    {
        baseDirt = currentPS.currentPrestige.extraBlocksPerMine + 1;

        upgradeTapCount = taps;
        upgradeDiggerCount = digger;
        upgradeFenceCount = fence;
        upgradeForemanCount = foreman;
        upgradeRefineryCount = refinery;

        setTapCost();
        setDiggerCost();
        setFenceCost();
        setForemanCost();
        setRefineryCost();

        setTapVars();
        setDiggerVars();
        setForemanVars();
        setFenceVars();
        setRefineryVars();

        GC.checkForExtras();
    }

    /// <summary>
    /// Purchase step for upgradeTapTen. It rechecks dirt, charges the cached cost via GC.removeDirt
    /// and raises the level. It then recomputes the cost before relabelling, so the label shows the
    /// next price. It does nothing when dirt is short.
    /// </summary>
    private void UpgradeTapNoAnnounce()
    {
        if (GC.dirt >= tempTapCost)
        {

            GC.removeDirt(tempTapCost);
            upgradeTapCount++;
            GC.addBlockPerTap();
            setTapCost();
            currentSaveLoad.currentSaveQuarryPrestige.upgradeTapCount = upgradeTapCount;
            setTapVars();
        }
    }

    /// <summary>
    /// Digger counterpart of UpgradeTapNoAnnounce.
    /// </summary>
    private void UpgradeDiggerNoAnnounce()
    {

        if (GC.dirt >= tempDiggerCost)
        {

            GC.removeDirt(tempDiggerCost);
            upgradeDiggerCount++;
            GC.upgradeDigger();
            setDiggerCost();
            currentSaveLoad.currentSaveQuarryPrestige.upgradeDiggerCount = upgradeDiggerCount;
            setDiggerVars();
        }
    }

    /// <summary>
    /// Fence counterpart; here the labels are refreshed before the save record is written.
    /// </summary>
    private void UpgradeFenceNoAnnounce()
    {

        if (GC.dirt >= tempFenceCost)
        {

            GC.removeDirt(tempFenceCost);
            upgradeFenceCount++;
            GC.upgradeFence();
            setFenceCost();
            setFenceVars();
            currentSaveLoad.currentSaveQuarryPrestige.upgradeFenceCount = upgradeFenceCount;
        }
    }

    /// <summary>
    /// Foreman counterpart with the 99 cap. Below the cap, it rewrites all three labels even when
    /// dirt was short, so the description shows the per-level text after any call.
    /// </summary>
    private void UpgradeForemanNoAnnounce()
    {
        if (upgradeForemanCount < 99)
        {
            if (GC.dirt >= tempForemanCost)
            {
                GC.removeDirt(tempForemanCost);
                upgradeForemanCount++;
                GC.upgradeForeman();
                setForemanCost();
                currentSaveLoad.currentSaveQuarryPrestige.upgradeForemanCount = upgradeForemanCount;
            }

            foremanDescMesh.text = "+1% more special blocks";
            foremanCostMesh.text = "Cost: " + getDirtValueToString(tempForemanCost);
            foremanLevelMesh.text = "Level: " + upgradeForemanCount;
        }
        else
        {
            foremanCostMesh.text = "Cost: N/A";
            foremanLevelMesh.text = "Level: " + upgradeForemanCount;
            foremanDescMesh.text = "No more upgrades";
        }
    }

    private void UpgradeRefineryNoAnnounce()
    {

        if (GC.dirt >= tempRefineryCost)
        {
            // Level 0 means this is the first refinery purchase; currentEM.refineryOn must be
            // called before the increment, while the check still sees 0.
            if (upgradeRefineryCount == 0)
            {
                currentEM.refineryOn();
            }

            GC.removeDirt(tempRefineryCost);
            upgradeRefineryCount++;
            GC.upgradeRefinery();
            setRefineryCost();
            currentSaveLoad.currentSaveQuarryPrestige.upgradeRefineryCount = upgradeRefineryCount;
            setRefineryVars();
        }
    }

    /// <summary>
    /// Single tap purchase with its own message. On success it shows the success text and, if sound
    /// is set, plays the success sound. Otherwise it shows "Need more dirt!" flagged red, which
    /// selects the fail sound.
    /// </summary>
    public void upgradeTap(bool sound)
    {
        if (GC.dirt >= tempTapCost)
        {
            GC.removeDirt(tempTapCost);
            upgradeTapCount++;
            GC.addBlockPerTap();
            setTapCost();
            announce("Tapping upgraded!", false, sound);
            currentSaveLoad.currentSaveQuarryPrestige.upgradeTapCount = upgradeTapCount;
            setTapVars();
        }
        else
        {
            announce("Need more dirt!", true, sound);
        }
    }

    /// <summary>
    /// Digger version of upgradeTap.
    /// </summary>
    public void upgradeDigger(bool sound)
    {
        if (GC.dirt >= tempDiggerCost)
        {
            GC.removeDirt(tempDiggerCost);
            upgradeDiggerCount++;
            GC.upgradeDigger();
            setDiggerCost();
            announce("Digger upgraded!", false, sound);
            currentSaveLoad.currentSaveQuarryPrestige.upgradeDiggerCount = upgradeDiggerCount;
            setDiggerVars();
        }
        else
        {
            announce("Need more dirt!", true, sound);
        }
    }

    /// <summary>
    /// Fence version of upgradeTap.
    /// </summary>
    public void upgradeFence(bool sound)
    {
        if (GC.dirt >= tempFenceCost)
        {
            GC.removeDirt(tempFenceCost);
            upgradeFenceCount++;
            GC.upgradeFence();
            setFenceCost();
            announce("Gnomes upgraded!", false, sound);
            setFenceVars();
            currentSaveLoad.currentSaveQuarryPrestige.upgradeFenceCount = upgradeFenceCount;
        }
        else
        {
            announce("Need more dirt!", true, sound);
        }
    }

    /// <summary>
    /// Foreman version of upgradeTap. At level 99, it only shows the maxed labels, with no message
    /// or sound. Below the cap, it rewrites all labels whether or not the purchase went through.
    /// </summary>
    public void upgradeForeman(bool sound)
    {
        if (upgradeForemanCount < 99)
        {
            if (GC.dirt >= tempForemanCost)
            {
                GC.removeDirt(tempForemanCost);
                upgradeForemanCount++;
                GC.upgradeForeman();
                setForemanCost();
                announce("Foreman upgraded!", false, sound);
                currentSaveLoad.currentSaveQuarryPrestige.upgradeForemanCount = upgradeForemanCount;
            }
            else
            {
                announce("Need more dirt!", true, sound);
            }

            foremanDescMesh.text = "+1% more special blocks";
            foremanCostMesh.text = "Cost: " + getDirtValueToString(tempForemanCost);
            foremanLevelMesh.text = "Level: " + upgradeForemanCount;
        }
        else
        {
            foremanCostMesh.text = "Cost: N/A";
            foremanLevelMesh.text = "Level: " + upgradeForemanCount;
            foremanDescMesh.text = "No more upgrades";
        }
    }

    /// <summary>
    /// Refinery version of upgradeTap; as in UpgradeRefineryNoAnnounce, the first purchase calls
    /// currentEM.refineryOn.
    /// </summary>
    public void upgradeRefinery(bool sound)
    {
        if (GC.dirt >= tempRefineryCost)
        {
            if (upgradeRefineryCount == 0)
            {
                currentEM.refineryOn();
            }

            GC.removeDirt(tempRefineryCost);
            upgradeRefineryCount++;
            GC.upgradeRefinery();
            setRefineryCost();
            announce("Refinery upgraded!", false, sound);
            currentSaveLoad.currentSaveQuarryPrestige.upgradeRefineryCount = upgradeRefineryCount;
            setRefineryVars();
        }
        else
        {
            announce("Need more dirt!", true, sound);
        }
    }

    /// <summary>
    /// Formats an amount for labels. The chain tests thresholds from largest down and the first
    /// match wins, so a new tier must go in order. At and above 1e63, the scaled value uses "n2"
    /// with group separators; from 1e9 to below 1e63, it uses "F2". Below 1e6, whole amounts print
    /// without decimals, with separators, and fractional ones with two decimals. Example: 2.5e12
    /// gives "2.50t" and 240.25 gives "240.25". Formatting follows the current culture.
    /// </summary>
    private string getDirtValueToString(double dirtOverall)
    {
        string tempStr = string.Empty;

        if (dirtOverall >= 1e100)
        {
            tempStr = (dirtOverall / 1e100).ToString("n2") + "g";
        }
        else if (dirtOverall >= 1e99)
        {
            tempStr = (dirtOverall / 1e99).ToString("n2") + "ddv";
        }
        else if (dirtOverall >= 1e93)
        {
            tempStr = (dirtOverall / 1e93).ToString("n2") + "dv";
        }
        else if (dirtOverall >= 1e87)
        {
            tempStr = (dirtOverall / 1e87).ToString("n2") + "ov";
        }
        else if (dirtOverall >= 1e81)
        {
            tempStr = (dirtOverall / 1e81).ToString("n2") + "sv";
        }
        else if (dirtOverall >= 1e75)
        {
            tempStr = (dirtOverall / 1e75).ToString("n2") + "qv";
        }
        else if (dirtOverall >= 1e69)
        {
            tempStr = (dirtOverall / 1e69).ToString("n2") + "mv";
        }
        else if (dirtOverall >= 1e63)
        {
            tempStr = (dirtOverall / 1e63).ToString("n2") + "v";
        }
        else if (dirtOverall >= 1e60)
        {
            tempStr = (dirtOverall / 1e60).ToString("F2") + "nd";
        }
        else if (dirtOverall >= 1e57)
        {
            tempStr = (dirtOverall / 1e57).ToString("F2") + "od";
        }
        else if (dirtOverall >= 1e54)
        {
            tempStr = (dirtOverall / 1e54).ToString("F2") + "snd";
        }
        else if (dirtOverall >= 1e51)
        {
            tempStr = (dirtOverall / 1e51).ToString("F2") + "sd";
        }
        else if (dirtOverall >= 1e48)
        {
            tempStr = (dirtOverall / 1e48).ToString("F2") + "qnd";
        }
        else if (dirtOverall >= 1e45)
        {
            tempStr = (dirtOverall / 1e45).ToString("F2") + "qd";
        }
        else if (dirtOverall >= 1e42)
        {
            tempStr = (dirtOverall / 1e42).ToString("F2") + "td";
        }
        else if (dirtOverall >= 1e39)
        {
            tempStr = (dirtOverall / 1e39).ToString("F2") + "dd";
        }
        else if (dirtOverall >= 1e36)
        {
            tempStr = (dirtOverall / 1e36).ToString("F2") + "ud";
        }
        else if (dirtOverall >= 1e33)
        {
            tempStr = (dirtOverall / 1e33).ToString("F2") + "d";
        }
        else if (dirtOverall >= 1e30)
        {
            tempStr = (dirtOverall / 1e30).ToString("F2") + "n";
        }
        else if (dirtOverall >= 1e27)
        {
            tempStr = (dirtOverall / 1e27).ToString("F2") + "oct";
        }
        else if (dirtOverall >= 1e24)
        {
            tempStr = (dirtOverall / 1e24).ToString("F2") + "spt";
        }
        else if (dirtOverall >= 1e21)
        {
            tempStr = (dirtOverall / 1e21).ToString("F2") + "s";
        }
        else if (dirtOverall >= 1e18)
        {
            tempStr = (dirtOverall / 1e18).ToString("F2") + "qnt";
        }
        else if (dirtOverall >= 1e15)
        {
            tempStr = (dirtOverall / 1e15).ToString("F2") + "q";
        }
        else if (dirtOverall >= 1e12)
        {
            tempStr = (dirtOverall / 1e12).ToString("F2") + "t";
        }
        else if (dirtOverall >= 1e9)
        {
            tempStr = (dirtOverall / 1e9).ToString("F2") + "b";
        }
        else if (dirtOverall >= 1e6)
        {
            // From 1e6 to below 1e9, no suffix is used; n0 rounds, so in an English culture
            // 1234567.8 prints as 1,234,568.
            tempStr = dirtOverall.ToString("n0");
        }
        else if (dirtOverall % 1 == 0)
        {
            tempStr = dirtOverall.ToString("n0");
        }
        else
        {
            tempStr = dirtOverall.ToString("n2");
        }

        return tempStr;
    }

    /// <summary>
    /// Plays the success sound or, when red is set, the fail sound, but only if sound is set. It
    /// then always queues t on currentAP, so silent calls still show the text.
    /// </summary>
    public void announce(string t, bool red = false, bool sound = false)
    {
        if (!red)
        {
            if (sound)
            {
                soundManager.playUpgradeSuccess();
            }
        }
        else
        {
            if (sound)
            {
                soundManager.playUpgradeFail();
            }
        }

        currentAP.addAnnouncement(t);
    }



}
