/*
 * Runs the generator purchase and its three upgrade tiers, paid for with dirt from
 * Game_Controller. Each successful purchase stores the tier in generatorInt, copies it into the
 * save data, removes the cost, announces it with a sound and passes the purchase flags to
 * Boost_Controller. setUpgrades restores the same state from a stored tier without charging any
 * dirt. While genIsActive is set, Update colours each purchase button green when it can be bought
 * right now and red otherwise. Tiers must be bought in order: upgrade 2 needs upgrade 1, and
 * upgrade 3 needs both.
 */
using UnityEngine;
using UnityEngine.UI;

public class Generator_Manager : MonoBehaviour
{
    public Game_Controller currentGC;
    public Save_Load currentSL;
    public Announcement_Panel currentAP;

    private Sound soundManager;

    public Text u1Price, u2Price, u3Price;
    /// <summary>
    /// Purchase flags for the three upgrades; Update and the getUpgrade methods read them as
    /// prerequisites for the next tier.
    /// </summary>
    public bool u1Purchased, u2Purchased, u3Purchased;

    public Boost_Controller currentBC;

    public Sprite redSprite, greenSprite;

    public Image generatorButton1, generatorButton2, generatorButton3;

    /// <summary>
    /// Generator tier: 0 before the generator is built, 1 once built, then 2, 3 and 4 after
    /// upgrades 1, 2 and 3. The same number goes to the save data and to Boost_Controller.
    /// </summary>
    public int generatorInt;

    public Image generatorMainButton;

    /// <summary>
    /// Set by setGenUpgradesActive and cleared by setGenInactive; Update recolours buttons only
    /// while it is true.
    /// </summary>
    private bool genIsActive;

    void Start()
    {
        // Cached from the main camera; announce uses it for every purchase message, so it has to
        // be set before any buy method runs.
        soundManager = Camera.main.GetComponent<Sound>();
    }

    public void buyGenerator()
    {
        // Costs 10,000,000 dirt. The tier is written to the save data before the dirt is removed,
        // and showGenerator runs last, after Boost_Controller has the new tier.
        if (currentGC.dirt >= 10000000)
        {
            generatorInt = 1;
            currentSL.currentSaveDirtTwo.generatorUpgradeCount = generatorInt;
            currentGC.removeDirt(10000000);
            announce("Generator Built!", false);
            currentBC.setUpgradeUnlocks(u1Purchased, u2Purchased, u3Purchased, generatorInt);
            currentGC.showGenerator();
        }
        else
        {
            announce("Need More Dirt!", true);
        }
    }

    public void setGenUpgradesActive()
    {
        genIsActive = true;
    }

    public void setGenInactive()
    {
        genIsActive = false;
    }

    /// <summary>
    /// Restores the upgrade state from a stored tier without charging dirt. Tiers 1 to 4 set the
    /// three flags; any other value leaves the flags as they were, but is still stored in
    /// generatorInt and sent to Boost_Controller.
    /// </summary>
    public void setUpgrades(int u)
    {
        switch(u)
        {
            case 1:
                u1Purchased = false;
                u2Purchased = false;
                u3Purchased = false;
                break;
            case 2:
                u1Purchased = true;
                u2Purchased = false;
                u3Purchased = false;
                break;
            case 3:
                u1Purchased = true;
                u2Purchased = true;
                u3Purchased = false;
                break;
            case 4:
                u1Purchased = true;
                u2Purchased = true;
                u3Purchased = true;
                break;
        }
        // The checks run in order, so a later tier overwrites text written by an earlier one. For
        // u = 3 the u1 block writes Cost: 200,000,000 to u2Price, the u2 block replaces it with
        // Purchased and sets u3Price to Cost: 1B, and the u3 block does nothing.
        if (u1Purchased)
        {
            u1Price.text = "Purchased";
            u2Price.text = "Cost: 200,000,000";
        }
        if (u2Purchased)
        {
            u2Price.text = "Purchased";
            u3Price.text = "Cost: 1B";
        }
        if (u3Purchased)
        {
            u3Price.text = "Purchased";
        }
        currentBC.setUpgradeUnlocks(u1Purchased, u2Purchased, u3Purchased, u);
        generatorInt = u;
    }

    /// <summary>
    /// Each sprite is assigned only when it differs from the wanted one, so an unchanged button is
    /// not reassigned every frame.
    /// </summary>
    private void Update()
    {
        if (genIsActive)
        {
            // The main button is coloured only before the generator is built; once generatorInt is
            // above zero it keeps its last sprite.
            if (generatorInt == 0)
            {
                if (currentGC.dirt >= 10000000)
                {
                    if (generatorMainButton.sprite != greenSprite)
                    {
                        generatorMainButton.sprite = greenSprite;
                    }
                }
                else
                {
                    if (generatorMainButton.sprite != redSprite)
                    {
                        generatorMainButton.sprite = redSprite;
                    }
                }
            }

            // A purchased upgrade's button is red, the same as one that cannot yet be afforded.
            if (!u1Purchased)
            {
                if (currentGC.dirt >= 40000000)
                {
                    if (generatorButton1.sprite != greenSprite)
                    {
                        generatorButton1.sprite = greenSprite;
                    }
                }
                else
                {
                    if (generatorButton1.sprite != redSprite)
                    {
                        generatorButton1.sprite = redSprite;
                    }
                }
            }
            else
            {
                if (generatorButton1.sprite != redSprite)
                {
                    generatorButton1.sprite = redSprite;
                }
            }

            // Upgrade 2 turns green only with upgrade 1 owned and at least 200,000,000 dirt;
            // otherwise it is red.
            if (!u2Purchased && u1Purchased)
            {
                if (currentGC.dirt >= 200000000)
                {
                    if (generatorButton2.sprite != greenSprite)
                    {
                        generatorButton2.sprite = greenSprite;
                    }
                }
                else
                {
                    if (generatorButton2.sprite != redSprite)
                    {
                        generatorButton2.sprite = redSprite;
                    }
                }
            }
            else
            {
                if (generatorButton2.sprite != redSprite)
                {
                    generatorButton2.sprite = redSprite;
                }
            }

            // Upgrade 3 turns green only with the other two owned and at least 1,000,000,000 dirt.
            if (!u3Purchased && u2Purchased && u1Purchased)
            {
                if (currentGC.dirt >= 1000000000)
                {
                    if (generatorButton3.sprite != greenSprite)
                    {
                        generatorButton3.sprite = greenSprite;
                    }
                }
                else
                {
                    if (generatorButton3.sprite != redSprite)
                    {
                        generatorButton3.sprite = redSprite;
                    }
                }
            }
            else
            {
                if (generatorButton3.sprite != redSprite)
                {
                    generatorButton3.sprite = redSprite;
                }
            }
        }
    }

    /// <summary>
    /// Costs 40,000,000 dirt and sets tier 2. These are the same threshold and flag that Update
    /// checks, so the button colour matches whether this call succeeds.
    /// </summary>
    public void getUpgrade1()
    {
        if (!u1Purchased)
        {
            if (currentGC.dirt >= 40000000)
            {
                generatorInt = 2;
                currentSL.currentSaveDirtTwo.generatorUpgradeCount = generatorInt;
                u1Purchased = true;
                currentGC.removeDirt(40000000);
                announce("Generator Upgraded!", false);
                currentBC.setUpgradeUnlocks(u1Purchased, u2Purchased, u3Purchased, generatorInt);
                u1Price.text = "Purchased";
                u2Price.text = "Cost: 200,000,000";
            }
            else
            {
                announce("Need More Dirt!", true);
            }
        }
        else
        {
            announce("Already Purchased!", true);
        }
    }

    public void getUpgrade2()
    {
        if (!u2Purchased)
        {
            // The dirt check and the prerequisite are combined in one test, so the else branches
            // tell which one failed. A missing upgrade 1 is reported before a lack of dirt.
            if (currentGC.dirt >= 200000000 && u1Purchased)
            {
                generatorInt = 3;
                currentSL.currentSaveDirtTwo.generatorUpgradeCount = generatorInt;
                u2Purchased = true;
                currentGC.removeDirt(200000000);
                announce("Generator Upgraded!", false);
                currentBC.setUpgradeUnlocks(u1Purchased, u2Purchased, u3Purchased, generatorInt);
                u2Price.text = "Purchased";
                u3Price.text = "Cost: 1B";
            }
            else if (!u1Purchased)
            {
                announce("Requires Upgrade 1!", true);
            }
            else
            {
                announce("Need More Dirt!", true);
            }
        }
        else
        {
            announce("Already Purchased!", true);
        }
    }

    public void getUpgrade3()
    {
        if (!u3Purchased)
        {
            // When upgrade 2 is not owned, the prerequisite message is given. When it is owned,
            // any failure here is reported as too little dirt.
            if (currentGC.dirt >= 1000000000 && u1Purchased && u2Purchased)
            {
                generatorInt = 4;
                currentSL.currentSaveDirtTwo.generatorUpgradeCount = generatorInt;
                u3Purchased = true;
                currentGC.removeDirt(1000000000);
                announce("Generator Upgraded!", false);
                currentBC.setUpgradeUnlocks(u1Purchased, u2Purchased, u3Purchased, generatorInt);
                u3Price.text = "Purchased";
            }
            else if (!u2Purchased)
            {
                announce("Requires Upgrade 1 & 2!", true);
            }
            else
            {
                announce("Need More Dirt!", true);
            }
        }
        else
        {
            announce("Already Purchased!", true);
        }
    }

    /// <summary>
    /// Posts the message to the announcement panel and picks the sound: red true plays the failure
    /// sound, false plays the success sound.
    /// </summary>
    private void announce(string t, bool red)
    {
        currentAP.addAnnouncement(t);
        if (red)
        {
            soundManager.playUpgradeFail();
        }
        else
        {
            soundManager.playUpgradeSuccess();
        }
    }
}
