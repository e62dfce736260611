/*
 * Runs the quarry's six mines (dirt, coal, copper, silver, gold, diamond), each with a level, a
 * price, a fixed cycle length and a payout per cycle. Each get…MineCost method turns a level into
 * the payout and the next price, and refreshes the level, price and description labels. The
 * Upgrade methods spend dirt through the Game_Controller, raise the level, recompute, start the
 * mine's repeating coroutine on the first purchase, and copy the level into the save object. Each
 * mine coroutine fills a progress bar over its cycle, pays the payout and restarts itself.
 * StartMineControl must run first on load: it restores levels, reads the base dirt value, computes
 * every mine, starts owned mines and then credits dirt for the time the game was closed.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Holds all six mines' state as parallel per-tier fields rather than collections, so a change to
/// one tier's formula has to be repeated in its own Upgrade, cost, colour and coroutine methods.
/// </summary>
public class Mine_Controller : MonoBehaviour {

	/// <summary>
	/// Source of the dirt balance and of addDirt, removeDirt, the land modifier, base dirt and the
	/// tap-to-continue flag that the waiting coroutines poll.
	/// </summary>
	public Game_Controller currentGC;

	/// <summary>
	/// Save container whose currentSaveDirtTwo receives each mine level after a purchase and the
	/// last quit time after the offline catch-up.
	/// </summary>
	public Save_Load currentSL;

	/// <summary>
	/// Short popup messages for purchase results.
	/// </summary>
	public Announcement_Panel currentAP;

    /// <summary>
    /// Queued notifications; the offline and refund messages pass queue ids 0, 1 and 2.
    /// </summary>
    public Notification_Panel currentNP;

	public Sound soundManager;

	/// <summary>
	/// Told to record the quit time once the offline catch-up has finished.
	/// </summary>
	public Quarry_Save currentQS;

    /// <summary>
    /// Target whose x and y the main camera takes when the quarry is shown.
    /// </summary>
    public Transform camPos;

    /// <summary>
    /// Per-unit dirt value read once in StartMineControl; every payout is multiplied by it, so
    /// until that call all payouts compute as 0.
    /// </summary>
    private double baseDirt = 0;

	/// <summary>
	/// Cycle lengths in seconds; each tier takes twice as long as the one before. They size the
	/// progress bars, the coroutine loops and the offline cycle counts, and also scale each payout.
	/// </summary>
	private float dirtMineTime = 5f;
	private float coalMineTime = 10f;
	private float copperMineTime = 20f;
	private float silverMineTime = 40f;
	private float goldMineTime = 80f;
	private float diamondMineTime = 160f;

    /// <summary>
    /// Mine levels; 0 means the mine is not built. Each cost method branches on its level, and the
    /// offline code skips any mine still at 0.
    /// </summary>
    public int dirtUpgradeCount = 0;
    public int coalUpgradeCount = 0;
    public int copperUpgradeCount = 0;
    public int silverUpgradeCount = 0;
    public int goldUpgradeCount = 0;
    public int diamondUpgradeCount = 0;

    // DIRT
    public Text dirtMineLevel;
    public Text dirtMineDPS;
    public Text dirtMineTitle;
    public GameObject dirtMineButton;

	/// <summary>
	/// Price of the next level, rewritten by getDirtMineCost; Update and the upgrade methods
	/// compare the dirt balance against it.
	/// </summary>
	private double dirtMineCost = 0;


    // COAL
    public Text coalMineLevel;
    public Text coalMineDPS;
    public Text coalMineTitle;
    public GameObject coalMineButton;

	private double coalMineCost = 0;

    // COPPER
    public Text copperMineLevel;
    public Text copperMineDPS;
    public Text copperMineTitle;
    public GameObject copperMineButton;

	private double copperMineCost = 0;

    // SILVER
    public Text silverMineLevel;
    public Text silverMineDPS;
    public Text silverMineTitle;
    public GameObject silverMineButton;

	private double silverMineCost = 0;

    // GOLD
    public Text goldMineLevel;
    public Text goldMineDPS;
    public Text goldMineTitle;
    public GameObject goldMineButton;

	private double goldMineCost = 0;

    // DIAMOND
    public Text diamondMineLevel;
    public Text diamondMineDPS;
    public Text diamondMineTitle;
    public GameObject diamondMineButton;

	private double diamondMineCost = 0;

	/// <summary>
	/// Gates Update so the buy-button sprites and the dirt label are only refreshed while the
	/// quarry view is active.
	/// </summary>
	private bool mineControllerActive;

	/// <summary>
	/// Dirt paid per completed cycle of each mine, set by the cost methods and read by the
	/// coroutines and the offline catch-up.
	/// </summary>
	private double dirtMineDirtPerX = 0;
	private double coalMineDirtPerX = 0;
	private double copperMineDirtPerX = 0;
	private double silverMineDirtPerX = 0;
	private double goldMineDirtPerX = 0;
	private double diamondMineDirtPerX = 0;

	/// <summary>
	/// Floating "+amount" labels that rise and fade after each paid cycle.
	/// </summary>
	public Text dirtMineAnnounce;
	public Text coalMineAnnounce;
	public Text copperMineAnnounce;
	public Text silverMineAnnounce;
	public Text goldMineAnnounce;
	public Text diamondMineAnnounce;

	/// <summary>
	/// Border and fill pairs for each mine's progress bar; the fill width runs from 0 to 200 across
	/// one cycle.
	/// </summary>
	public Image dirtBarBorder;
	public Image dirtBar;

	public Image coalBarBorder;
	public Image coalBar;

	public Image copperBarBorder;
	public Image copperBar;

	public Image silverBarBorder;
	public Image silverBar;

	public Image goldBarBorder;
	public Image goldBar;

	public Image diamondBarBorder;
	public Image diamondBar;

	/// <summary>
	/// Copy of the main dirt counter shown in the quarry UI, kept in sync by Update.
	/// </summary>
	public Text dirtText;
	public TextMesh mainDirtText;

	/// <summary>
	/// Labels for each mine's level, next price and per-level gain.
	/// </summary>
	public Text tabDirtMineLevel;
	public Text tabDirtMineCost;
	public Text tabDirtMineDesc;

	public Text tabCoalMineLevel;
	public Text tabCoalMineCost;
	public Text tabCoalMineDesc;

	public Text tabCopperMineLevel;
	public Text tabCopperMineCost;
	public Text tabCopperMineDesc;

	public Text tabSilverMineLevel;
	public Text tabSilverMineCost;
	public Text tabSilverMineDesc;

	public Text tabGoldMineLevel;
	public Text tabGoldMineCost;
	public Text tabGoldMineDesc;

	public Text tabDiamondMineLevel;
	public Text tabDiamondMineCost;
	public Text tabDiamondMineDesc;

	/// <summary>
	/// When set, the offline catch-up credits the auto digger for the time away.
	/// </summary>
	public bool offlineDigger = false;

	/// <summary>
	/// When set, the offline catch-up credits every built mine for the time away.
	/// </summary>
	public bool offlineMine = false;

    // Mine sprites
    public Image dirtMainButton;
    public Image coalMainButton;
    public Image copperMainButton;
    public Image silverMainButton;
    public Image goldMainButton;
    public Image diamondMainButton;

    /// <summary>
    /// Bonus fractions added to each payout: qPercentage comes from setDirtPercentage and
    /// oPercentage from setOverallPercentage. Both are taken from the same base, so they add rather
    /// than compound; with 0.1 and 0.2, a payout of 100 becomes 130.
    /// </summary>
    private float qPercentage = 0f;
    private float oPercentage = 0f;

    /// <summary>
    /// When true, every price, including the first-build prices, is halved after it is computed.
    /// </summary>
    public bool halfPrices = false;

    /// <summary>
    /// When true, the dirt, coal, copper, silver and gold payouts use a ×101 factor in place of
    /// their own tier factor; the diamond mine always uses ×90.
    /// </summary>
    public bool allDiamondMines = false;

    /// <summary>
    /// Buy-button backgrounds: green when the balance covers that mine's price, red when it does
    /// not.
    /// </summary>
    public Sprite greenSprite;
    public Sprite redSprite;

    /// <summary>
    /// Setting the flag forces every mine that checks allDiamondMines to use the higher ×101 factor.
    /// All six mines are then recomputed so prices and labels pick it up at once.
    /// </summary>
    public void recalculateReturnAmounts() {

        allDiamondMines = true;

        getDirtMineCost();
        getCoalMineCost();
        getCopperMineCost();
        getSilverMineCost();
        getGoldMineCost();
        getDiamondMineCost();

    }

    /// <summary>
    /// Turns on half prices and recomputes all six mines so both the stored prices and the labels
    /// show the halved values at once.
    /// </summary>
    public void recalculatePrices() {

        halfPrices = true;
        
        getDirtMineCost();
        getCoalMineCost();
        getCopperMineCost();
        getSilverMineCost();
        getGoldMineCost();
        getDiamondMineCost();

    }

    /// <summary>
    /// Converts every earlier quarry purchase back into dirt. It adds the stored warehouse and
    /// delivery-yard dirt to the summed price of each counted building, then hands the total to a
    /// coroutine so it is credited only after the player has tapped to continue.
    /// </summary>
    public void refundDirt(float warehouseDirt, float deliveryYardDirt, int workerCount, int mineCount, int machinecount, int deliveryYardCount, int warehouseCount) {

        double refundDirt = 0;

        refundDirt += warehouseDirt;

        refundDirt += deliveryYardDirt;

        // Each helper adds up the old geometric prices level by level; a count of 0 adds nothing.
        refundDirt += getOldWorkerCost(workerCount);

        refundDirt += getOldMineCost(mineCount);

        refundDirt += getOldMachineCost(machinecount);

        refundDirt += getOldDeliveryYardCost(deliveryYardCount);

        refundDirt += getOldWarehouseCost(warehouseCount);

        // Deferred so the credit and its notification arrive after the tap-to-continue gate rather
        // than during loading.
        StartCoroutine(waitForDirtRefund(refundDirt));

    }

    /// <summary>
    /// Stores the quarry bonus fraction and recomputes all six mines so both the payouts and the
    /// description labels include it.
    /// </summary>
    public void setDirtPercentage(float p) {

        qPercentage = p;

        getDirtMineCost();
        getCoalMineCost();
        getCopperMineCost();
        getSilverMineCost();
        getGoldMineCost();
        getDiamondMineCost();

    }

    /// <summary>
    /// Same as setDirtPercentage but for the overall bonus fraction; both fractions apply to the
    /// same post-land base value.
    /// </summary>
    public void setOverallPercentage(float p) {

        oPercentage = p;

        getDirtMineCost();
        getCoalMineCost();
        getCopperMineCost();
        getSilverMineCost();
        getGoldMineCost();
        getDiamondMineCost();

    }

    /// <summary>
    /// Polls once per frame until the Game_Controller reports tap-to-continue, then credits the
    /// refund through addDirtNoProgress and queues a notice with id 0.
    /// </summary>
    IEnumerator waitForDirtRefund(double refundDirt) {

        while (!currentGC.tapToContinue)
        {

            yield return null;

        }

        currentGC.addDirtNoProgress(refundDirt);

        currentNP.addTextToQueue("Due to changes, all quarry upgrades have been refunded <color=lime>+" + getDirtValueToString(refundDirt) + " Dirt</color>", 0);

    }

    /// <summary>
    /// Formats a dirt amount for display. It checks thresholds from largest to smallest, divides by
    /// the first one met and appends that tier's suffix. For example, 3.4E+13 falls in the 1E+12
    /// band and becomes "34.00t". Bands from 1E+63 up use "n2", which inserts group separators; the
    /// bands below use "F2", which does not.
    /// </summary>
    private string getDirtValueToString(double dirtOverall) {

        string dirtValueOverall = string.Empty;

        // At or above 1E+100 every value uses the top suffix, so the scaled number keeps growing
        // without a cap.
        if (dirtOverall >= 1E+100)
        {

            dirtValueOverall = (dirtOverall / 1E+100).ToString("n2") + "g";

        }
        else if (dirtOverall >= 1E+99)
        {
            dirtValueOverall = (dirtOverall / 1E+99).ToString("n2") + "ddv";

        } 
        else if (dirtOverall >= 1E+93)
        {

            dirtValueOverall = (dirtOverall / 1E+93).ToString("n2") + "dv";

        }
        else if (dirtOverall >= 1E+87)
        {
            dirtValueOverall = (dirtOverall / 1E+87).ToString("n2") + "ov";

        } 
        else if (dirtOverall >= 1E+81)
        {

            dirtValueOverall = (dirtOverall / 1E+81).ToString("n2") + "sv";

        } 
        else if (dirtOverall >= 1E+75)
        {
            dirtValueOverall = (dirtOverall / 1E+75).ToString("n2") + "qv";

        } 
        else if (dirtOverall >= 1E+69)
        {
            dirtValueOverall = (dirtOverall / 1E+69).ToString("n2") + "mv";

        }
        else if (dirtOverall >= 1E+63)
        {

            dirtValueOverall = (dirtOverall / 1E+63).ToString("n2") + "v";

        }
        else if (dirtOverall >= 1E+60)
        {

            // From here down the bands are spaced a factor of 1000 apart, while those above are
            // spaced 1E+6 apart except for the two highest.
            dirtValueOverall = (dirtOverall / 1E+60).ToString("F2") + "nd";

        }
        else if (dirtOverall >= 1E+57)
        {
            dirtValueOverall = (dirtOverall / 1E+57).ToString("F2") + "od";

        } 
        else if (dirtOverall >= 1E+54)
        {

            dirtValueOverall = (dirtOverall / 1E+54).ToString("F2") + "snd";

        } 
        else if (dirtOverall >= 1E+51)
        {

            dirtValueOverall = (dirtOverall / 1E+51).ToString("F2") + "sd";

        } 
        else if (dirtOverall >= 1E+48)
        {
            dirtValueOverall = (dirtOverall / 1E+48).ToString("F2") + "qnd";

        } 
        else if (dirtOverall >= 1E+45)
        {

            dirtValueOverall = (dirtOverall / 1E+45).ToString("F2") + "qd";

        }
        else if (dirtOverall >= 1E+42)
        {

            dirtValueOverall = (dirtOverall / 1E+42).ToString("F2") + "td";

        }
        else if (dirtOverall >= 1E+39)
        {

            dirtValueOverall = (dirtOverall / 1E+39).ToString("F2") + "dd";

        }
        else if (dirtOverall >= 1E+36)
        {

            dirtValueOverall = (dirtOverall / 1E+36).ToString("F2") + "ud";

        }
        else if (dirtOverall >= 1E+33)
        {

            dirtValueOverall = (dirtOverall / 1E+33).ToString("F2") + "d";

        }
        else if (dirtOverall >= 1E+30)
        {

            dirtValueOverall = (dirtOverall / 1E+30).ToString("F2") + "n";

        }
        else if (dirtOverall >= 1E+27)
        {

            dirtValueOverall = (dirtOverall / 1E+27).ToString("F2") + "oct";

        }
        else if (dirtOverall >= 1E+24)
        {

            dirtValueOverall = (dirtOverall / 1E+24).ToString("F2") + "spt";

        }
        else if (dirtOverall >= 1E+21)
        {

            dirtValueOverall = (dirtOverall / 1E+21).ToString("F2") + "s";

        }
        else if (dirtOverall >= 1E+18)
        {
            dirtValueOverall = (dirtOverall / 1E+18).ToString("F2") + "qnt";
        }
        else if (dirtOverall >= 1E+15)
        {
            dirtValueOverall = (dirtOverall / 1E+15).ToString("F2") + "q";
        }
        else if (dirtOverall >= 1E+12)
        {
            dirtValueOverall = (dirtOverall / 1E+12).ToString("F2") + "t";
        }
        else if (dirtOverall >= 1E+9)
        {

            dirtValueOverall = (dirtOverall / 1E+9).ToString("F2") + "b";

        }
        else
        {

            // Below one billion, whole numbers are shown with no decimals and grouping, so 123456
            // becomes "123,456" (the separator depends on the culture), while 12.5 shows as
            // "12.50".
            if (dirtOverall % 1 == 0)
            {

                dirtValueOverall = dirtOverall.ToString("n0");

            }
            else
            {

                dirtValueOverall = dirtOverall.ToString("n2");

            }
        }

        return dirtValueOverall;
    }

    /// <summary>
    /// Sums the old worker prices 100·1.5^(o−1) for o = 1..count. The o == 1 branch gives the same
    /// 100 as the formula. Three workers: 100 + 150 + 225 = 475.
    /// </summary>
    private double getOldWorkerCost(int workerCount) {

        //Old worker prices

        double oldWPCost = 0;

        for (int o = 1; o <= workerCount; o++)
        {

            if (o == 1)
            {

                oldWPCost += (100);

            }
            else
            {

                oldWPCost += (100 * Math.Pow(1.5, o - 1));

            }
        }

        return oldWPCost;

    }
    
    /// <summary>
    /// Same sum, but the exponent is tripled, so each mine cost 1.5³ = 3.375 times the one before.
    /// Three mines: 100 + 337.5 + 1139.0625 = 1576.5625.
    /// </summary>
    private double getOldMineCost(int mineCount) {

        //Old mine prices

        double oldMPCost = 0;

        for (int o = 1; o <= mineCount; o++)
        {

            if (o == 1)
            {

                oldMPCost += (100);

            }
            else
            {

                oldMPCost += (100 * Math.Pow(1.5, (o - 1) * 3));

            }
        }

        return oldMPCost;

    }

    /// <summary>
    /// Old machine prices from a base of 500 growing by 1.5 per level; two machines give 500 + 750
    /// = 1250.
    /// </summary>
    private double getOldMachineCost(int machineCount) {

        //Old machine prices

        double oldMCost = 0;

        for (int o = 1; o <= machineCount; o++)
        {

            if (o == 1)
            {

                oldMCost += (500);

            }
            else
            {

                oldMCost += (500 * Math.Pow(1.5, o - 1));

            }
        }

        return oldMCost;

    }

    /// <summary>
    /// Old delivery yard prices from a base of 7000 growing by 1.5 per level.
    /// </summary>
    private double getOldDeliveryYardCost(int deliveryYardCount) {

        //Old Delivery Yard prices

        double oldDYCost = 0;

        for (int o = 1; o <= deliveryYardCount; o++)
        {

            if (o == 1)
            {

                oldDYCost += (7000);

            }
            else
            {

                oldDYCost += (7000 * Math.Pow(1.5, o - 1));

            }
        }

        return oldDYCost;

    }

    /// <summary>
    /// Old warehouse prices from a base of 5000 growing by 1.5 per level; three warehouses give
    /// 5000 + 7500 + 11250 = 23750.
    /// </summary>
    private double getOldWarehouseCost(int warehouseCount) {

        //Old Warehouse prices

        double oldWCost = 0;

        for (int o = 1; o <= warehouseCount; o++)
        {

            if (o == 1)
            {

                oldWCost += 5000;

            }
            else
            {

                oldWCost += (5000 * Math.Pow(1.5, o - 1));

            }
        }

        return oldWCost;

    }

    /// <summary>
    /// Runs every frame, but does work only while the quarry view is active: it repaints each buy
    /// button for affordability and mirrors the main dirt text.
    /// </summary>
    void Update() {

        if (mineControllerActive)
        {

            // Compares against the stored next-level price, so the colour is correct only after
            // the cost method has run for the mine's current level.
            if (currentGC.dirt >= dirtMineCost)
            {

                dirtMainButton.sprite = greenSprite;

            } else {

                dirtMainButton.sprite = redSprite;

            }

            if (currentGC.dirt >= coalMineCost)
            {

                coalMainButton.sprite = greenSprite;

            }
            else
            {

                coalMainButton.sprite = redSprite;

            }

            if (currentGC.dirt >= copperMineCost)
            {

                copperMainButton.sprite = greenSprite;

            }
            else
            {

                copperMainButton.sprite = redSprite;

            }

            if (currentGC.dirt >= silverMineCost)
            {

                silverMainButton.sprite = greenSprite;

            }
            else
            {

                silverMainButton.sprite = redSprite;

            }

            if (currentGC.dirt >= goldMineCost)
            {

                goldMainButton.sprite = greenSprite;

            }
            else
            {

                goldMainButton.sprite = redSprite;

            }

            if (currentGC.dirt >= diamondMineCost)
            {

                diamondMainButton.sprite = greenSprite;

            }
            else
            {

                diamondMainButton.sprite = redSprite;

            }

            // Copies only when the text differs, which avoids assigning the UI text every frame.
            if (dirtText.text != mainDirtText.text)
            {

                dirtText.text = mainDirtText.text;

            }

        }
            

    }

    /// <summary>
    /// Entry point for the offline catch-up; lt is the last quit time in whole seconds, the same
    /// unit that calculateDirtWhilePaused writes back.
    /// </summary>
    public void externalDirtPause(long lt) {

        StartCoroutine(calculateDirtWhilePaused(lt));

    }

    /// <summary>
    /// Moves only x and y; the camera keeps its own z, so its depth is unchanged.
    /// </summary>
    public void moveCamToQuarry() {

        Camera.main.transform.position = new Vector3(camPos.position.x, camPos.position.y, Camera.main.transform.position.z);

    }

    /// <summary>
    /// Lets Update start refreshing the quarry buttons and text.
    /// </summary>
    public void setMineControllerActive() {

        mineControllerActive = true;

    }

    /// <summary>
    /// Stops the per-frame quarry UI refresh.
    /// </summary>
    public void setMineControllerInactive() {

        mineControllerActive = false;

    }

    /// <summary>
    /// Credits dirt earned while the game was closed. It waits for tap-to-continue, measures the
    /// gap in whole seconds, and pays the digger and then each built mine for the whole cycles that
    /// fit in the gap. It then stamps the current time as the last quit time.
    /// </summary>
    IEnumerator calculateDirtWhilePaused(long lastTime) {

        while (!currentGC.tapToContinue)
        {

            yield return null;

        } 

        // DateTime ticks are 100-nanosecond units, so dividing by 10,000,000 gives whole seconds
        // on the local clock, matching the stored lastTime.
        long currentSeconds = System.DateTime.Now.Ticks/10000000;

        long missingSeconds = currentSeconds - lastTime;

        double missingDirt = 0;

        // A gap of zero or less, such as after the clock was set back, earns nothing; the new
        // timestamp is still written below.
        if (missingSeconds > 0) { 

            if (offlineDigger)
            {

                long multiplier = 1;

                // The digger is credited only when auto dig is on; with offlineDigger set but auto
                // dig off, nothing is paid for it.
                if (currentGC.autoDig)
                {
                    if (currentGC.autoDigTime > 1)
                    {
                        // Counts whole auto-dig cycles in the gap; for example, 100 s at an
                        // autoDigTime of 3 gives 33 cycles.
                        multiplier = (int)(missingSeconds / currentGC.autoDigTime);

                    }
                    else
                    {

                        // When autoDigTime is 1 or less, one dig per missing second is counted.
                        multiplier = missingSeconds;

                    }

                    // The digger's offline yield per cycle comes from the Game_Controller and is
                    // scaled by the cycle count.
                    missingDirt = (currentGC.getDiggerOffline()) * multiplier;

                    if (missingDirt > 0)
                    {

                        currentGC.addDirt(missingDirt);

                        currentNP.addTextToQueue("While you were away for: <color=lime>" + missingSeconds.ToString("n0") +
                            " seconds</color>. Your digger mined: <color=lime>" +
                            getDirtValueToString(missingDirt) + " Dirt!</color>", 1);

                    }

                }


            }


            if (offlineMine)
            {

                // Reset so the digger amount, which is already credited, is not reported again in
                // the mines' total.
                missingDirt = 0;

                int multiplier = 0;

                // Tracks whether any mine finished at least one cycle; the notice and the credit
                // are skipped otherwise.
                bool anyDirt = false;

                //Offline Dirt, Coal, Copper, Silver, Gold, Diamond Mines

                //Dirt Mine
                if (dirtUpgradeCount > 0)
                {

                    // A mine pays only if the gap covers at least one full cycle. Each mine's
                    // count is the truncated gap divided by its own cycle length. For a 95 s gap:
                    // dirt 19, coal 9, copper 4, silver 2, gold 1; diamond needs 160 s and is
                    // skipped.
                    if (missingSeconds >= dirtMineTime)
                    {

                        // Cast to int truncates, so a partial cycle at the end of the gap is
                        // dropped.
                        multiplier = (int)(missingSeconds / dirtMineTime);

                        missingDirt += (dirtMineDirtPerX * multiplier);

                        anyDirt = true;
                        

                    }

                }

                //Coal Mine

                if (coalUpgradeCount > 0)
                {
                    // Coal pays every 10 s of the gap, using the current coal payout.
                    if (missingSeconds >= (coalMineTime))
                    {

                        multiplier = (int)(missingSeconds / coalMineTime);

                        missingDirt += (coalMineDirtPerX * multiplier);

                        anyDirt = true;


                    }

                }

                //Copper Mine

                if (copperUpgradeCount > 0)
                {
                    // Copper pays every 20 s.
                    if (missingSeconds >= (copperMineTime))
                    {

                        multiplier = (int)(missingSeconds / copperMineTime);

                        missingDirt += (copperMineDirtPerX * multiplier);

                        anyDirt = true;


                    }

                }

                //Silver Mine

                if (silverUpgradeCount > 0)
                {
                    // Silver pays every 40 s.
                    if (missingSeconds >= (silverMineTime))
                    {

                        multiplier = (int)(missingSeconds / silverMineTime);

                        missingDirt += (silverMineDirtPerX * multiplier);

                        anyDirt = true;


                    }

                }

                //Gold Mine

                if (goldUpgradeCount > 0)
                {
                    // Gold pays every 80 s.
                    if (missingSeconds >= (goldMineTime))
                    {

                        multiplier = (int)(missingSeconds / goldMineTime);

                        missingDirt += (goldMineDirtPerX * multiplier);

                        anyDirt = true;


                    }

                }

                //Diamond Mine

                if (diamondUpgradeCount > 0)
                {
                    // Diamond pays every 160 s.
                    if (missingSeconds >= (diamondMineTime))
                    {

                        multiplier = (int)(missingSeconds / diamondMineTime);

                        missingDirt += (diamondMineDirtPerX * multiplier);

                        anyDirt = true;


                    }

                }


                // One combined credit and one notice (queue id 2) cover all the mines.
                if (anyDirt) {

                    currentGC.addDirt(missingDirt);

                    currentNP.addTextToQueue("While you were away for: <color=lime>" + missingSeconds.ToString("n0") +
                        " seconds</color>. Your mines generated: <color=lime>" + getDirtValueToString(missingDirt)
                        + " Dirt!</color>", 2);

                }

            }

        }

        // Written whether or not anything was earned, so the next offline gap is measured from
        // this moment.
        currentQS.setLastQuit();

        currentSL.currentSaveDirtTwo.lastQuitTime = currentSeconds;

    }

	/// <summary>
	/// Load-time setup. The parameters are the last quit time and the saved levels for dirt, coal,
	/// copper, silver, gold and diamond, in that order.
	/// </summary>
	public void StartMineControl(long l, int d, int c, int co, int s, int g, int di) {

        dirtUpgradeCount = d;
        coalUpgradeCount = c;
        copperUpgradeCount = co;
        silverUpgradeCount = s;
        goldUpgradeCount = g;
        diamondUpgradeCount = di;

		// Must be read before the cost calls below, because every payout is multiplied by
		// baseDirt.
		baseDirt = currentGC.getBaseDirt();

		// Computing all six mines fills the payout fields that both the coroutines and the offline
		// catch-up read.
		getDirtMineCost();

		getCoalMineCost();

		getCopperMineCost();

		getSilverMineCost();

		getGoldMineCost();

		getDiamondMineCost();

		// Only mines with a level above 0 start their cycle coroutine; unbuilt mines keep their
		// build button shown by the cost method.
		if (dirtUpgradeCount > 0) {

			StartDirtMine();

		} 

		if (coalUpgradeCount > 0) {

			StartCoalMine();

		}

		if (copperUpgradeCount > 0) {

			StartCopperMine();

		}

		if (silverUpgradeCount > 0) {

			StartSilverMine();

		}

		if (goldUpgradeCount > 0) {

			StartGoldMine();

		}

		if (diamondUpgradeCount > 0) {

			StartDiamondMine();

		}

        // Runs last so the offline credit uses the payouts computed above.
        externalDirtPause(l);

    }

	// DIRT

	public void UpgradeDirtMineTen() {

		// Buys up to ten levels one at a time. Each purchase recomputes the price, so the next
		// pass compares the balance against the new, higher cost. It stops at the first level the
		// player cannot afford.
		for (int i = 0; i < 10; i++) {

            if (currentGC.dirt >= dirtMineCost)
            {

                // Performs the purchase without its own popup or sound, so a single summary is
                // shown for the whole batch.
                UpgradeDirtMineNoAnnounce();

                // All ten levels were bought; the success message is sent on the last pass.
                if (i == 9)
                {

                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");

                    soundManager.playUpgradeSuccess();

                }

            }
            else
            {

                // The balance ran out partway: i levels were bought, so i is reported. With i = 0
                // nothing was bought and the failure sound plays.
                if (i > 0)
                {

                    soundManager.playUpgradeSuccess();

                    currentAP.addAnnouncement("Upgraded " + i + "!");

                }
                else
                {

                    soundManager.playUpgradeFail();

                    currentAP.addAnnouncement("Not enough dirt!");

                }

                // Ends the batch after the first unaffordable level.
                break;

            }

        }
	}

	/// <summary>
	/// Coal version of the ten-level batch purchase; the flow is the same as for the dirt mine.
	/// </summary>
	public void UpgradeCoalMineTen() {

		for (int i = 0; i < 10; i++) {

            if (currentGC.dirt >= coalMineCost)
            {

                UpgradeCoalMineNoAnnounce();

                if (i == 9)
                {

                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");

                    soundManager.playUpgradeSuccess();

                }

            }
            else
            {

                if (i > 0)
                {

                    soundManager.playUpgradeSuccess();

                    currentAP.addAnnouncement("Upgraded " + i + "!");

                }
                else
                {

                    soundManager.playUpgradeFail();

                    currentAP.addAnnouncement("Not enough dirt!");

                }

                break;

            }

        }
	}

	/// <summary>
	/// Copper version of the ten-level batch purchase.
	/// </summary>
	public void UpgradeCopperMineTen() {

		for (int i = 0; i < 10; i++) {

            if (currentGC.dirt >= copperMineCost)
            {

                UpgradeCopperMineNoAnnounce();

                if (i == 9)
                {

                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");

                    soundManager.playUpgradeSuccess();

                }

            }
            else
            {

                if (i > 0)
                {

                    soundManager.playUpgradeSuccess();

                    currentAP.addAnnouncement("Upgraded " + i + "!");

                }
                else
                {

                    soundManager.playUpgradeFail();

                    currentAP.addAnnouncement("Not enough dirt!");

                }

                break;

            }

        }
	}

	/// <summary>
	/// Silver version of the ten-level batch purchase.
	/// </summary>
	public void UpgradeSilverMineTen() {

		for (int i = 0; i < 10; i++) {

            if (currentGC.dirt >= silverMineCost)
            {

                UpgradeSilverMineNoAnnounce();

                if (i == 9)
                {

                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");

                    soundManager.playUpgradeSuccess();

                }

            }
            else
            {

                if (i > 0)
                {

                    soundManager.playUpgradeSuccess();

                    currentAP.addAnnouncement("Upgraded " + i + "!");

                }
                else
                {

                    soundManager.playUpgradeFail();

                    currentAP.addAnnouncement("Not enough dirt!");

                }

                break;

            }

        }
	}

	/// <summary>
	/// Gold version of the ten-level batch purchase.
	/// </summary>
	public void UpgradeGoldMineTen() {

		for (int i = 0; i < 10; i++) {

            if (currentGC.dirt >= goldMineCost)
            {

                UpgradeGoldMineNoAnnounce();

                if (i == 9)
                {

                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");

                    soundManager.playUpgradeSuccess();

                }

            }
            else
            {

                if (i > 0)
                {

                    soundManager.playUpgradeSuccess();

                    currentAP.addAnnouncement("Upgraded " + i + "!");

                }
                else
                {

                    soundManager.playUpgradeFail();

                    currentAP.addAnnouncement("Not enough dirt!");

                }

                break;

            }

        }
	}

	/// <summary>
	/// Diamond version of the ten-level batch purchase.
	/// </summary>
	public void UpgradeDiamondMineTen() {

		for (int i = 0; i < 10; i++) {

            if (currentGC.dirt >= diamondMineCost)
            {

                UpgradeDiamondMineNoAnnounce();

                if (i == 9)
                {

                    currentAP.addAnnouncement("Upgraded " + (i + 1) + "!");

                    soundManager.playUpgradeSuccess();

                }

            }
            else
            {

                if (i > 0)
                {

                    soundManager.playUpgradeSuccess();

                    currentAP.addAnnouncement("Upgraded " + i + "!");

                }
                else
                {

                    soundManager.playUpgradeFail();

                    currentAP.addAnnouncement("Not enough dirt!");

                }

                break;

            }

        }
	}

	/// <summary>
	/// Single purchase with a popup and sound. It charges the current price, raises the level,
	/// recomputes, and on the first build also starts the mine and swaps the build button for the
	/// progress bar.
	/// </summary>
	public void UpgradeDirtMine() {

        if (currentGC.dirt >= dirtMineCost)
        {

            // The price is deducted before the level changes, because the cost call below
            // overwrites dirtMineCost with the next level's price.
            currentGC.removeDirt(dirtMineCost);

            dirtUpgradeCount++;

            // Recomputed right after the level change so the payout, the price and the labels
            // reflect the new level before the coroutine next pays.
            getDirtMineCost();

            // Level 1 means the mine has just been built, so its cycle coroutine starts here;
            // later levels only raise the payout read by the coroutine already running.
            if (dirtUpgradeCount == 1) {

                StartDirtMine();

                dirtMineButton.SetActive(false);

                dirtBarBorder.gameObject.SetActive(true);

            }

            // The save object is updated at once, so a save taken at any point holds the new
            // level.
            currentSL.currentSaveDirtTwo.dirtMineUpgradeCount = dirtUpgradeCount;

            currentAP.addAnnouncement("Dirt mine Upgraded!");
            
            soundManager.playUpgradeSuccess();


        } else
        {

            currentAP.addAnnouncement("Not enough dirt!");

			soundManager.playUpgradeFail();


		}

	}


    /// <summary>
    /// Same purchase as UpgradeDirtMine without the popup or sound, so the ten-level batch can show
    /// a single summary; nothing happens when the balance is short.
    /// </summary>
    public void UpgradeDirtMineNoAnnounce()
    {

        if (currentGC.dirt >= dirtMineCost)
        {

            currentGC.removeDirt(dirtMineCost);

            dirtUpgradeCount++;

            getDirtMineCost();

            if (dirtUpgradeCount == 1)
            {

                StartDirtMine();

                dirtMineButton.SetActive(false);

                dirtBarBorder.gameObject.SetActive(true);


            }

            currentSL.currentSaveDirtTwo.dirtMineUpgradeCount = dirtUpgradeCount;

        } 


    }

    /// <summary>
    /// Computes the dirt mine's payout and next price and fills its labels. The payout sums slot
    /// weights that start at 1 and double on every fifth slot, then scales by the cycle length,
    /// ×101 if allDiamondMines, baseDirt, the land modifier and the two bonus fractions.
    /// </summary>
    private void getDirtMineCost() {

        // Updated before branching, so the level label is refreshed in both cases.
        dirtMineLevel.text = "lvl. " + dirtUpgradeCount;

        //Calculate returns of the Dirt Mine per cost

        double landModifier = 0;

        double temp = 0;

        // Slot weight; after the loop it equals the weight of the last slot, which the level
        // branch reuses for the per-level gain text.
        double y = 1;

        // FOR BASE DESCRIPTION TEXT ************

        if (dirtUpgradeCount == 0)
        {

            // With no mine built, 11 slots are summed, the same as level 1 uses (level + 10), so
            // the preview shows the payout the first purchase will give. The slots sum to 4·1 +
            // 5·2 + 2·4 = 22, and 22 × 5 s = 110 × baseDirt before the modifiers.
            for (int i = 1; i <= (dirtUpgradeCount + 11); i++)
            {

                if (i != 1)
                {

                    // Slot 1 is excluded from the check; weights double at slots 5, 10, 15 and so
                    // on, so slot i has weight 2^⌊i/5⌋.
                    if (i % 5 == 0)
                    {

                        y += y;

                    }

                }

                temp += y;

            }

            // Scaling by the cycle length makes slower mines pay proportionally more per cycle.
            temp *= dirtMineTime;

            if (allDiamondMines)
            {

                temp *= 101;

            }

            // baseDirt is applied after the tier factors and before the land share, so the land
            // modifier is a fraction of the full value.
            temp *= baseDirt;

            // Land adds temp × landDirtModifier on top of the base, so a modifier of 0.5 raises
            // 110 to 165.
            landModifier = temp * currentGC.landDirtModifier;

            temp += landModifier;

            // Both bonuses are fractions of the value after the land share and are added side by
            // side, not applied one on top of the other.
            double qd = (temp * qPercentage);

            double od = (temp * oPercentage);

            temp += qd;

            temp += od;

            // ACTUAL PRICE HERE ************************

            dirtMineCost = 1640;

            // Halving comes after the price is set, so half prices give 820 for the first build.
            if (halfPrices)
            {

                dirtMineCost /= 2;

            }
           
            // The preview payout is stored even though no coroutine runs yet; offline and cycle
            // code skip it while the level is 0.
            dirtMineDirtPerX = temp;

            dirtMineDPS.text = "Build a Dirt Mine to generate <color=blue>" + getDirtValueToString(dirtMineDirtPerX) 
                + "</color> Dirt per <color=blue>5s</color>";

            dirtMineAnnounce.text = "+" + getDirtValueToString(dirtMineDirtPerX);

            // Shows the build button while the level is 0; the upgrade methods hide it on the
            // first purchase.
            dirtMineButton.SetActive(true);

            tabDirtMineCost.text = "Cost: " + getDirtValueToString(dirtMineCost);

            tabDirtMineLevel.text = "Lvl. " + dirtUpgradeCount;




        }
        else
        {

            // Built mine: sums level + 10 slots, so each level adds one slot of weight 2^⌊slot/5⌋.
            for (int i = 1; i <= (dirtUpgradeCount + 10); i++)
            {

                if (i != 1)
                {

                    if (i % 5 == 0)
                    {

                        y += y;

                    }

                }

                temp += y;

            }

            temp *= dirtMineTime;

            if (allDiamondMines)
            {

                temp *= 101;

            }

            temp *= baseDirt;

            landModifier = temp * currentGC.landDirtModifier;

            temp += landModifier;

            double qd = (temp * qPercentage);

            double od = (temp * oPercentage);

            temp += qd;

            temp += od;

            // Next price grows by 1.45 per level from a 10-level offset: level 1 costs 40·1.45^11
            // ≈ 2,383, and each later level costs 1.45 times the one before.
            dirtMineCost = 40 * Math.Pow(1.45f, dirtUpgradeCount + 10);

            if (halfPrices) {

                dirtMineCost /= 2;

            }

            // The running coroutine reads this field when each cycle ends, so a higher payout
            // takes effect from the current cycle's payment onward.
            dirtMineDirtPerX = temp;

            dirtMineDPS.text = "Generating <color=blue>" + getDirtValueToString(dirtMineDirtPerX) + "</color> Dirt per <color=blue>5s</color>";

            dirtMineAnnounce.text = "+" + getDirtValueToString(dirtMineDirtPerX);

            tabDirtMineCost.text = "Cost: " + getDirtValueToString(dirtMineCost);

            tabDirtMineLevel.text = "Lvl. " + dirtUpgradeCount;

            // Per-level gain for the description, taken from the last slot's weight and passed
            // through the same factors as the payout.
            double extraDirt = y;

            extraDirt *= dirtMineTime;

            if (allDiamondMines)
            {

                extraDirt *= 101;

            }

            extraDirt *= baseDirt;

            qd = (extraDirt * qPercentage);

            od = (extraDirt * oPercentage);

            landModifier = extraDirt * currentGC.landDirtModifier;

            extraDirt += landModifier;

            extraDirt += qd;

            extraDirt += od;

            // The label uses the cycle length field, while the level-0 text above has 5s written
            // in.
            tabDirtMineDesc.text = "+" + getDirtValueToString((extraDirt)) + " extra dirt per " + dirtMineTime + "s";

            // Makes sure the progress bar is visible for a built mine, for example after loading
            // with a saved level.
            if (!dirtBarBorder.gameObject.activeSelf)
            {

                dirtBarBorder.gameObject.SetActive(true);

            }

        }


    }

    /// <summary>
    /// Starts the first cycle with show = false, so no "+amount" popup animates before the first
    /// payment.
    /// </summary>
    void StartDirtMine() {

        StartCoroutine(dirtMineMethod(false));

    }

    /// <summary>
    /// Animates the popup during the first second of a cycle; i is the elapsed cycle time in
    /// seconds.
    /// </summary>
    void setDirtMineAnnounceColours(float i) {

        if (i < 1)
        {

            // Lerp clamps its parameter, so the text fades from opaque to clear green over the
            // first half second and stays clear after that.
            dirtMineAnnounce.color = Color.Lerp(Color.green,
                (new Color(Color.green.r, Color.green.g, Color.green.b, 0)), i * 2);

            // Each frame moves the label a fraction i of 0.05 units from its current position, so
            // the rise builds up frame by frame and speeds up as i grows.
            dirtMineAnnounce.rectTransform.position = Vector3.Lerp(dirtMineAnnounce.rectTransform.position
                , dirtMineAnnounce.rectTransform.position + new Vector3(0, .05f, 0), i);

        }
        else
        {

            // After the first second the label is hidden and snapped back to its anchored start;
            // the inequality check makes this happen only once per cycle.
            if (dirtMineAnnounce.rectTransform.anchoredPosition != new Vector2(166f, -150.2f))
            {

                dirtMineAnnounce.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0);

                dirtMineAnnounce.rectTransform.anchoredPosition = new Vector3(166f, -150.2f, 0);

            }

        }

    }

	/// <summary>
	/// One cycle of the dirt mine. It accumulates frame time until the cycle length is reached,
	/// sizing the bar each frame, then pays the payout and starts a fresh coroutine for the next
	/// cycle.
	/// </summary>
	IEnumerator dirtMineMethod(bool show)
	{

		float i = 0.0f;

        float barPercentage = 0.0f;

		// Uses scaled frame time, so the cycle follows Time.timeScale and pauses whenever this
		// object stops updating.
		while (i < dirtMineTime)
		{

			i += Time.deltaTime;

            // False only on the very first cycle after a start; every later cycle animates the
            // popup left by the previous payment.
            if (show) {

                setDirtMineAnnounceColours(i);

            }

            barPercentage = i / dirtMineTime;

            // Bar width is 200 times the elapsed fraction of the cycle, with a fixed height of 20.
            dirtBar.rectTransform.sizeDelta = new Vector2(200 * barPercentage, 20);

			yield return null;

		}

        // Pays the payout as it stands now, so an upgrade during the cycle takes effect at this
        // payment.
        currentGC.addDirt(dirtMineDirtPerX);

		// Each cycle launches a new coroutine instead of looping, so a mine runs as a chain of
		// one-cycle coroutines.
		StartCoroutine(dirtMineMethod(true));

	}

	// COAL

	public void UpgradeCoalMine() {

        // Coal single purchase: same order as for dirt. The price is deducted before the level
        // rises, the cost is then recomputed, the mine starts on level 1, and the level is saved.
        if (currentGC.dirt >= coalMineCost)
        {

            currentGC.removeDirt(coalMineCost);

            coalUpgradeCount++;

            getCoalMineCost();

            if (coalUpgradeCount == 1) {

                StartCoalMine();

                coalMineButton.SetActive(false);

                coalBarBorder.gameObject.SetActive(true);

            }

            currentSL.currentSaveDirtTwo.coalMineUpgradeCount = coalUpgradeCount;

            currentAP.addAnnouncement("Coal mine upgraded!");

            soundManager.playUpgradeSuccess();



        } else
        {

            currentAP.addAnnouncement("Not enough dirt!");

			soundManager.playUpgradeFail();

		}

	}


    /// <summary>
    /// Silent coal purchase used by the ten-level batch.
    /// </summary>
    public void UpgradeCoalMineNoAnnounce()
    {

        if (currentGC.dirt >= coalMineCost)
        {

            currentGC.removeDirt(coalMineCost);

            coalUpgradeCount++;

            getCoalMineCost();

            if (coalUpgradeCount == 1)
            {

                StartCoalMine();

                coalMineButton.SetActive(false);

                coalBarBorder.gameObject.SetActive(true);

            }

            currentSL.currentSaveDirtTwo.coalMineUpgradeCount = coalUpgradeCount;



        } 

    }

    /// <summary>
    /// Coal payout and price. The steps match the dirt mine with a 20-slot offset, a 10 s cycle and
    /// a ×2 tier factor when allDiamondMines is off.
    /// </summary>
    private void getCoalMineCost() {

        double temp = 0;

        double y = 1;

        if (coalUpgradeCount == 0) {

            // First coal mine costs a flat 64,000 (32,000 at half price).
            coalMineCost = 64000;

            if (halfPrices)
            {

                coalMineCost /= 2;

            }

            coalMineLevel.text = "lvl. " + coalUpgradeCount;

            // Preview sums 21 slots, matching level 1: 4 + 10 + 20 + 40 + 32 = 106, then × 10 s ×
            // 2 = 2,120 × baseDirt before land and bonuses.
            for (int i = 1; i <= (coalUpgradeCount + 21); i++)
            {

                if (i != 1)
                {

                    if (i % 5 == 0)
                    {

                        y += y;

                    }

                }

                temp += y;

            }

            temp *= coalMineTime;

            if (allDiamondMines)
            {

                temp *= 101;

            } else
            {

                temp *= 2;

            }
            

            temp *= baseDirt;

            double landModifier = temp * currentGC.landDirtModifier;

            temp += landModifier;

            double qd = (temp * qPercentage);

            double od = (temp * oPercentage);

            temp += qd;

            temp += od;

            coalMineDirtPerX = temp;

            coalMineDPS.text = "Build a Coal Mine to generate <color=blue>" + getDirtValueToString(coalMineDirtPerX) +
                "</color> Dirt per <color=blue>" + coalMineTime + "s</color>";

            coalMineAnnounce.text = "+" + getDirtValueToString(coalMineDirtPerX);

            coalMineButton.SetActive(true);

            tabCoalMineCost.text = "Cost: " + getDirtValueToString(coalMineCost);

            tabCoalMineLevel.text = "Lvl. " + coalUpgradeCount;

        } else {

            // Level n costs 50·1.43^(n+20); level 1 is about 91,400.
            coalMineCost = 50 * Math.Pow(1.43f, (coalUpgradeCount + 20));

            if (halfPrices)
            {

                coalMineCost /= 2;

            }

            coalMineLevel.text = "lvl. " + coalUpgradeCount;

            // Built coal mine sums level + 20 slots.
            for (int i = 1; i <= (coalUpgradeCount + 20); i++) {

                if (i != 1)
                {

                    if (i % 5 == 0)
                    {

                        y += y;

                    }

                }

                temp += y;



            }

            temp *= coalMineTime;

            if (allDiamondMines)
            {

                temp *= 101;

            }
            else
            {

                temp *= 2;

            }

            temp *= baseDirt;

            double landModifier = temp * currentGC.landDirtModifier;

            temp += landModifier;

            double qd = (temp * qPercentage);

            double od = (temp * oPercentage);

            temp += qd;

            temp += od;

            coalMineDirtPerX = temp;

            coalMineDPS.text = "Generating <color=blue>" + getDirtValueToString(coalMineDirtPerX) + "</color> Dirt per <color=blue>"
                + coalMineTime + "s</color>"; 

            coalMineAnnounce.text = "+" + getDirtValueToString(coalMineDirtPerX);

            tabCoalMineCost.text = "Cost: " + getDirtValueToString(coalMineCost);

            tabCoalMineLevel.text = "Lvl. " + coalUpgradeCount;

            // Per-level gain from the last slot's weight, scaled by the same coal factors.
            double extraDirt = y;

            extraDirt *= coalMineTime;

            if (allDiamondMines)
            {

                extraDirt *= 101;

            }
            else
            {

                extraDirt *= 2;

            }

            extraDirt *= baseDirt;

            qd = (extraDirt * qPercentage);

            od = (extraDirt * oPercentage);

            landModifier = extraDirt * currentGC.landDirtModifier;

            extraDirt += landModifier;

            extraDirt += qd;

            extraDirt += od;

            tabCoalMineDesc.text = "+" + getDirtValueToString(extraDirt) + " extra dirt per " + coalMineTime + "s";

            if (!coalBarBorder.gameObject.activeSelf)
            {

                coalBarBorder.gameObject.SetActive(true);

            }
        }

    }

    /// <summary>
    /// Starts the first coal cycle without a popup.
    /// </summary>
    void StartCoalMine() {

        StartCoroutine(coalMineMethod(false));

    }

    /// <summary>
    /// Coal popup fade and rise; identical timing to the dirt mine's.
    /// </summary>
    void setCoalMineAnnounceColours(float i)
    {

        if (i < 1)
        {

            coalMineAnnounce.color = Color.Lerp(Color.green,
                (new Color(Color.green.r, Color.green.g, Color.green.b, 0)), i * 2);

            coalMineAnnounce.rectTransform.position = Vector3.Lerp(coalMineAnnounce.rectTransform.position
                , coalMineAnnounce.rectTransform.position + new Vector3(0, .05f, 0), i);

        }
        else
        {

            if (coalMineAnnounce.rectTransform.anchoredPosition != new Vector2(166f, -150.2f))
            {
                coalMineAnnounce.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0);

                coalMineAnnounce.rectTransform.anchoredPosition = new Vector3(166f, -150.2f, 0);

            }

        }

    }

	/// <summary>
	/// One 10-second coal cycle; pays coalMineDirtPerX at the end and chains the next cycle with
	/// the popup enabled.
	/// </summary>
	IEnumerator coalMineMethod(bool show)
	{

		float i = 0.0f;

        float barPercentage = 0f;

		while (i < coalMineTime)
		{

			i += Time.deltaTime;

            if (show)
            {

                setCoalMineAnnounceColours(i);

            }

            barPercentage = i / coalMineTime;

            coalBar.rectTransform.sizeDelta = new Vector2(200 * barPercentage, 20);

			yield return null;

		}

        // Reads the payout at completion, so mid-cycle upgrades count for this payment.
        currentGC.addDirt(coalMineDirtPerX);

        StartCoroutine(coalMineMethod(true));

	}

	// COPPER

	public void UpgradeCopperMine() {

        // Copper single purchase: charge the price, raise the level, recompute, start on level 1,
        // save the level.
        if (currentGC.dirt >= copperMineCost)
        {

            currentGC.removeDirt(copperMineCost);

            copperUpgradeCount++;

            getCopperMineCost();

            if (copperUpgradeCount == 1) {

                StartCopperMine();

                copperMineButton.SetActive(false);

                copperBarBorder.gameObject.SetActive(true);

            }

            currentSL.currentSaveDirtTwo.copperMineUpgradeCount = copperUpgradeCount;

            currentAP.addAnnouncement("Copper mine upgraded!");

            soundManager.playUpgradeSuccess();




        } else
        {

            currentAP.addAnnouncement("Not enough dirt!");

			soundManager.playUpgradeFail();

		}

	}


    /// <summary>
    /// Silent copper purchase used by the ten-level batch.
    /// </summary>
    public void UpgradeCopperMineNoAnnounce()
    {

        if (currentGC.dirt >= copperMineCost)
        {

            currentGC.removeDirt(copperMineCost);

            copperUpgradeCount++;

            getCopperMineCost();

            if (copperUpgradeCount == 1)
            {

                StartCopperMine();

                copperMineButton.SetActive(false);

                copperBarBorder.gameObject.SetActive(true);

            }

            currentSL.currentSaveDirtTwo.copperMineUpgradeCount = copperUpgradeCount;



        } 

    }

    /// <summary>
    /// This follows the same pattern with a 20 s period, a 31 / n+30 slot offset and a ×4 factor
    /// unless allDiamondMines is set.
    /// </summary>
    private void getCopperMineCost() {

        double temp = 0;

        double y = 1;

        if (copperUpgradeCount == 0) {

            // First copper mine costs a flat 1.5E+06 (7.5E+05 at half price).
            copperMineCost = 1.5E+06;

            if (halfPrices)
            {

                copperMineCost /= 2;

            }

            copperMineLevel.text = "lvl. " + copperUpgradeCount;

            // Preview sums 31 slots: 4 + 10 + 20 + 40 + 80 + 160 + 2·64 = 442, then × 20 s × 4 =
            // 35,360 × baseDirt.
            for (int i = 1; i <= (copperUpgradeCount + 31); i++)
            {

                if (i != 1)
                {

                    if (i % 5 == 0)
                    {

                        y += y;

                    }

                }

                temp += y;

            }

            temp *= copperMineTime;

            if (allDiamondMines)
            {

                temp *= 101;

            }
            else
            {

                temp *= 4;

            }

            temp *= baseDirt;

            double landModifier = temp * currentGC.landDirtModifier;

            temp += landModifier;

            double qd = (temp * qPercentage);

            double od = (temp * oPercentage);

            temp += qd;

            temp += od;

            copperMineDirtPerX = temp;

            copperMineDPS.text = "Build a Copper Mine to generate <color=blue>" + getDirtValueToString(copperMineDirtPerX) +
                "</color> Dirt per <color=blue>" + copperMineTime + "s</color>";

            copperMineAnnounce.text = "+" + getDirtValueToString(copperMineDirtPerX);

            copperMineButton.SetActive(true);

            tabCopperMineCost.text = "Cost: " + getDirtValueToString(copperMineCost);

            tabCopperMineLevel.text = "Lvl. " + copperUpgradeCount;

        } else {

            // Level n costs 50·1.41^(n+30).
            copperMineCost = 50 * Math.Pow(1.41f, (copperUpgradeCount + 30));

            if (halfPrices)
            {

                copperMineCost /= 2;

            }

            copperMineLevel.text = "lvl. " + copperUpgradeCount;

            for (int i = 1; i <= (copperUpgradeCount + 30); i++) {

                if (i != 1)
                {

                    if (i % 5 == 0)
                    {

                        y += y;

                    }

                }

                temp += y;

            }

            temp *= copperMineTime;

            if (allDiamondMines)
            {

                temp *= 101;

            }
            else
            {

                temp *= 4;

            }

            temp *= baseDirt;

            double landModifier = temp * currentGC.landDirtModifier;

            temp += landModifier;

            double qd = (temp * qPercentage);

            double od = (temp * oPercentage);

            temp += qd;

            temp += od;

            copperMineDirtPerX = temp;

            copperMineDPS.text = "Generating <color=blue>" + getDirtValueToString(copperMineDirtPerX) + "</color> Dirt per <color=blue>" +
                copperMineTime + "s</color>";

            copperMineAnnounce.text = "+" + getDirtValueToString(copperMineDirtPerX);

            tabCopperMineCost.text = "Cost: " + getDirtValueToString(copperMineCost);

            tabCopperMineLevel.text = "Lvl. " + copperUpgradeCount;

            // Per-level gain from the last slot's weight.
            double extraDirt = y;

            extraDirt *= copperMineTime;

            if (allDiamondMines)
            {

                extraDirt *= 101;

            }
            else
            {

                extraDirt *= 4;

            }

            extraDirt *= baseDirt;

            qd = (extraDirt * qPercentage);

            od = (extraDirt * oPercentage);

            landModifier = extraDirt * currentGC.landDirtModifier;

            extraDirt += landModifier;

            extraDirt += qd;

            extraDirt += od;

            tabCopperMineDesc.text = "+" + getDirtValueToString(extraDirt) + " extra dirt per " + copperMineTime + "s";

            if (!copperBarBorder.gameObject.activeSelf)
            {

                copperBarBorder.gameObject.SetActive(true);

            }
        }

    }

    void StartCopperMine() {

        // Starts the first copper cycle without a popup.
        StartCoroutine(copperMineMethod(false));

    }

    /// <summary>
    /// Copper popup fade and rise; same timing as the other mines.
    /// </summary>
    void setCopperMineAnnounceColours(float i)
    {

        if (i < 1)
        {

            copperMineAnnounce.color = Color.Lerp(Color.green,
                (new Color(Color.green.r, Color.green.g, Color.green.b, 0)), i * 2);

            copperMineAnnounce.rectTransform.position = Vector3.Lerp(copperMineAnnounce.rectTransform.position
                , copperMineAnnounce.rectTransform.position + new Vector3(0, .05f, 0), i);

        }
        else
        {

            if (copperMineAnnounce.rectTransform.anchoredPosition != new Vector2(166f, -150.2f))
            {

                copperMineAnnounce.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0);

                copperMineAnnounce.rectTransform.anchoredPosition = new Vector3(166f, -150.2f, 0);

            }

        }

    }

	/// <summary>
	/// One 20-second copper cycle, chained like the other mines.
	/// </summary>
	IEnumerator copperMineMethod(bool show)
	{

		float i = 0.0f;

        float barPercentage = 0f;

		while (i < copperMineTime)
		{

			i += Time.deltaTime;

            if (show)
            {

                setCopperMineAnnounceColours(i);

            }

            barPercentage = i / copperMineTime;

            copperBar.rectTransform.sizeDelta = new Vector2(200 * barPercentage, 20);

            yield return null;

		}

        currentGC.addDirt(copperMineDirtPerX);

        StartCoroutine(copperMineMethod(true));

	}

	// SILVER

	public void UpgradeSilverMine() {

        // Silver single purchase; same flow as the other tiers.
        if (currentGC.dirt >= silverMineCost)
        {

            currentGC.removeDirt(silverMineCost);

            silverUpgradeCount++;

            getSilverMineCost();

            if (silverUpgradeCount == 1) {

                StartSilverMine();

                silverMineButton.SetActive(false);

                silverBarBorder.gameObject.SetActive(true);

            }

            currentSL.currentSaveDirtTwo.silverMineUpgradeCount = silverUpgradeCount;

            currentAP.addAnnouncement("Silver mine upgraded!");

            soundManager.playUpgradeSuccess();




        } else
        {

            currentAP.addAnnouncement("Not enough dirt!");

			soundManager.playUpgradeFail();

		}

	}


    /// <summary>
    /// Silent silver purchase used by the ten-level batch.
    /// </summary>
    public void UpgradeSilverMineNoAnnounce()
    {

        if (currentGC.dirt >= silverMineCost)
        {

            currentGC.removeDirt(silverMineCost);

            silverUpgradeCount++;

            getSilverMineCost();

            if (silverUpgradeCount == 1)
            {

                StartSilverMine();

                silverMineButton.SetActive(false);

                silverBarBorder.gameObject.SetActive(true);

            }

            currentSL.currentSaveDirtTwo.silverMineUpgradeCount = silverUpgradeCount;



        }

    }

    /// <summary>
    /// Silver payout and price: a 40-slot offset, a 40 s cycle and a ×6 tier factor unless
    /// allDiamondMines is set.
    /// </summary>
    private void getSilverMineCost() {

        double temp = 0;

        double y = 1;

        if (silverUpgradeCount == 0) {

            // First silver mine costs a flat 1.95E+07.
            silverMineCost = 1.95E+07;

            if (halfPrices)
            {

                silverMineCost /= 2;

            }

            silverMineLevel.text = "lvl. " + silverUpgradeCount;

            // Preview sums 41 slots, totalling 1,786 weight units; × 40 s × 6 = 428,640 ×
            // baseDirt.
            for (int i = 1; i <= (silverUpgradeCount + 41); i++)
            {

                if (i != 1)
                {

                    if (i % 5 == 0)
                    {

                        y += y;

                    }

                }

                temp += y;

            }

            temp *= silverMineTime;

            if (allDiamondMines)
            {

                temp *= 101;

            }
            else
            {

                // Tier factor for silver when the ×101 override is off.
                temp *= 6;

            }

            temp *= baseDirt;

            double landModifier = temp * currentGC.landDirtModifier;

            temp += landModifier;

            double qd = (temp * qPercentage);

            double od = (temp * oPercentage);

            temp += qd;

            temp += od;

            silverMineDirtPerX = temp;

            silverMineDPS.text = "Build a Silver Mine to generate <color=blue>" + getDirtValueToString(silverMineDirtPerX) + "</color> Dirt per <color=blue>"
                + silverMineTime + "s</color>";

            silverMineAnnounce.text = "+" + getDirtValueToString(silverMineDirtPerX);

            silverMineButton.SetActive(true);

            tabSilverMineCost.text = "Cost: " + getDirtValueToString(silverMineCost);

            tabSilverMineLevel.text = "Lvl. " + silverUpgradeCount;

        } else {

            // Level n costs 50·1.38^(n+40).
            silverMineCost = 50 * Math.Pow(1.38f, (silverUpgradeCount + 40));

            if (halfPrices)
            {

                silverMineCost /= 2;

            }

            silverMineLevel.text = "lvl. " + silverUpgradeCount;

            for (int i = 1; i <= (silverUpgradeCount + 40); i++) {

                if (i != 1)
                {

                    if (i % 5 == 0)
                    {

                        y += y;

                    }

                }

                temp += y;

            }

            temp *= silverMineTime;

            if (allDiamondMines)
            {

                temp *= 101;

            }
            else
            {

                temp *= 6;

            }

            temp *= baseDirt;

            double landModifier = temp * currentGC.landDirtModifier;

            temp += landModifier;

            double qd = (temp * qPercentage);

            double od = (temp * oPercentage);

            temp += qd;

            temp += od;

            silverMineDirtPerX = temp;

            silverMineDPS.text = "Generating <color=blue>" + getDirtValueToString(silverMineDirtPerX) + "</color> Dirt per <color=blue>" +
                silverMineTime + "s</color>";

            silverMineAnnounce.text = "+" + getDirtValueToString(silverMineDirtPerX);

            tabSilverMineCost.text = "Cost: " + getDirtValueToString(silverMineCost);

            tabSilverMineLevel.text = "Lvl. " + silverUpgradeCount;

            double extraDirt = y;

            extraDirt *= silverMineTime;

            if (allDiamondMines)
            {

                extraDirt *= 101;

            }
            else
            {

                extraDirt *= 6;

            }

            extraDirt *= baseDirt;

            qd = (extraDirt * qPercentage);

            od = (extraDirt * oPercentage);

            landModifier = extraDirt * currentGC.landDirtModifier;

            extraDirt += landModifier;

            extraDirt += qd;

            extraDirt += od;

            tabSilverMineDesc.text = "+" + getDirtValueToString(extraDirt) + " extra dirt per " + silverMineTime + "s";

            if (!silverBarBorder.gameObject.activeSelf)
            {

                silverBarBorder.gameObject.SetActive(true);

            }
        }

    }

    /// <summary>
    /// Starts the first silver cycle without a popup.
    /// </summary>
    void StartSilverMine() {

        StartCoroutine(silverMineMethod(false));

    }

    /// <summary>
    /// Silver popup fade and rise.
    /// </summary>
    void setSilverMineAnnounceColours(float i)
    {

        if (i < 1)
        {

            silverMineAnnounce.color = Color.Lerp(Color.green,
                (new Color(Color.green.r, Color.green.g, Color.green.b, 0)), i * 2);

            silverMineAnnounce.rectTransform.position = Vector3.Lerp(silverMineAnnounce.rectTransform.position
                , silverMineAnnounce.rectTransform.position + new Vector3(0, .05f, 0), i);

        }
        else
        {

            if (silverMineAnnounce.rectTransform.anchoredPosition != new Vector2(166f, -150.2f))
            {

                silverMineAnnounce.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0);

                silverMineAnnounce.rectTransform.anchoredPosition = new Vector3(166f, -150.2f, 0);

            }

        }

    }

	/// <summary>
	/// One 40-second silver cycle, chained like the others.
	/// </summary>
	IEnumerator silverMineMethod(bool show)
	{

		float i = 0.0f;

        float barPercentage = 0f;

		while (i < silverMineTime)
		{

			i += Time.deltaTime;

            if (show)
            {

                setSilverMineAnnounceColours(i);

            }

			barPercentage = i / silverMineTime;

			silverBar.rectTransform.sizeDelta = new Vector2(200 * barPercentage, 20);

			yield return null;

		}

        currentGC.addDirt(silverMineDirtPerX);

		StartCoroutine(silverMineMethod(true));

	}

	// GOLD

	public void UpgradeGoldMine() {

        // Gold single purchase; same flow as the other tiers.
        if (currentGC.dirt >= goldMineCost)
        {

            currentGC.removeDirt(goldMineCost);

            goldUpgradeCount++;

            getGoldMineCost();

            if (goldUpgradeCount == 1) {

                StartGoldMine();

                goldMineButton.SetActive(false);

                goldBarBorder.gameObject.SetActive(true);

            }

            currentSL.currentSaveDirtTwo.goldMineUpgradeCount = goldUpgradeCount;

            currentAP.addAnnouncement("Gold mine upgraded!");

            soundManager.playUpgradeSuccess();




        } else
        {

            currentAP.addAnnouncement("Not enough dirt!");

			soundManager.playUpgradeFail();

		}

	}


    /// <summary>
    /// Silent gold purchase used by the ten-level batch.
    /// </summary>
    public void UpgradeGoldMineNoAnnounce()
    {

        if (currentGC.dirt >= goldMineCost)
        {

            currentGC.removeDirt(goldMineCost);

            goldUpgradeCount++;

            getGoldMineCost();

            if (goldUpgradeCount == 1)
            {

                StartGoldMine();

                goldMineButton.SetActive(false);

                goldBarBorder.gameObject.SetActive(true);

            }

            currentSL.currentSaveDirtTwo.goldMineUpgradeCount = goldUpgradeCount;



        }

    }

    /// <summary>
    /// Gold payout and price: a 50-slot offset, an 80 s cycle and a ×11 tier factor unless
    /// allDiamondMines is set.
    /// </summary>
    private void getGoldMineCost() {

        double temp = 0;

        double y = 1;

        if (goldUpgradeCount == 0) {

            // First gold mine costs a flat 2.37E+08.
            goldMineCost = 2.37E+08;

            if (halfPrices)
            {

                goldMineCost /= 2;

            }

            goldMineLevel.text = "lvl. " + goldUpgradeCount;

            // Preview sums 51 slots, totalling 7,162 weight units; × 80 s × 11 = 6,302,560 ×
            // baseDirt.
            for (int i = 1; i <= (goldUpgradeCount + 51); i++)
            {

                if (i != 1)
                {

                    if (i % 5 == 0)
                    {

                        y += y;

                    }

                }

                temp += y;

            }

            temp *= goldMineTime;

            if (allDiamondMines)
            {

                temp *= 101;

            }
            else
            {

                temp *= 11;

            }

            temp *= baseDirt;

            double landModifier = temp * currentGC.landDirtModifier;

            temp += landModifier;

            double qd = (temp * qPercentage);

            double od = (temp * oPercentage);

            temp += qd;

            temp += od;

            goldMineDirtPerX = temp;

            goldMineDPS.text = "Build a Gold Mine to generate <color=blue>" + getDirtValueToString(goldMineDirtPerX) + "</color> Dirt per <color=blue>" +
                goldMineTime + "s</color>";

            goldMineAnnounce.text = "+" + getDirtValueToString(goldMineDirtPerX);

            goldMineButton.SetActive(true);

            tabGoldMineCost.text = "Cost: " + getDirtValueToString(goldMineCost);

            tabGoldMineLevel.text = "Lvl. " + goldUpgradeCount;

        } else {

            // Level n costs 50·1.36^(n+50); the growth rate falls by tier, from 1.45 for dirt down
            // to 1.34 for diamond.
            goldMineCost = 50 * Math.Pow(1.36f, (goldUpgradeCount + 50));

            if (halfPrices)
            {

                goldMineCost /= 2;

            }

            goldMineLevel.text = "lvl. " + goldUpgradeCount;

            for (int i = 1; i <= (goldUpgradeCount + 50); i++) {

                if (i != 1)
                {

                    if (i % 5 == 0)
                    {

                        y += y;

                    }

                }

                temp += y;

            }

            temp *= goldMineTime;

            if (allDiamondMines)
            {

                temp *= 101;

            }
            else
            {

                temp *= 11;

            }

            temp *= baseDirt;

            double landModifier = temp * currentGC.landDirtModifier;

            temp += landModifier;

            double qd = (temp * qPercentage);

            double od = (temp * oPercentage);

            temp += qd;

            temp += od;

            goldMineDirtPerX = temp;

            goldMineDPS.text = "Generating <color=blue>" + getDirtValueToString(goldMineDirtPerX) + "</color> Dirt per <color=blue>" +
                goldMineTime + "s</color>";

            goldMineAnnounce.text = "+" + getDirtValueToString(goldMineDirtPerX);

            tabGoldMineCost.text = "Cost: " + getDirtValueToString(goldMineCost);

            tabGoldMineLevel.text = "Lvl. " + goldUpgradeCount;

            double extraDirt = y;

            extraDirt *= goldMineTime;

            if (allDiamondMines)
            {

                extraDirt *= 101;

            }
            else
            {

                extraDirt *= 11;

            }

            extraDirt *= baseDirt;

            qd = (extraDirt * qPercentage);

            od = (extraDirt * oPercentage);

            landModifier = extraDirt * currentGC.landDirtModifier;

            extraDirt += landModifier;

            extraDirt += qd;

            extraDirt += od;

            tabGoldMineDesc.text = "+" + getDirtValueToString(extraDirt) + " extra dirt per " + goldMineTime + "s";

            if (!goldBarBorder.gameObject.activeSelf)
            {

                goldBarBorder.gameObject.SetActive(true);

            }
        }

    }

    /// <summary>
    /// Starts the first gold cycle without a popup.
    /// </summary>
    void StartGoldMine() {

        StartCoroutine(goldMineMethod(false));

    }

    /// <summary>
    /// Gold popup fade and rise.
    /// </summary>
    void setGoldMineAnnounceColours(float i)
    {

        if (i < 1)
        {

            goldMineAnnounce.color = Color.Lerp(Color.green,
                (new Color(Color.green.r, Color.green.g, Color.green.b, 0)), i * 2);

            goldMineAnnounce.rectTransform.position = Vector3.Lerp(goldMineAnnounce.rectTransform.position
                , goldMineAnnounce.rectTransform.position + new Vector3(0, .05f, 0), i);

        }
        else
        {

            if (goldMineAnnounce.rectTransform.anchoredPosition != new Vector2(166f, -150.2f))
            {

                goldMineAnnounce.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0);

                goldMineAnnounce.rectTransform.anchoredPosition = new Vector3(166f, -150.2f, 0);

            }

        }

    }

	/// <summary>
	/// One 80-second gold cycle, chained like the others.
	/// </summary>
	IEnumerator goldMineMethod(bool show)
	{

		float i = 0.0f;

		float barPercentage = 0f;

		while (i < goldMineTime)
		{

			i += Time.deltaTime;

            if (show)
            {

                setGoldMineAnnounceColours(i);

            }

            barPercentage = i / goldMineTime;

			goldBar.rectTransform.sizeDelta = new Vector2(200 * barPercentage, 20);

			yield return null;

		}

        currentGC.addDirt(goldMineDirtPerX);

		StartCoroutine(goldMineMethod(true));

	}

	// DIAMOND

	public void UpgradeDiamondMine() {

        // Diamond single purchase; same flow as the other tiers.
        if (currentGC.dirt >= diamondMineCost)
        {

            currentGC.removeDirt(diamondMineCost);

            diamondUpgradeCount++;

            getDiamondMineCost();

            if (diamondUpgradeCount == 1) {

                StartDiamondMine();

                diamondMineButton.SetActive(false);

                diamondBarBorder.gameObject.SetActive(true);

            }

            currentSL.currentSaveDirtTwo.diamondMineUpgradeCount = diamondUpgradeCount;

            currentAP.addAnnouncement("Diamond mine upgraded!");

            soundManager.playUpgradeSuccess();




        } else
        {

            currentAP.addAnnouncement("Not enough dirt!");

			soundManager.playUpgradeFail();

		}

	}


    /// <summary>
    /// Silent diamond purchase used by the ten-level batch.
    /// </summary>
    public void UpgradeDiamondMineNoAnnounce()
    {

        if (currentGC.dirt >= diamondMineCost)
        {

            currentGC.removeDirt(diamondMineCost);

            diamondUpgradeCount++;

            getDiamondMineCost();

            if (diamondUpgradeCount == 1)
            {

                StartDiamondMine();

                diamondMineButton.SetActive(false);

                diamondBarBorder.gameObject.SetActive(true);

            }

            currentSL.currentSaveDirtTwo.diamondMineUpgradeCount = diamondUpgradeCount;



        }

    }

    /// <summary>
    /// Diamond payout and price: a 60-slot offset, a 160 s cycle and a fixed ×90 factor that does
    /// not read allDiamondMines.
    /// </summary>
    private void getDiamondMineCost() {

        double temp = 0;

        double y = 1;

        if (diamondUpgradeCount == 0) {

            // First diamond mine costs a flat 2.1E+09.
            diamondMineCost = 2.1E+09;

            if (halfPrices)
            {

                diamondMineCost /= 2;

            }

            diamondMineLevel.text = "lvl. " + diamondUpgradeCount;

            // Preview sums 61 slots, totalling 28,666 weight units; × 160 s × 90 = 412,790,400 ×
            // baseDirt.
            for (int i = 1; i <= (diamondUpgradeCount + 61); i++)
            {

                if (i != 1)
                {

                    if (i % 5 == 0)
                    {

                        y += y;

                    }

                }

                temp += y;

            }

            // The land share is added before the time and tier scaling here, but since every
            // factor multiplies, the result equals the other mines' order.
            double landModifier = temp * currentGC.landDirtModifier;

            temp += landModifier;

            temp *= diamondMineTime;

            // The diamond tier factor is the same whether or not allDiamondMines is set.
            temp *= 90;
            
            temp *= baseDirt;

            double qd = (temp * qPercentage);

            double od = (temp * oPercentage);

            temp += qd;

            temp += od;

            diamondMineDirtPerX = temp;

            diamondMineDPS.text = "Build a Diamond Mine to generate <color=blue>" + getDirtValueToString(diamondMineDirtPerX) + "</color> Dirt per <color=blue>" +
                diamondMineTime + "s</color>";

            diamondMineAnnounce.text = "+" + getDirtValueToString(diamondMineDirtPerX);

            diamondMineButton.SetActive(true);

            tabDiamondMineCost.text = "Cost: " + getDirtValueToString(diamondMineCost);

            tabDiamondMineLevel.text = "Lvl. " + diamondUpgradeCount;

        } else {

            // Level n costs 50·1.34^(n+60).
            diamondMineCost = 50 * Math.Pow(1.34f, (diamondUpgradeCount + 60));

            if (halfPrices)
            {

                diamondMineCost /= 2;

            }

            diamondMineLevel.text = "lvl. " + diamondUpgradeCount;

            for (int i = 1; i <= (diamondUpgradeCount + 60); i++){

                if (i != 1)
                {

                    if (i % 5 == 0)
                    {

                        y += y;

                    }

                }

                temp += y;

            }

            temp *= diamondMineTime;

            temp *= 90;

            temp *= baseDirt;

            double landModifier = temp * currentGC.landDirtModifier;

            temp += landModifier;

            double qd = (temp * qPercentage);

            double od = (temp * oPercentage);

            temp += qd;

            temp += od;

            diamondMineDirtPerX = temp;

            diamondMineDPS.text = "Generating <color=blue>" + getDirtValueToString(diamondMineDirtPerX) + "</color> Dirt per <color=blue>" +
                diamondMineTime + "s</color>";

            diamondMineAnnounce.text = "+" + getDirtValueToString(diamondMineDirtPerX);

            tabDiamondMineCost.text = "Cost: " + getDirtValueToString(diamondMineCost);

            tabDiamondMineLevel.text = "Lvl. " + diamondUpgradeCount;

            // Per-level gain from the last slot's weight, with the same fixed ×90 factor.
            double extraDirt = y;

            extraDirt *= diamondMineTime;

            extraDirt *= 90;

            extraDirt *= baseDirt;

            qd = (extraDirt * qPercentage);

            od = (extraDirt * oPercentage);

            landModifier = extraDirt * currentGC.landDirtModifier;

            extraDirt += landModifier;

            extraDirt += qd;

            extraDirt += od;

            tabDiamondMineDesc.text = "+" + getDirtValueToString(extraDirt) + " extra dirt per " + diamondMineTime + "s";

            if (!diamondBarBorder.gameObject.activeSelf)
            {

                diamondBarBorder.gameObject.SetActive(true);

            }
        }

    }

    /// <summary>
    /// Starts the first diamond cycle without a popup.
    /// </summary>
    void StartDiamondMine() {

        StartCoroutine(diamondMineMethod(false));

    }

    /// <summary>
    /// Diamond popup fade and rise.
    /// </summary>
    void setDiamondMineAnnounceColours(float i)
    {

        if (i < 1)
        {

            diamondMineAnnounce.color = Color.Lerp(Color.green,
                (new Color(Color.green.r, Color.green.g, Color.green.b, 0)), i * 2);

            diamondMineAnnounce.rectTransform.position = Vector3.Lerp(diamondMineAnnounce.rectTransform.position
                , diamondMineAnnounce.rectTransform.position + new Vector3(0, .05f, 0), i);

        }
        else
        {

            if (diamondMineAnnounce.rectTransform.anchoredPosition != new Vector2(166f, -150.2f))
            {

                diamondMineAnnounce.color = new Color(Color.green.r, Color.green.g, Color.green.b, 0);

                diamondMineAnnounce.rectTransform.anchoredPosition = new Vector3(166f, -150.2f, 0);

            }

        }

    }

	/// <summary>
	/// One 160-second diamond cycle; as the slowest tier it pays the most per cycle.
	/// </summary>
	IEnumerator diamondMineMethod(bool show)
	{

		float i = 0.0f;

		float barPercentage = 0f;

		while (i < diamondMineTime)
		{

			i += Time.deltaTime;

            if (show)
            {

                setDiamondMineAnnounceColours(i);

            }

            barPercentage = i / diamondMineTime;

			diamondBar.rectTransform.sizeDelta = new Vector2(200 * barPercentage, 20);

			yield return null;

		}

        // Pays the payout at completion, including any upgrade made during the cycle.
        currentGC.addDirt(diamondMineDirtPerX);

		// Chains the next diamond cycle with the popup enabled.
		StartCoroutine(diamondMineMethod(true));

	}

}
