/*
 * Walks a gnome carrying dirt from its start position to an end marker and back, adding its load
 * to Game_Controller when it arrives. Start caches scene components, reads the end point from the
 * object tagged GnomeEnd and deactivates the object. setGnome rolls the load and starts the trip.
 * Update moves the gnome along x, calls deliver at the end and resetGnome back at the start, which
 * parks the gnome and stops it. The super-gnome variant swaps its carry visuals through
 * Super_Gnome.
 */
using UnityEngine;

public class GnomeMovement : MonoBehaviour {

    private Vector3 startPos, endPos;

    private bool backwards;

    /// <summary>
    /// How many gnomes this one stands for; the rolled load is multiplied by it, and resetGnome
    /// sets it back to 1.
    /// </summary>
    private int represents = 1;

    private Game_Controller currentGC;

    public Upgrades currentU;
    public Ground_Generator_Optimised GCPercent;

    private bool isSuper;

    public Renderer tapText;

    /// <summary>
    /// Update does nothing until setGnome sets this, and resetGnome clears it.
    /// </summary>
    private bool gnomeActive;

    public Renderer carryDirt;

    public TextMesh dirtCounter;

    /// <summary>
    /// Load rolled in setGnome, added to the dirt total by deliver and zeroed by resetGnome.
    /// </summary>
    private double gnomeDirt;

	void Start () {
        currentU = GameObject.Find("UpgradeTab").GetComponent<Upgrades>();
        GCPercent = GameObject.Find("Dirt_Container_Small").GetComponent<Ground_Generator_Optimised>();
        currentGC = GameObject.Find("Game_Control").GetComponent<Game_Controller>();
        endPos = GameObject.FindGameObjectWithTag("GnomeEnd").transform.position;
        // Deactivating at the end of Start means the references above are cached during the first
        // activation, before the object is hidden.
        gameObject.SetActive(false);
    }

    public void setGnome(bool super, int c)
    {
        // The current position becomes the return point, and the end point is moved to the same
        // height so the walk runs along x only.
        startPos = transform.position;
        endPos = new Vector3(endPos.x, startPos.y, 0f);
        isSuper = super;
        represents = c;
        double dirtCalcMax = currentGC.gnomeBlocks;
        double dirtCalcCurrentUI = 0;

        // Rolls once per gnomeBlocks. A roll is special when Random.Range(0, 100), which gives 0
        // to 99, is at most getForeman(), so a foreman value of 0 still passes on one roll in 100.
        for (int i = 0; i < dirtCalcMax; i++)
        {
            int types = Random.Range(0, 100);
            if (Random.Range(0, 100) <= GCPercent.getForeman())
            {
                // Special rolls map 39–99 to type 1, 19–38 to 2, 6–18 to 3, 2–5 to 4 and 0–1 to 6.
                // Non-special rolls use type 0.
                if (types >= 39)
                {
                    types = 1;
                    dirtCalcCurrentUI += currentGC.getGnomeDirt(types);
                }
                else if (types >= 19)
                {
                    types = 2;
                    dirtCalcCurrentUI += currentGC.getGnomeDirt(types);
                }
                else if (types >= 6)
                {
                    types = 3;
                    dirtCalcCurrentUI += currentGC.getGnomeDirt(types);
                }
                else if (types >= 2)
                {
                    types = 4;
                    dirtCalcCurrentUI += currentGC.getGnomeDirt(types);
                }
                else
                {
                    types = 6;
                    dirtCalcCurrentUI += currentGC.getGnomeDirt(types);
                }
            }
            else
            {
                types = 0;
                dirtCalcCurrentUI += currentGC.getGnomeDirt(types);
            }
        }

        // Example: three rolls worth 2, 2 and 5 with represents 4 give 36, shown as +36.
        gnomeDirt = dirtCalcCurrentUI * represents;
        dirtCounter.text = "+" + getDirtAsStringForAnnounce(gnomeDirt);
        gnomeActive = true;
    }

    void Update() {
        if (gnomeActive)
        {
            if (!backwards)
            {
                // The gnome keeps walking while it is at least 0.05 to the right of the end point.
                // The first frame closer than that delivers once and turns it round.
                if (transform.position.x - endPos.x >= 0.05f)
                {
                    if (!isSuper)
                    {
                        // Both branches move at 1.5 units per second along x, keeping the current
                        // y and z.
                        transform.position = Vector3.MoveTowards(transform.position, new Vector3(endPos.x, transform.position.y, transform.position.z), Time.deltaTime * 1.5f);
                    }
                    else
                    {
                        transform.position = Vector3.MoveTowards(transform.position, new Vector3(endPos.x, transform.position.y, transform.position.z), Time.deltaTime * 1.5f);
                    }
                }
                else
                {
                    deliver();
                    backwards = true;
                }
            }
            else
            {
                if (!isSuper)
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(startPos.x, transform.position.y, transform.position.z), Time.deltaTime * 1.5f);
                    // On the way back the ordinary gnome is also snapped to the start height, with
                    // z set to 0, on each frame.
                    if (transform.position.y != startPos.y)
                    {
                        transform.position = new Vector3(transform.position.x, startPos.y, 0f);
                    }
                }
                else
                {
                    transform.position = Vector3.MoveTowards(transform.position, new Vector3(startPos.x, transform.position.y, transform.position.z), Time.deltaTime * 1.5f);
                }

                // The return ends once x is within 0.05 of the start, or to its right.
                if (startPos.x - transform.position.x <= 0.05f)
                {
                    resetGnome();
                }
            }
        }
	}

    /// <summary>
    /// Formats a dirt amount using the largest matching power-of-ten suffix and two decimals.
    /// Example: 1,234,567 is at least 1e6 but below 1e9, so it becomes 1.234567, which F2 turns
    /// into 1.23m. Bands from 1e63 up use n2, which also adds group separators to the scaled value;
    /// the bands below use F2.
    /// </summary>
    private string getDirtAsStringForAnnounce(double dirtOverall)
    {
        string stringToReturn = string.Empty;
        if (dirtOverall >= 1e+100)
        {
            stringToReturn = (dirtOverall / 1e+100).ToString("n2") + "g";
        }
        else if (dirtOverall >= 1e+99)
        {
            stringToReturn = (dirtOverall / 1e+99).ToString("n2") + "ddv";
        }
        else if (dirtOverall >= 1e+93)
        {
            stringToReturn = (dirtOverall / 1e+93).ToString("n2") + "dv";
        }
        else if (dirtOverall >= 1e+87)
        {
            stringToReturn = (dirtOverall / 1e+87).ToString("n2") + "ov";
        }
        else if (dirtOverall >= 1e+81)
        {
            stringToReturn = (dirtOverall / 1e+81).ToString("n2") + "sv";
        }
        else if (dirtOverall >= 1e+75)
        {
            stringToReturn = (dirtOverall / 1e+75).ToString("n2") + "qv";
        }
        else if (dirtOverall >= 1e+69)
        {
            stringToReturn = (dirtOverall / 1e+69).ToString("n2") + "mv";
        }
        else if (dirtOverall >= 1e+63)
        {
            stringToReturn = (dirtOverall / 1e+63).ToString("n2") + "v";
        }
        else if (dirtOverall >= 1e+60)
        {
            stringToReturn = (dirtOverall / 1e+60).ToString("F2") + "nd";
        }
        else if (dirtOverall >= 1e+57)
        {
            stringToReturn = (dirtOverall / 1e+57).ToString("F2") + "od";
        }
        else if (dirtOverall >= 1e+54)
        {
            stringToReturn = (dirtOverall / 1e+54).ToString("F2") + "snd";
        }
        else if (dirtOverall >= 1e+51)
        {
            stringToReturn = (dirtOverall / 1e+51).ToString("F2") + "sd";
        }
        else if (dirtOverall >= 1e+48)
        {
            stringToReturn = (dirtOverall / 1e+48).ToString("F2") + "qnd";
        }
        else if (dirtOverall >= 1e+45)
        {
            stringToReturn = (dirtOverall / 1e+45).ToString("F2") + "qd";
        }
        else if (dirtOverall >= 1e+42)
        {
            stringToReturn = (dirtOverall / 1e+42).ToString("F2") + "td";
        }
        else if (dirtOverall >= 1e+39)
        {
            stringToReturn = (dirtOverall / 1e+39).ToString("F2") + "dd";
        }
        else if (dirtOverall >= 1e+36)
        {
            stringToReturn = (dirtOverall / 1e+36).ToString("F2") + "ud";
        }
        else if (dirtOverall >= 1e+33)
        {
            stringToReturn = (dirtOverall / 1e+33).ToString("F2") + "d";
        }
        else if (dirtOverall >= 1e+30)
        {
            stringToReturn = (dirtOverall / 1e+30).ToString("F2") + "n";
        }
        else if (dirtOverall >= 1e+27)
        {
            stringToReturn = (dirtOverall / 1e+27).ToString("F2") + "oct";
        }
        else if (dirtOverall >= 1e+24)
        {
            stringToReturn = (dirtOverall / 1e+24).ToString("F2") + "spt";
        }
        else if (dirtOverall >= 1e+21)
        {
            stringToReturn = (dirtOverall / 1e+21).ToString("F2") + "s";
        }
        else if (dirtOverall >= 1e+18)
        {
            stringToReturn = (dirtOverall / 1e+18).ToString("F2") + "qnt";
        }
        else if (dirtOverall >= 1e+15)
        {
            stringToReturn = (dirtOverall / 1e+15).ToString("F2") + "q";
        }
        else if (dirtOverall >= 1e+12)
        {
            stringToReturn = (dirtOverall / 1e+12).ToString("F2") + "t";
        }
        else if (dirtOverall >= 1e+9)
        {
            stringToReturn = (dirtOverall / 1e+9).ToString("F2") + "b";
        }
        else if (dirtOverall >= 1e+6)
        {
            stringToReturn = (dirtOverall / 1e+6).ToString("F2") + "m";
        }
        else if (dirtOverall >= 1000)
        {
            stringToReturn = (dirtOverall / 1000).ToString("F2") + "k";
        }
        else
        {
            // Below 1000, whole numbers print without decimals (12 gives 12) and others with two
            // (12.5 gives 12.50).
            if (dirtOverall % 1 == 0)
            {
                stringToReturn = dirtOverall.ToString("n0");
            }
            else
            {
                stringToReturn = dirtOverall.ToString("n2");
            }
        }

        return stringToReturn;
    }

    /// <summary>
    /// Called once per trip when the end is reached. The counter text is cleared so nothing is
    /// shown on the walk back.
    /// </summary>
    void deliver()
    {
        
        currentGC.addDirt(gnomeDirt);
        if (isSuper)
        {
            GetComponent<Super_Gnome>().setNoCarry();
        }
        else
        {
            carryDirt.enabled = false;
        }
        dirtCounter.text = string.Empty;
    }

    /// <summary>
    /// isSuper is read before it is cleared, so a super gnome gets its carry sprite and layer back.
    /// The gnome's own sorting order returns to 0, and it is parked at (0, 5, 0) and stays inactive
    /// until the next setGnome.
    /// </summary>
    public void resetGnome()
    {
        backwards = false;
        represents = 1;
        gnomeDirt = 0;
        if (isSuper)
        {
            GetComponent<Super_Gnome>().setCarry();
            GetComponent<Super_Gnome>().resetLayer();
        }
        else
        {
            carryDirt.enabled = true;
        }
        GetComponent<SpriteRenderer>().sortingOrder = 0;
        isSuper = false;
        gnomeActive = false;
        transform.position = new Vector3(0, 5, 0);
    }
}
