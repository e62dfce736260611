/*
 * Builds and restyles a fixed grid of 322 ground blocks held as Change_Block_Events. createGround
 * must run first: it stores the foreman chance, fills currentBlocks from the children of
 * theGround, rolls every block's type and hands the array to Game_Controller. setNewGround rerolls
 * the blocks, unless Game_Controller has a special boost set, in which case every block gets that
 * ore. The changeAll methods apply a boost to the current blocks and record it,
 * changeAllBlocksBack clears it, and the setAll methods switch every block and the Day_Night scene
 * to one theme.
 */
using UnityEngine;

public class Ground_Generator_Optimised : MonoBehaviour {

    public Day_Night currentDN;

    /// <summary>
    /// Chance, in percent, that a block rolls as a special block. upgradeForeman raises it, and
    /// GnomeMovement reads it through getForeman.
    /// </summary>
    public float foremanPercentage;

    private int currentBlockCount = 0;

    public Transform theGround;

    public Upgrades currentU;

    public Extras_Manager currentEm;

    public Statistics currentStats;

    public Game_Controller currentController;

    public Save_Load currentSaveLoad;

    /// <summary>
    /// Sized for 322 blocks; the setAll loops use exactly that count.
    /// </summary>
    public Change_Block_Events[] currentBlocks = new Change_Block_Events[322];

    public void setAllUnderwater()
    {
        for (int i = 0; i < 322; i++)
        {
            currentBlocks[i].setUnderwater();
        }
        currentDN.changeToUnderwater();
    }

    public void setAllMoon()
    {
        for (int i = 0; i < 322; i++)
        {
            currentBlocks[i].setMoon();
        }
        currentDN.changeToMoon();
    }

    public void setAllSun()
    {
        for (int i = 0; i < 322; i++)
        {
            currentBlocks[i].setSun();
        }
        currentDN.changeToSun();
    }

    public void setAllDimension()
    {
        for (int i = 0; i < 322; i++)
        {
            currentBlocks[i].setDirtDimension();
        }
        currentDN.changeToDirtDimension();
    }

    public void createGround(float p)
    {
        foremanPercentage = p;
        // Statistics get p + 1 because getBlock's test Random.Range(0, 100) <= p passes on p + 1
        // of the 100 possible values when p is a whole number; p = 5 gives 6%.
        currentStats.setSpecialBlockPercent(foremanPercentage + 1);
        if (foremanPercentage > 0)
        {
            currentEm.foremanOn();
        }
        // Slot i takes child 321 - i, so the blocks are stored in reverse child order, with slot 0
        // holding child 321. theGround must have no more than 322 children, or the child index
        // drops below zero.
        for (int i = 0; i < theGround.childCount; i++)
        {
            currentBlocks[i] = theGround.GetChild(321 - i).GetComponent<Change_Block_Events>();
        }
        // The array is filled before it is rolled and before Game_Controller receives it.
        setNewGround();
        currentController.sendGround(currentBlocks);
    }

    /// <summary>
    /// Returns a block code: 0 for plain dirt. Otherwise a second roll of 0 to 99 picks 1 for
    /// 39–99, 2 for 19–38, 3 or 5 with even odds for 6–18, 6 for 2–5 and 4 for 0–1. Among special
    /// blocks that is 61% code 1, 20% code 2, 6.5% each for codes 3 and 5, 4% code 6 and 2% code 4.
    /// </summary>
    int getBlock()
    {
        if (Random.Range(0, 100) <= foremanPercentage)
        {
            int tempType = Random.Range(0, 100);
            if (tempType >= 39)
            {
                tempType = 1; //Coal
            }
            else if (tempType >= 19)
            {
                tempType = 2; //Copper
            }
            else if (tempType >= 6)
            {
                int silverOrGnome = Random.Range(0, 2);
                if (silverOrGnome == 0)
                {
                    tempType = 3; //Silver
                }
                else
                {
                    tempType = 5; //Gnome
                }
            }
            else if (tempType >= 2)
            {
                tempType = 6; //Diamond
            }
            else
            {
                tempType = 4; //Gold
            }
            return tempType;
        }
        return 0;
    }

    public void setNewGround()
    {
        int blockCount = currentBlocks.Length;
        for (int i = 0; i < blockCount; i++)
        {
            // The boost is read for each block, and resetBlock runs first whichever branch
            // follows. When the boost is 1 to 4, every block gets that ore and setType is not
            // called.
            int currentSpecial = currentController.currentSpecialBoost;
            Change_Block_Events currentEvents = currentBlocks[i];
            currentEvents.resetBlock();
            if (currentSpecial != 0)
            {
                switch (currentSpecial)
                {
                    case 1:
                        currentEvents.setCopper();
                        break;
                    case 2:
                        currentEvents.setSilver();
                        break;
                    case 3:
                        currentEvents.setGold();
                        break;
                    case 4:
                        currentEvents.setDiamond();
                        break;
                }
            }
            else
            {
                int tempType = getBlock();
                switch (tempType)
                {
                    case 0:
                        currentEvents.setDirt();
                        currentEvents.setType(0);
                        break;
                    case 1:
                        currentEvents.setCoal();
                        currentEvents.setType(1);
                        break;
                    case 2:
                        currentEvents.setCopper();
                        currentEvents.setType(2);
                        break;
                    case 3:
                        currentEvents.setSilver();
                        currentEvents.setType(3);
                        break;
                    case 4:
                        currentEvents.setGold();
                        currentEvents.setType(4);
                        break;
                    case 5:
                        // The gnome block is the one case that calls two setup methods before
                        // setType.
                        currentEvents.setGnomeBlock();
                        currentEvents.setGnome();
                        currentEvents.setType(5);
                        break;
                    case 6:
                        currentEvents.setDiamond();
                        currentEvents.setType(6);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Raises the chance by one percentage point and writes it straight to the save data.
    /// </summary>
    public void upgradeForeman()
    {
        foremanPercentage++;
        currentSaveLoad.currentSaveQuarryPrestige.formanPercent = foremanPercentage;
    }

    public float getForeman()
    {
        return foremanPercentage;
    }

    public void changeCurrentGnomes()
    {
        for (int i = 0; i < currentBlocks.Length; i++)
        {
            Change_Block_Events currentEvents = currentBlocks[i];
            currentEvents.changeGnomes();
        }
    }

    public void changeAllCopper()
    {
        for (int i = 0; i < currentBlocks.Length; i++)
        {
            Change_Block_Events currentEvents = currentBlocks[i];
            currentEvents.setCopper();
        }
        // Recording the boost makes later setNewGround calls fill every block with the same ore.
        currentController.setSpecialBoost(1);
    }

    public void changeAllSilver()
    {
        for (int i = 0; i < currentBlocks.Length; i++)
        {
            Change_Block_Events currentEvents = currentBlocks[i];
            currentEvents.setSilver();
        }
        currentController.setSpecialBoost(2);
    }

    /// <summary>
    /// Unlike copper and silver, gold and diamond skip blocks whose isHidden is set.
    /// </summary>
    public void changeAllGold()
    {
        for (int i = 0; i < currentBlocks.Length; i++)
        {
            Change_Block_Events currentEvents = currentBlocks[i];
            if (!currentEvents.isHidden)
            {
                currentEvents.setGold();
            }
        }
        currentController.setSpecialBoost(3);
    }

    public void changeAllDiamond()
    {
        for (int i = 0; i < currentBlocks.Length; i++)
        {
            Change_Block_Events currentEvents = currentBlocks[i];
            if (!currentEvents.isHidden)
            {
                currentEvents.setDiamond();
            }
        }
        currentController.setSpecialBoost(4);
    }

    /// <summary>
    /// The boost is cleared before the blocks are reset, so it is already 0 while resetAllBlocks
    /// runs on each block.
    /// </summary>
    public void changeAllBlocksBack()
    {
        currentController.resetSpecialBoost();
        for (int i = 0; i < currentBlocks.Length; i++)
        {
            Change_Block_Events currentEvents = currentBlocks[i];
            currentEvents.resetAllBlocks();
        }
    }
}
