using UnityEngine;
using UnityEngine.UI;

public class Percentage_Upgrades : MonoBehaviour
{
    //since the percent is going to be handled separately, we need to know how many times it's been upgraded
    //this is a way to keep track of the player's progress since they last prestiged
    public Pretige_Save currentPS;

    public Upgrades currentU;
    public Game_Controller currentGC;
    public Mine_Controller currentMC;
    public Statistics currentS;

    public int tapPercentCount;
    public int diggerPercentCount;
    public int quarryPercentCount;
    public int refineryPercentCount;
    public int overallPercentCount;

    //prices
    private double tapPrice;
    private double diggerPrice;
    private double quarryPrice;
    private double refineryPrice;
    private double overallPrice;

    //the prices must be changed to text - this way we can show them on the button
    public Text tapPriceText;
    public Text diggerPriceText;
    public Text quarryPriceText;
    public Text refineryPriceText;
    public Text overallPriceText;

    //descriptions are as well
    //each description will be used just for whoever clicked on the button sent to the descriptions
    public Text tapDescText;
    public Text diggerDescText;
    public Text quarryDescText;
    public Text refineryDescText;
    public Text overallDescText;

    //we need this to be able to know what level we're upgrading to
    public Text tapLevelReqText;
    public Text diggerLevelReqText;
    public Text quarryLevelReqText;
    public Text refineryLevelReqText;
    public Text overallLevelReqText;

    //title - updates with the levels so the user knows what's going on
    public Text tapTitleText;
    public Text diggerTitleText;
    public Text quarryTitleText;
    public Text refineryTitleText;
    public Text overallTitleText;

    //active checker
    //this one will ensure that the button sprites don't get updated if the percentage tab isn't open
    public bool percentActive;

    private Sound soundManager;
    //we'll be changing the sprites as time goes on - we have to set them, obviously
    public Sprite greenSprite;
    public Sprite redSprite;

    //buttons - this way we can change their sprites
    public Image tapPercentButton;
    public Image diggerPercentButton;
    public Image quarryPercentButton;
    public Image refineryPercentButton;
    public Image overallPercentButton;

    //prestigers will give us half off the next level of upgrade for percentages
    //upgrades are full price
    public void setupPercentageUpgrades()
    {
        // Every purchase path plays a sound through soundManager, so this setup method must run
        // before any upgrade button can be pressed.
        soundManager = Camera.main.GetComponent<Sound>();
        //start up the prices first - it'll make our lives easier to get the thing set
        getTapPrice();
        getDiggerPrice();
        getQuarryPrice();
        getRefineryPrice();
        getOverallPrice();

        setTapDesc();
        setDiggerDesc();
        setQuarryDesc();
        setRefineryDesc();
        setOverallDesc();

        // The controllers receive the saved counts here, so loaded levels take effect before any
        // purchase is made.
        updateAllPercentageAmounts();

        percentActive = true;

        // This repeats the price and description pass above, so it only refreshes the same texts.
        updatePercentage();
    }

    public void recalcualtePrices()
    {
        // This sets the flag before the prices are recomputed, so the prices shown right after a
        // prestige are already halved.
        halfPrices = true;
        //start up the prices first - it'll make our lives easier to get the thing set
        getTapPrice();
        getDiggerPrice();
        getQuarryPrice();
        getRefineryPrice();
        getOverallPrice();

        setTapDesc();
        setDiggerDesc();
        setQuarryDesc();
        setRefineryDesc();
        setOverallDesc();
    }

    /// <summary>
    /// Each level adds 0.02 (2%) to the multiplier, so level 5 sends 0.1. The overall count is
    /// sent to both the game controller and the mine controller, so both must receive it whenever
    /// it changes.
    /// </summary>
    private void updateAllPercentageAmounts()
    {
        //this one will update the game controller when called
        currentGC.setTapPercentage(0.02f * tapPercentCount);
        currentGC.setDiggerPercentage(0.02f * diggerPercentCount);
        currentGC.setRefineryPercentage(0.02f * refineryPercentCount);
        currentGC.setOverallPercentage(0.02f * overallPercentCount);
        currentMC.setDirtPercentage(0.02f * quarryPercentCount);
        currentMC.setOverallPercentage(0.02f * overallPercentCount);

        //percentage gains are just twice the amount, since they're being shown on a scale of 0-100
        currentS.setTapPercentageGains(tapPercentCount * 2);
        currentS.setDiggerPercentageGains(diggerPercentCount * 2);
        currentS.setQuarryPercentageGains(quarryPercentCount * 2);
        currentS.setOverallPercentageGains(overallPercentCount * 2);
        currentS.setRefineryPercentageGains(refineryPercentCount * 2);
    }

    //this function is huge
    //big and gross - all because we have to control every single option
    public void UpgradeTenPercentageTaps()
    {
        //run it 10 times
        for (int i = 0; i < 10; i++)
        {
            //make sure we have the dirt
            if (currentGC.dirt >= tapPrice)
            {
                //they have enough - go ahead and upgrade
                upgradeTapPercentNoAnnounce();
            }
            else
            {
                // If i is above 0, at least one level was bought before the dirt ran out, so the
                // player is told how many levels succeeded instead of seeing a failure message.
                if (i > 0)
                {
                    //this is different - we're going to let them know their measly upgrade worked
                    //just in case they tried and couldn't make it all the way
                    soundManager.playUpgradeSuccess();
                    currentU.announce("Upgraded " + i + "!");
                    break;
                }
                // This is reached only when not even the first level could be afforded.
                soundManager.playUpgradeFail();
                currentU.announce("Not enough dirt!");
                break;
            }
            // Reaching i == 9 without breaking means all ten purchases went through, so the count
            // announced is 10.
            if (i == 9)
            {
                currentU.announce("Upgraded " + (i + 1) + "!");
                soundManager.playUpgradeSuccess();
            }
        }
    }

    //gross function 2!
    public void UpgradeTenPercentageDiggers()
    {
        //run it 10 times
        for (int i = 0; i < 10; i++)
        {
            //make sure we have the dirt
            if (currentGC.dirt >= diggerPrice)
            {
                //they have enough - go ahead and upgrade
                upgradeDiggerPercentNoAnnounce();
            }
            else
            {
                if (i > 0)
                {
                    //this is different - we're going to let them know their measly upgrade worked
                    //just in case they tried and couldn't make it all the way
                    soundManager.playUpgradeSuccess();
                    currentU.announce("Upgraded " + i + "!");
                    break;
                }
                soundManager.playUpgradeFail();
                currentU.announce("Not enough dirt!");
                break;
            }
            if (i == 9)
            {
                currentU.announce("Upgraded " + (i + 1) + "!");
                soundManager.playUpgradeSuccess();
            }
        }
    }

    //ew gross
    public void UpgradeTenPercentageQuarry()
    {
        //run it 10 times
        for (int i = 0; i < 10; i++)
        {
            //make sure we have the dirt
            if (currentGC.dirt >= quarryPrice)
            {
                //they have enough - go ahead and upgrade
                upgradeQuarryPercentNoAnnounce();
            }
            else
            {
                if (i > 0)
                {
                    //this is different - we're going to let them know their measly upgrade worked
                    //just in case they tried and couldn't make it all the way
                    soundManager.playUpgradeSuccess();
                    currentU.announce("Upgraded " + i + "!");
                    break;
                }
                soundManager.playUpgradeFail();
                currentU.announce("Not enough dirt!");
                break;
            }
            if (i == 9)
            {
                currentU.announce("Upgraded " + (i + 1) + "!");
                soundManager.playUpgradeSuccess();
            }
        }
    }

    //seriously ew
    public void UpgradeTenPercentageRefinery()
    {
        //run it 10 times
        for (int i = 0; i < 10; i++)
        {
            //make sure we have the dirt
            if (currentGC.dirt >= refineryPrice)
            {
                //they have enough - go ahead and upgrade
                upgradeRefineryPercentNoAnnounce();
            }
            else
            {
                if (i > 0)
                {
                    //this is different - we're going to let them know their measly upgrade worked
                    //just in case they tried and couldn't make it all the way
                    soundManager.playUpgradeSuccess();
                    currentU.announce("Upgraded " + i + "!");
                    break;
                }
                soundManager.playUpgradeFail();
                currentU.announce("Not enough dirt!");
                break;
            }
            if (i == 9)
            {
                currentU.announce("Upgraded " + (i + 1) + "!");
                soundManager.playUpgradeSuccess();
            }
        }
    }

    //still gross
    public void UpgradeTenPercentageOverall()
    {
        //run it 10 times
        for (int i = 0; i < 10; i++)
        {
            //make sure we have the dirt
            if (currentGC.dirt >= overallPrice)
            {
                //they have enough - go ahead and upgrade
                upgradeOverallPercentNoAnnounce();
            }
            else
            {
                if (i > 0)
                {
                    //this is different - we're going to let them know their measly upgrade worked
                    //just in case they tried and couldn't make it all the way
                    soundManager.playUpgradeSuccess();
                    currentU.announce("Upgraded " + i + "!");
                    break;
                }
                soundManager.playUpgradeFail();
                currentU.announce("Not enough dirt!");
                break;
            }
            if (i == 9)
            {
                currentU.announce("Upgraded " + (i + 1) + "!");
                soundManager.playUpgradeSuccess();
            }
        }
    }

    //we have a function to control all the talking other things do to update percents
    public void updatePercentage()
    {
        getTapPrice();
        getDiggerPrice();
        getQuarryPrice();
        getRefineryPrice();
        getOverallPrice();

        setTapDesc();
        setDiggerDesc();
        setQuarryDesc();
        setRefineryDesc();
        setOverallDesc();
    }

    //we also will need a public function to allow the upgrade tab to change the active status
    public void setPercentActive()
    {
        // Prices and texts are refreshed when the tab reopens, because the sprite check in Update
        // was skipped while the tab was closed.
        percentActive = true;
        updatePercentage();
    }

    //again - this is for the upgrade tab
    public void setPercentInactive()
    {
        // This only stops the per-frame sprite check. Prices and purchases still work while the
        // tab is inactive.
        percentActive = false;
    }

    //change the sprites as needed
    private void Update()
    {
        //only run the check if they have the tab open
        if (percentActive)
        {
            // Each button turns green when the current dirt covers the current price and red
            // otherwise. The sprite is reassigned only when it differs, so an unchanged frame
            // writes nothing.
            if (currentGC.dirt >= tapPrice)
            {
                if (tapPercentButton.sprite != greenSprite) tapPercentButton.sprite = greenSprite;
            }
            else
            {
                if (tapPercentButton.sprite != redSprite) tapPercentButton.sprite = redSprite;
            }

            if (currentGC.dirt >= diggerPrice)
            {
                if (diggerPercentButton.sprite != greenSprite) diggerPercentButton.sprite = greenSprite;
            }
            else
            {
                if (diggerPercentButton.sprite != redSprite) diggerPercentButton.sprite = redSprite;
            }

            if (currentGC.dirt >= quarryPrice)
            {
                if (quarryPercentButton.sprite != greenSprite) quarryPercentButton.sprite = greenSprite;
            }
            else
            {
                if (quarryPercentButton.sprite != redSprite) quarryPercentButton.sprite = redSprite;
            }

            if (currentGC.dirt >= refineryPrice)
            {
                if (refineryPercentButton.sprite != greenSprite) refineryPercentButton.sprite = greenSprite;
            }
            else
            {
                if (refineryPercentButton.sprite != redSprite) refineryPercentButton.sprite = redSprite;
            }

            if (currentGC.dirt >= overallPrice)
            {
                if (overallPercentButton.sprite != greenSprite) overallPercentButton.sprite = greenSprite;
            }
            else
            {
                if (overallPercentButton.sprite != redSprite) overallPercentButton.sprite = redSprite;
            }
        }

    }

    public void upgradeTapPercent()
    {
        // Dirt is checked against the price as it stands before the purchase. The price is raised
        // only after the count increments, so the next purchase pays the new price.
        if (currentGC.dirt >= tapPrice)
        {
            currentGC.removeDirt(tapPrice);
            tapPercentCount++;

            //we need to update the description and set the new price here - since they're both gone forever
            setTapDesc();
            getTapPrice();

            // After every purchase this recomputes the overall price and rewrites its price, level
            // and title texts.
            getOverallPrice();  //to have access to new overall percentages info

            // The controllers and statistics are pushed the new level right after the count
            // changes, so the bonus applies immediately.
            updateAllPercentageAmounts();

            soundManager.playUpgradeSuccess();
            currentU.announce("Tap percent upgraded!");
        }
        else
        {
            soundManager.playUpgradeFail();
            // The extra true argument is passed only on single-purchase failures, not by the
            // ten-level loops.
            currentU.announce("Not enough dirt!", true);
        }
    }

    /// <summary>
    /// This performs the same purchase without sound or message, so the ten-level loop can report
    /// once at the end. If the dirt is short, it does nothing at all.
    /// </summary>
    public void upgradeTapPercentNoAnnounce()
    {
        if (currentGC.dirt >= tapPrice)
        {
            currentGC.removeDirt(tapPrice);
            tapPercentCount++;

            //we need to update the description and set the new price here - since they're both gone forever
            setTapDesc();
            getTapPrice();

            getOverallPrice();  //to have access to new overall percentages info

            updateAllPercentageAmounts();
        }
    }

    public void upgradeDiggerPercent()
    {
        if (currentGC.dirt >= diggerPrice)
        {
            currentGC.removeDirt(diggerPrice);
            diggerPercentCount++;

            //we need to update the description and set the new price here - since they're both gone forever
            setDiggerDesc();
            getDiggerPrice();

            getOverallPrice();  //to have access to new overall percentages info

            updateAllPercentageAmounts();

            soundManager.playUpgradeSuccess();
            currentU.announce("Digger percent upgraded!");
        }
        else
        {
            soundManager.playUpgradeFail();
            currentU.announce("Not enough dirt!", true);
        }
    }

    public void upgradeDiggerPercentNoAnnounce()
    {
        if (currentGC.dirt >= diggerPrice)
        {
            currentGC.removeDirt(diggerPrice);
            diggerPercentCount++;

            //we need to update the description and set the new price here - since they're both gone forever
            setDiggerDesc();
            getDiggerPrice();

            getOverallPrice();  //to have access to new overall percentages info

            updateAllPercentageAmounts();
        }
    }

    public void upgradeQuarryPercent()
    {
        if (currentGC.dirt >= quarryPrice)
        {
            currentGC.removeDirt(quarryPrice);
            quarryPercentCount++;

            //we need to update the description and set the new price here - since they're both gone forever
            setQuarryDesc();
            getQuarryPrice();

            getOverallPrice();  //to have access to new overall percentages info

            updateAllPercentageAmounts();

            soundManager.playUpgradeSuccess();
            currentU.announce("Quarry percent upgraded!");
        }
        else
        {
            soundManager.playUpgradeFail();
            currentU.announce("Not enough dirt!", true);
        }
    }

    public void upgradeQuarryPercentNoAnnounce()
    {
        if (currentGC.dirt >= quarryPrice)
        {
            currentGC.removeDirt(quarryPrice);
            quarryPercentCount++;

            //we need to update the description and set the new price here - since they're both gone forever
            setQuarryDesc();
            getQuarryPrice();

            getOverallPrice();  //to have access to new overall percentages info

            updateAllPercentageAmounts();
        }
    }

    public void upgradeRefineryPercent()
    {
        if (currentGC.dirt >= refineryPrice)
        {
            currentGC.removeDirt(refineryPrice);
            refineryPercentCount++;

            //we need to update the description and set the new price here - since they're both gone forever
            setRefineryDesc();
            getRefineryPrice();

            getOverallPrice();  //to have access to new overall percentages info

            updateAllPercentageAmounts();

            soundManager.playUpgradeSuccess();
            currentU.announce("Refinery percent upgraded!");
        }
        else
        {
            soundManager.playUpgradeFail();
            currentU.announce("Not enough dirt!", true);
        }
    }

    public void upgradeRefineryPercentNoAnnounce()
    {
        if (currentGC.dirt >= refineryPrice)
        {
            currentGC.removeDirt(refineryPrice);
            refineryPercentCount++;

            //we need to update the description and set the new price here - since they're both gone forever
            setRefineryDesc();
            getRefineryPrice();

            getOverallPrice();  //to have access to new overall percentages info

            updateAllPercentageAmounts();
        }
    }

    public void upgradeOverallPercent()
    {
        if (currentGC.dirt >= overallPrice)
        {
            // Buying the overall upgrade changes only its own price and description. The other
            // four prices do not depend on the overall count.
            currentGC.removeDirt(overallPrice);
            overallPercentCount++;

            //we need to update the description and set the new price here - since they're both gone forever
            setOverallDesc();
            getOverallPrice();

            updateAllPercentageAmounts();

            soundManager.playUpgradeSuccess();
            currentU.announce("Overall percent upgraded!");
        }
        else
        {
            soundManager.playUpgradeFail();
            currentU.announce("Not enough dirt!", true);
        }
    }

    public void upgradeOverallPercentNoAnnounce()
    {
        if (currentGC.dirt >= overallPrice)
        {
            currentGC.removeDirt(overallPrice);
            overallPercentCount++;

            //we need to update the description and set the new price here - since they're both gone forever
            setOverallDesc();
            getOverallPrice();

            updateAllPercentageAmounts();
        }
    }

    private void setTapDesc()
    {
        //on level 0 the text gives the first step, after that it shows the next modifier
        if (tapPercentCount == 0)
        {
            tapDescText.text = "Increase tapped dirt mined by 2%";
        }
        else
        {
            // The description shows the total modifier after the next purchase, 2 × (level + 1).
            // Level 3 reads 8%, and level 0 is worded as the first 2% step.
            tapDescText.text = "Increase tap dirt modifier to " + (2 * (tapPercentCount + 1)) + "%";
        }
        tapTitleText.text = "Sharpen Shovel";
    }

    private void setDiggerDesc()
    {
        //on level 0 the text gives the first step, after that it shows the next modifier
        if (diggerPercentCount == 0)
        {
            diggerDescText.text = "Increase digger dirt mined by 2%";
        }
        else
        {
            diggerDescText.text = "Increase digger dirt modifier to " + (2 * (diggerPercentCount + 1)) + "%";
        }
        diggerTitleText.text = "Fine Tune Digger";
    }

    private void setQuarryDesc()
    {
        //on level 0 the text gives the first step, after that it shows the next modifier
        if (quarryPercentCount == 0)
        {
            quarryDescText.text = "Increase quarry dirt mined by 2%";
        }
        else
        {
            quarryDescText.text = "Increase quarry dirt modifier to " + (2 * (quarryPercentCount + 1)) + "%";
        }
        quarryTitleText.text = "Quarry Efficiency";
    }

    private void setRefineryDesc()
    {
        //on level 0 the text gives the first step, after that it shows the next modifier
        if (refineryPercentCount == 0)
        {
            refineryDescText.text = "Increase refinery dirt gained by 2%";
        }
        else
        {
            refineryDescText.text = "Increase refinery dirt modifier to " + (2 * (refineryPercentCount + 1)) + "%";
        }
        refineryTitleText.text = "Finer Dirt";
    }

    private void setOverallDesc()
    {
        //on level 0 the text gives the first step, after that it shows the next modifier
        if (overallPercentCount == 0)
        {
            overallDescText.text = "All dirt gained increased by 2%";
        }
        else
        {
            overallDescText.text = "All dirt modifier increased to " + (2 * (overallPercentCount + 1)) + "%";
        }
        overallTitleText.text = "More Dirt";
    }

    private string consolidateDirtNumber(double dirtOverall)
    {
        string dirtText = string.Empty;

        // The thresholds are checked from largest to smallest and the first match wins, so any new
        // suffix must be inserted in descending order.
        if (dirtOverall >= 1e100)
        {
            //googol
            dirtText = (dirtOverall / 1e100).ToString("n2") + "g";
        }
        else if (dirtOverall >= 1e99)
        {
            dirtText = (dirtOverall / 1e99).ToString("n2") + "ddv";
        }
        else if (dirtOverall >= 1e93)
        {
            dirtText = (dirtOverall / 1e93).ToString("n2") + "dv";
        }
        else if (dirtOverall >= 1e87)
        {
            dirtText = (dirtOverall / 1e87).ToString("n2") + "ov";
        }
        else if (dirtOverall >= 1e81)
        {
            dirtText = (dirtOverall / 1e81).ToString("n2") + "sv";
        }
        else if (dirtOverall >= 1e75)
        {
            dirtText = (dirtOverall / 1e75).ToString("n2") + "qv";
        }
        else if (dirtOverall >= 1e69)
        {
            dirtText = (dirtOverall / 1e69).ToString("n2") + "mv";
        }
        else if (dirtOverall >= 1e63)
        {
            //vigintillion
            dirtText = (dirtOverall / 1e63).ToString("n2") + "v";
        }
        else if (dirtOverall >= 1e60)
        {
            // F2 produces exactly two decimals with no group separators. For example, 2.5e61
            // becomes "25.00nd".
            dirtText = (dirtOverall / 1e60).ToString("F2") + "nd";
        }
        else if (dirtOverall >= 1e57)
        {
            dirtText = (dirtOverall / 1e57).ToString("F2") + "od";
        }
        else if (dirtOverall >= 1e54)
        {
            dirtText = (dirtOverall / 1e54).ToString("F2") + "snd";
        }
        else if (dirtOverall >= 1e51)
        {
            dirtText = (dirtOverall / 1e51).ToString("F2") + "sd";
        }
        else if (dirtOverall >= 1e48)
        {
            dirtText = (dirtOverall / 1e48).ToString("F2") + "qnd";
        }
        else if (dirtOverall >= 1e45)
        {
            dirtText = (dirtOverall / 1e45).ToString("F2") + "qd";
        }
        else if (dirtOverall >= 1e42)
        {
            dirtText = (dirtOverall / 1e42).ToString("F2") + "td";
        }
        else if (dirtOverall >= 1e39)
        {
            dirtText = (dirtOverall / 1e39).ToString("F2") + "dd";
        }
        else if (dirtOverall >= 1e36)
        {
            dirtText = (dirtOverall / 1e36).ToString("F2") + "ud";
        }
        else if (dirtOverall >= 1e33)
        {
            //1e33 - dec
            dirtText = (dirtOverall / 1e33).ToString("F2") + "d";
        }
        else if (dirtOverall >= 1e30)
        {
            //1e30 - non
            dirtText = (dirtOverall / 1e30).ToString("F2") + "n";
        }
        else if (dirtOverall >= 1e27)
        {
            //1e27 - oct
            dirtText = (dirtOverall / 1e27).ToString("F2") + "oct";
        }
        else if (dirtOverall >= 1e24)
        {
            //1e24 - spt
            dirtText = (dirtOverall / 1e24).ToString("F2") + "spt";
        }
        else if (dirtOverall >= 1e21)
        {
            //1e21 - six
            dirtText = (dirtOverall / 1e21).ToString("F2") + "s";
        }
        else if (dirtOverall >= 1e18)
        {
            //1e18 - qnt
            dirtText = (dirtOverall / 1e18).ToString("F2") + "qnt";
        }
        else if (dirtOverall >= 1e15)
        {
            //1e15 - qdr
            dirtText = (dirtOverall / 1e15).ToString("F2") + "q";
        }
        else if (dirtOverall >= 1e12)
        {
            //1e12 - tlt
            dirtText = (dirtOverall / 1e12).ToString("F2") + "t";
        }
        else if (dirtOverall >= 1e9)
        {
            //1e9 - bil
            dirtText = (dirtOverall / 1e9).ToString("F2") + "b";
        }
        else if (dirtOverall >= 1e6)
        {
            //1e6 - mil
            dirtText = dirtOverall.ToString("n0");
        }
        else if ((dirtOverall % 1) == 0)
        {
            dirtText = "" + dirtOverall.ToString("n0");
        }
        else
        {
            dirtText = "" + dirtOverall.ToString("n2");
        }

        // Every result is prefixed here, so callers must not add their own "Cost:" label.
        dirtText = "Cost: " + dirtText;

        return dirtText;
    }

    bool halfPrices = false;    //for when we have prestiges, we want to give half off the percents
    private void getTapPrice()
    {
        //quickly, we can do the math of adding another percent to the new lvl as the new price!
        if (tapPercentCount == 0)
        {
            // Level 0 uses exponent 4 and level n uses 4n+1, so the step from level 0 to 1 is one
            // factor of 1.3 and each later step is four. For example, 1800 × 1.3^4 ≈ 5,140.98 at
            // level 0, 1800 × 1.3^5 ≈ 6,683.27 at level 1 and 1800 × 1.3^9 ≈ 19,088 at level 2.
            tapPrice = 18e2 * System.Math.Pow(1.3f, 4);
        }
        else
        {
            // The 1.3f literal is a float that is widened to double for Math.Pow, so the base is
            // the float nearest 1.3 rather than exactly 1.3.
            tapPrice = 18e2 * System.Math.Pow(1.3f, ((4 * tapPercentCount) + 1));
        }

        // Once recalcualtePrices has set halfPrices, every later price computation in this class
        // is halved, because nothing shown sets it back to false. For example, 5,140.98 becomes
        // about 2,570.49.
        if (halfPrices)
        {
            tapPrice /= 2;
        }

        //also at this point, we'll change the text since they won't appear again and we need to set the text in order for it to be there later
        tapPriceText.text = consolidateDirtNumber(tapPrice);

        //also set the level text to help guide the user
        tapLevelReqText.text = "Level " + tapPercentCount.ToString("n0");

        // The title is also rewritten by setTapDesc, so either call alone leaves it correct.
        tapTitleText.text = "Sharpen Shovel";
    }

    private void getDiggerPrice()
    {
        //quickly, we can do the math of adding another percent to the new lvl as the new price!
        if (diggerPercentCount == 0)
        {
            // The digger, quarry and refinery prices follow the same 4 / 4n+1 exponent rule as the
            // tap price and differ only in their base (1400, 1400, 2200).
            diggerPrice = 14e2 * System.Math.Pow(1.3f, 4);
        }
        else
        {
            diggerPrice = 14e2 * System.Math.Pow(1.3f, ((4 * diggerPercentCount) + 1));
        }

        if (halfPrices)
        {
            diggerPrice /= 2;
        }

        diggerPriceText.text = consolidateDirtNumber(diggerPrice);
        diggerLevelReqText.text = "Level " + diggerPercentCount.ToString("n0");

        diggerTitleText.text = "Fine Tune Digger";
    }

    private void getQuarryPrice()
    {
        if (quarryPercentCount == 0)
        {
            quarryPrice = 14e2 * System.Math.Pow(1.3f, 4);
        }
        else
        {
            quarryPrice = 14e2 * System.Math.Pow(1.3f, ((4 * quarryPercentCount) + 1));
        }

        if (halfPrices)
        {
            quarryPrice /= 2;
        }

        quarryPriceText.text = consolidateDirtNumber(quarryPrice);
        quarryLevelReqText.text = "Level " + quarryPercentCount.ToString("n0");

        quarryTitleText.text = "Quarry Efficiency";
    }

    private void getRefineryPrice()
    {
        //quickly, we can do the math of adding another percent to the new lvl as the new price!
        if (refineryPercentCount == 0)
        {
            refineryPrice = 22e2 * System.Math.Pow(1.3f, 4);
        }
        else
        {
            refineryPrice = 22e2 * System.Math.Pow(1.3f, ((4 * refineryPercentCount) + 1));
        }

        if (halfPrices)
        {
            refineryPrice /= 2;
        }

        refineryPriceText.text = consolidateDirtNumber(refineryPrice);
        refineryLevelReqText.text = "Level " + refineryPercentCount.ToString("n0");

        refineryTitleText.text = "Finer Dirt";
    }

    private void getOverallPrice()
    {
        //setting the start at far greater since it boosts all dirt
        if (overallPercentCount == 0)
        {
            // The overall upgrade grows six factors of 1.3 per level. Level 0 costs 4500 × 1.3^6 ≈
            // 21,720.64, and level 1 jumps to exponent 12, giving 4500 × 1.3^12 ≈ 104,843.
            overallPrice = 45e2 * System.Math.Pow(1.3f, 6);
        }
        else
        {
            // Unlike the other four prices, level n here uses exponent 6(n+1), so level 1 skips
            // from 1.3^6 straight to 1.3^12.
            overallPrice = 45e2 * System.Math.Pow(1.3f, 6 * (overallPercentCount + 1));
        }

        if (halfPrices)
        {
            overallPrice /= 2;
        }

        overallPriceText.text = consolidateDirtNumber(overallPrice);
        overallLevelReqText.text = "Level " + overallPercentCount.ToString("n0");

        overallTitleText.text = "More Dirt";
    }
}
