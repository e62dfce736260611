/*
 * Runs a frame-by-frame day and night timer for the scene and swaps the scenery between several
 * lands. Start fixes a level path at the sun's height and launches the cycle coroutine. Each frame
 * that coroutine adds elapsed time to i, reads Gc.currentLand to pick a land, and calls that
 * land's day or night step. Each step moves moverObj across the path over 60 seconds and flips the
 * shared day flag when the phase ends. The public changeTo methods first clear every land's sky
 * objects and default sprites through resetRandomLandValues, then enable their own sky, grass,
 * border, background and dirt-pile sprites, choosing day or night art from day.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Day_Night : MonoBehaviour
{
    #region Critical

    public GameObject moverObj; // The object that moves
    public GameObject moon;
    public GameObject sun;
    public Renderer skySprite;
    public GameObject nightSky;
    /// <summary>
    /// Checked by the cycle loop once per frame. Setting it false ends the coroutine after the
    /// current frame, and setting it true again does not restart it.
    /// </summary>
    public bool isActive;
    public Transform startPos;
    public Transform endPos;
    /// <summary>
    /// Its currentLand value chooses the cycle branch on every frame. addDayCycle is called once at
    /// the end of every day phase, whichever land is showing.
    /// </summary>
    public Game_Controller Gc;
    public GameObject stars;
    /// <summary>
    /// Captured once in Start, so later changes to the sun's height do not move the path.
    /// </summary>
    float sunY; // Suns y position to make the sun look like its setting behind the moon or mountains

    #endregion

    #region Private
    /// <summary>
    /// Seconds elapsed in the current day or night phase. A phase ends when it reaches 60, and the
    /// step method then resets it to 0.
    /// </summary>
    float i;
    /// <summary>
    /// Endpoints of the mover's path, set once in Start and shared by every land's step methods.
    /// </summary>
    Vector3 startMove;
    Vector3 endMove;
    /// <summary>
    /// Holds which half of the cycle is running. doEndCycle sets it false, the night steps set it
    /// true, and the changeTo methods read it to pick day or night art.
    /// </summary>
    bool day = true;

    #endregion

    #region Generator Borders (Top)
    public TextMesh dirtCounter;
    public TextMesh boostText;
    public SpriteRenderer generatorBorder;
    #endregion

    #region Dirt Piles
    /// <summary>
    /// Base pile art, restored when the dirt dimension is chosen. There are five sprites for ten
    /// renderers, so pile 6 reuses sprite 1, pile 7 reuses sprite 2, and so on.
    /// </summary>
    public Sprite dirtPiles1Base;
    public Sprite dirtPiles2Base;
    public Sprite dirtPiles3Base;
    public Sprite dirtPiles4Base;
    public Sprite dirtPiles5Base;
    #endregion

    #region Borders
    public Sprite stoneBorderDefault;
    public Sprite dirtBackgroundDefault;
    public Transform stoneBorder;
    #endregion

    #region Tall Grass
    public Transform grass;
    #endregion

    #region Moon Dimension Objects

    public Sprite moonGrass;
    public GameObject dayEarthSrptie;
    public GameObject nightEarthSprite;
    public GameObject moonSky;    

    // Dirt piles
    public Sprite moonDirtPile1;
    public Sprite moonDirtPile2;
    public Sprite moonDirtPile3;
    public Sprite moonDirtPile4;
    public Sprite moonDirtPile5;

    // Accesing specific Dirt Piles renderers
    public SpriteRenderer dirtPile1;
    public SpriteRenderer dirtPile2;
    public SpriteRenderer dirtPile3;
    public SpriteRenderer dirtPile4;
    public SpriteRenderer dirtPile5;
    public SpriteRenderer dirtPile6;
    public SpriteRenderer dirtPile7;
    public SpriteRenderer dirtPile8;
    public SpriteRenderer dirtPile9;
    public SpriteRenderer dirtPile10;

    // Accesing Dirt Dropper
    public Dirt_Dropper currentDirtDropper1;
    public Dirt_Dropper currentDirtDropper2;
    /// <summary>
    /// The parent and each direct child carry a SpriteRenderer, and every land change sets the same
    /// sprite on all of them.
    /// </summary>
    public Transform backGroundDirt;
    public Sprite moonBackgroundSprite;
    #endregion

    #region Underwater Dimension Objects
    public Sprite underwaterGrass;
    public GameObject dayUnderwaterSprite;
    public GameObject nightUnderwaterSprite;
    public GameObject underwaterSky;

    // Dirt piles
    public Sprite underwaterDirtPile1;
    public Sprite underwaterDirtPile2;
    public Sprite underwaterDirtPile3;
    public Sprite underwaterDirtPile4;
    public Sprite underwaterDirtPile5;    
    public Sprite underwaterBackgroundSprite;
    public GameObject underwaterOverlay;

    public GameObject underwaterHill1;
    public GameObject underwaterHill2;
    public Transform underwaterSeaweed;

    #endregion

    #region Dirt Dimension Objects
    public Renderer dirtSky;
    public GameObject dirtNightSky;
    public GameObject dirtDayMove;
    public GameObject dirtNightMove;
    public Sprite dirtGrass;
    public Sprite dirtStoneSprite;

    #endregion

    #region Sun Objects
    public GameObject sunSky;
    public Sprite sunGrass;
    public Sprite sunDirtPile1;
    public Sprite sunDirtPile2;
    public Sprite sunDirtPile3;
    public Sprite sunDirtPile4;
    public Sprite sunDirtPile5;
    public GameObject sunMoon;
    public Sprite sunBackgroundSprite;
    public Sprite sunStoneSprite;
    #endregion

    /// <summary>
    /// Must run before cycle reads startMove and endMove. Both endpoints keep their own x and z but
    /// take the sun's y, so the mover travels level at the sun's height.
    /// </summary>
    void Start()
    {
        sunY = sun.transform.position.y; // Suns y position to make the sun look like its setting behind the moon or mountains
        startMove = new Vector3(startPos.position.x, sunY, startPos.position.z);
        endMove = new Vector3(endPos.position.x, sunY, endPos.position.z);
        isActive = true;
        StartCoroutine(cycle());
    }

    /// <summary>
    /// Turns off the sky and scenery objects of every land, including the default sun, moon and
    /// both skies. It also puts the default sprites back on the background and stone border. Grass
    /// and dirt-pile sprites are not restored here, because each changeTo method sets them itself.
    /// </summary>
    private void resetRandomLandValues()
    {
        // Reset Underwater values
        underwaterHill1.SetActive(false);
        underwaterHill2.SetActive(false);
        underwaterSeaweed.gameObject.SetActive(false);
        underwaterSky.SetActive(false);
        underwaterOverlay.SetActive(false);

        nightSky.SetActive(false);
        skySprite.gameObject.SetActive(false);
        moon.SetActive(false);
        sun.SetActive(false);
        moonSky.SetActive(false);

        dayUnderwaterSprite.SetActive(false);
        nightUnderwaterSprite.SetActive(false);
        dayEarthSrptie.SetActive(false);
        nightEarthSprite.SetActive(false);

        // Reset dirt dimension
        dirtSky.gameObject.SetActive(false);
        dirtNightSky.SetActive(false);
        dirtDayMove.SetActive(false);
        dirtNightMove.SetActive(false);

        // Reset sun dimension
        sunSky.SetActive(false);
        sunMoon.SetActive(false);

        // Reset stars
        stars.SetActive(false);

        // Reset background
        int backgroundCount = backGroundDirt.childCount;
        backGroundDirt.GetComponent<SpriteRenderer>().sprite = dirtBackgroundDefault;
        for (int i = 0; i < backgroundCount; i++)
        {
            backGroundDirt.GetChild(i).GetComponent<SpriteRenderer>().sprite = dirtBackgroundDefault;
        }

        // Reset stone border
        int stoneBorderCount = stoneBorder.childCount;
        stoneBorder.GetComponent<SpriteRenderer>().sprite = stoneBorderDefault;
        for (int i = 0; i < stoneBorderCount; i++)
        {
            stoneBorder.GetChild(i).GetComponent<SpriteRenderer>().sprite = stoneBorderDefault;
        }
    }

    /// <summary>
    /// Rebuilds the scene as the underwater land. The reset runs first so no other land's sky stays
    /// on. Then come the overlay, hills, seaweed, grass, background, sky and phase art, and last
    /// the dirt piles and droppers. The stone border keeps the default sprite from the reset.
    /// </summary>
    public void changeToUnderwater()
    {
        resetRandomLandValues(); // Reset all landmass values
        // Counter text is black here, while the moon, sun and dirt lands set it white.
        dirtCounter.color = Color.black;
        boostText.color = Color.white;
        generatorBorder.color = Color.white;

        underwaterOverlay.SetActive(true);

        // Set under water hills active
        underwaterHill1.SetActive(true);
        underwaterHill2.SetActive(true);
        underwaterSeaweed.gameObject.SetActive(true);

        // Set tall grass to underwater using the parent (Grass)
        grass.GetComponent<SpriteRenderer>().sprite = underwaterGrass;
        int childCount = grass.childCount;
        for (int i = 0; i < childCount; i++)
        {
            grass.GetChild(i).GetComponent<SpriteRenderer>().sprite = underwaterGrass;
        }

        // Set backgrounObjects
        childCount = backGroundDirt.childCount;
        backGroundDirt.GetComponent<SpriteRenderer>().sprite = underwaterBackgroundSprite;
        for (int i = 0; i < childCount; i++)
        {
            backGroundDirt.GetChild(i).GetComponent<SpriteRenderer>().sprite = underwaterBackgroundSprite;
        }

        // Underwater Sky
        underwaterSky.SetActive(true);

        // Picks the art for the phase already running, because the cycle swaps this art only when
        // a phase ends. Switching during the night therefore shows the night art at once.
        if (day)
        {
            dayUnderwaterSprite.SetActive(true);
            nightUnderwaterSprite.SetActive(false);
        }
        else
        {
            dayUnderwaterSprite.SetActive(false);
            nightUnderwaterSprite.SetActive(true);
        }

        // Dirt Piles
        changeDirtPilesToUnderwater();
    }

    /// <summary>
    /// Follows the same order as changeToUnderwater but uses moon art. The stars stay on for the
    /// whole stay, day and night, because the moon step methods never touch them. The stone border
    /// keeps its default sprite.
    /// </summary>
    public void changeToMoon()
    {
        resetRandomLandValues(); // Reset all landmass values
        dirtCounter.color = Color.white;
        boostText.color = Color.white;
        generatorBorder.color = Color.white;


        // Set tall grass to moon using the parent (Grass)
        grass.GetComponent<SpriteRenderer>().sprite = moonGrass;
        int childCount = grass.childCount;
        for (int i = 0; i < childCount; i++)
        {
            grass.GetChild(i).GetComponent<SpriteRenderer>().sprite = moonGrass;
        }

        // Set backgrounObjects
        childCount = backGroundDirt.childCount;
        backGroundDirt.GetComponent<SpriteRenderer>().sprite = moonBackgroundSprite;
        for (int i = 0; i < childCount; i++)
        {
            backGroundDirt.GetChild(i).GetComponent<SpriteRenderer>().sprite = moonBackgroundSprite;           
        }

        // Moon Sky
        moonSky.SetActive(true);        
        stars.SetActive(true); // Stars

        if (day)
        {
            dayEarthSrptie.SetActive(true);
            nightEarthSprite.SetActive(false);
        }
        else
        {
            dayEarthSrptie.SetActive(false);
            nightEarthSprite.SetActive(true);
        }

        // Dirt Piles
        changeDirtPilesToMoon();
    }

    /// <summary>
    /// Unlike the moon and underwater lands, this keeps the default background sprite from the
    /// reset but replaces the stone border with dirtStoneSprite.
    /// </summary>
    public void changeToDirtDimension()
    {
        resetRandomLandValues();
        dirtCounter.color = Color.white;
        boostText.color = Color.white;
        generatorBorder.color = Color.white;

        grass.GetComponent<SpriteRenderer>().sprite = dirtGrass;
        int childCount = grass.childCount;
        for (int i = 0; i < childCount; i++)
        {
            grass.GetChild(i).GetComponent<SpriteRenderer>().sprite = dirtGrass;
        }

        
        dirtSky.gameObject.SetActive(true);
        // The night sky shows only at night. The dimension cycle depends on
        // dirtNightSky.activeSelf to decide whether the sky still needs flipping.
        dirtNightSky.SetActive(!day);
        // The mover art follows the current phase. The dimension step methods also flip it on the
        // first frame of each phase.
        if (day)
        {
            dirtDayMove.SetActive(true);
            dirtNightMove.SetActive(false);
        }
        else
        {
            dirtDayMove.SetActive(false);
            dirtNightMove.SetActive(true);
        }

        int borderCount = stoneBorder.childCount;
        stoneBorder.GetComponent<SpriteRenderer>().sprite = dirtStoneSprite;
        for (int i = 0; i < borderCount; i++)
        {
            stoneBorder.GetChild(i).GetComponent<SpriteRenderer>().sprite = dirtStoneSprite;
        }

        changeDirtPilesToDimension();
    }

    /// <summary>
    /// Sets the sun land's grass, border and background and turns on its sky and sunMoon. These
    /// have no day or night variants, and the sun step methods only move the mover and flip the
    /// phase.
    /// </summary>
    public void changeToSun()
    {
        resetRandomLandValues();
        dirtCounter.color = Color.white;
        boostText.color = Color.white;
        generatorBorder.color = Color.white;

        grass.GetComponent<SpriteRenderer>().sprite = sunGrass;
        int childCount = grass.childCount;
        for (int i = 0; i < childCount; i++)
        {
            grass.GetChild(i).GetComponent<SpriteRenderer>().sprite = sunGrass;
        }

        sunSky.SetActive(true);
        sunMoon.SetActive(true);

        int borderCount = stoneBorder.childCount;
        stoneBorder.GetComponent<SpriteRenderer>().sprite = sunStoneSprite;
        for (int i = 0; i < borderCount; i++)
        {
            stoneBorder.GetChild(i).GetComponent<SpriteRenderer>().sprite = sunStoneSprite;
        }

        borderCount = backGroundDirt.childCount;
        backGroundDirt.GetComponent<SpriteRenderer>().sprite = sunBackgroundSprite;
        for(int i = 0; i < borderCount; i++)
        {
            backGroundDirt.GetChild(i).GetComponent<SpriteRenderer>().sprite = sunBackgroundSprite;
        }

        changeDirtPilesToSun();
    }

    /// <summary>
    /// Assigns the five moon sprites to piles 1 to 5 and again to piles 6 to 10, then tells both
    /// droppers to recolour their pools. The underwater, dimension and sun versions below follow
    /// the same pattern.
    /// </summary>
    private void changeDirtPilesToMoon()
    {
        dirtPile1.sprite = moonDirtPile1;
        dirtPile2.sprite = moonDirtPile2;
        dirtPile3.sprite = moonDirtPile3;
        dirtPile4.sprite = moonDirtPile4;
        dirtPile5.sprite = moonDirtPile5;
        dirtPile6.sprite = moonDirtPile1;
        dirtPile7.sprite = moonDirtPile2;
        dirtPile8.sprite = moonDirtPile3;
        dirtPile9.sprite = moonDirtPile4;
        dirtPile10.sprite = moonDirtPile5;

        currentDirtDropper1.setDropperToMoon();
        currentDirtDropper2.setDropperToMoon();
    }

    private void changeDirtPilesToUnderwater()
    {
        dirtPile1.sprite = underwaterDirtPile1;
        dirtPile2.sprite = underwaterDirtPile2;
        dirtPile3.sprite = underwaterDirtPile3;
        dirtPile4.sprite = underwaterDirtPile4;
        dirtPile5.sprite = underwaterDirtPile5;
        dirtPile6.sprite = underwaterDirtPile1;
        dirtPile7.sprite = underwaterDirtPile2;
        dirtPile8.sprite = underwaterDirtPile3;
        dirtPile9.sprite = underwaterDirtPile4;
        dirtPile10.sprite = underwaterDirtPile5;

        currentDirtDropper1.setDropperToUnderwater();
        currentDirtDropper2.setDropperToUnderwater();
    }

    /// <summary>
    /// Puts the base pile sprites back for the dirt dimension, and the droppers get
    /// setDropperToDimension.
    /// </summary>
    private void changeDirtPilesToDimension()
    {
        dirtPile1.sprite = dirtPiles1Base;
        dirtPile2.sprite = dirtPiles2Base;
        dirtPile3.sprite = dirtPiles3Base;
        dirtPile4.sprite = dirtPiles4Base;
        dirtPile5.sprite = dirtPiles5Base;
        dirtPile6.sprite = dirtPiles1Base;
        dirtPile7.sprite = dirtPiles2Base;
        dirtPile8.sprite = dirtPiles3Base;
        dirtPile9.sprite = dirtPiles4Base;
        dirtPile10.sprite = dirtPiles5Base;

        currentDirtDropper1.setDropperToDimension();
        currentDirtDropper2.setDropperToDimension();
    }

    private void changeDirtPilesToSun()
    {
        dirtPile1.sprite = sunDirtPile1;
        dirtPile2.sprite = sunDirtPile2;
        dirtPile3.sprite = sunDirtPile3;
        dirtPile4.sprite = sunDirtPile4;
        dirtPile5.sprite = sunDirtPile5;
        dirtPile6.sprite = sunDirtPile1;
        dirtPile7.sprite = sunDirtPile2;
        dirtPile8.sprite = sunDirtPile3;
        dirtPile9.sprite = sunDirtPile4;
        dirtPile10.sprite = sunDirtPile5;

        currentDirtDropper1.setDropperToSun();
        currentDirtDropper2.setDropperToSun();
    }

    #region All Moon Dimension Cycles

    /// <summary>
    /// Places the mover at fraction i/60 of the path, so at i = 30 it sits halfway between
    /// startMove and endMove. Vector3.Lerp clamps the fraction at 1 if i overshoots 60. When the
    /// day ends, doEndCycle starts the night and the earth art switches to its night version.
    /// </summary>
    private void doMoonDayCycle()
    {
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);
        if (i >= 60)
        {
            doEndCycle();
            dayEarthSrptie.gameObject.SetActive(false);
            nightEarthSprite.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Night runs the same 60-second move. At its end, day is set and the timer reset without
    /// calling doEndCycle, so addDayCycle counts only finished days. The mover is not snapped back
    /// here, but the next frame's Lerp with a small i puts it near startMove.
    /// </summary>
    private void doMoonNightCycle()
    {
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);
        if (i >= 60)
        {
            day = true;
            i = 0;
            dayEarthSrptie.gameObject.SetActive(true);
            nightEarthSprite.gameObject.SetActive(false);
        }
    }
    #endregion

    #region All Underwater Cycles

    /// <summary>
    /// Same timing as the moon steps, swapping the underwater day and night art instead.
    /// </summary>
    private void doUnderwaterDayCycle()
    {
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);
        if (i >= 60)
        {
            doEndCycle();
            dayUnderwaterSprite.gameObject.SetActive(false);
            nightUnderwaterSprite.gameObject.SetActive(true);
            
        }
    }

    private void doUnderwaterNightCycle()
    {
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);
        if (i >= 60)
        {
            day = true;
            i = 0;
            dayUnderwaterSprite.gameObject.SetActive(true);
            nightUnderwaterSprite.gameObject.SetActive(false);
        }
    }

    #endregion

    IEnumerator cycle() //I use timers instead of waitForseconds because it allows the player to speedup or slow down the transitions if needed when a boost comes in.
    {

        while (isActive)
        {
            i += Time.deltaTime; //Each update i adds the deltaTime, the time in seconds since the last frame.

            // 0 runs the sun, moon and sky steps, 1 underwater, 2 moon, 3 sun and 4 the dirt
            // dimension. For any other value nothing matches but i keeps growing, so the first
            // matching step afterwards can end its phase at once.
            switch(Gc.currentLand)
            {
                case 0:
                    if (day)
                    {
                        doDayCycle();
                    }
                    else
                    {
                        doNightCycle();
                    }
                    break;

                case 1:
                    if (day)
                    {
                        doUnderwaterDayCycle();
                    }
                    else
                    {
                        doUnderwaterNightCycle();
                    }
                    break;

                case 2:
                    if (day)
                    {
                        doMoonDayCycle();
                    }
                    else
                    {
                        doMoonNightCycle();
                    }
                    break;
                case 3:
                    if (day)
                    {
                        doSunDayCycle();
                    }
                    else
                    {
                        doSunNightCycle();
                    }
                    break;
                case 4:
                    if(day)
                    {
                        doDimensionDayCycle();
                    }
                    else
                    {
                        doDimensionNightCycle();
                    }
                    break;            
            }
            yield return null; // starts over next frame/update.
        }
    }

    /// <summary>
    /// On the first day frame the night mover art is swapped for the day art. The activeSelf checks
    /// make these swaps happen once per phase rather than every frame. When the day ends, the night
    /// sky, stars and white counter colours come on, guarded by dirtNightSky so they are set only
    /// once.
    /// </summary>
    private void doDimensionDayCycle()
    {
        if (dirtNightMove.activeSelf)
        {
            dirtDayMove.SetActive(true);
            dirtNightMove.SetActive(false);
        }
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);
        if (i >= 60)
        {
            doEndCycle();
            if (!dirtNightSky.activeSelf)
            {
                dirtNightSky.SetActive(true);
                stars.SetActive(true);
                dirtSky.gameObject.SetActive(false);
                transitionOtherObjectsEnd();
            }
        }
    }

    /// <summary>
    /// Mirrors the day step. The night mover art appears on the first frame. When the night ends,
    /// the day sky comes back, the stars go off and transitionOtherObjectsStart darkens the
    /// counter.
    /// </summary>
    private void doDimensionNightCycle()
    {
        if (dirtDayMove.activeSelf)
        {
            dirtDayMove.SetActive(false);
            dirtNightMove.SetActive(true);
        }
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);
        if (i >= 60)
        {
            day = true;
            i = 0;
            if (dirtNightSky.activeSelf)
            {
                dirtNightSky.SetActive(false);
                stars.SetActive(false);
                dirtSky.gameObject.SetActive(true);
                transitionOtherObjectsStart();
            }
        }
    }

    /// <summary>
    /// Day step for land 0. The sun is switched on only while the moon is active, which happens on
    /// the first frame after a night. When the day ends, doEndCycle runs and the night sky, stars
    /// and white counter colours replace the day sky.
    /// </summary>
    private void doDayCycle()
    {
        if (moon.activeSelf)
        {
            sun.SetActive(true);
            moon.SetActive(false);
        }
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);
        if (i >= 60)
        {
            doEndCycle();
            if (!nightSky.activeSelf)
            {
                nightSky.SetActive(true);
                stars.SetActive(true);
                skySprite.gameObject.SetActive(false);
                transitionOtherObjectsEnd();
            }
        }
    }

    /// <summary>
    /// Swaps the sun for the moon on the first night frame. After 60 seconds it returns to day,
    /// bringing back the day sky, turning off the stars and darkening the counter colours.
    /// </summary>
    private void doNightCycle()
    {
        if (sun.activeSelf)
        {
            sun.SetActive(false);
            moon.SetActive(true);
        }
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);
        if (i >= 60)
        {
            day = true;
            i = 0;//Reset timer.
            if (nightSky.activeSelf)
            {
                nightSky.SetActive(false);
                stars.SetActive(false);
                skySprite.gameObject.SetActive(true);
                transitionOtherObjectsStart();
            }

        }
    }

    /// <summary>
    /// Shared end of every day phase for all five lands. The mover shows at startPos, with its own
    /// y, for this one frame only, because the next frame's Lerp moves it back onto the level path.
    /// </summary>
    private void doEndCycle()
    {
        moverObj.transform.position = startPos.position;//At the end of the cycle(i = 60) this function moves the object back to its starting position.       
        day = false;
        i = 0; //Since were setting i back to 0 this will restart the cycle at night (every two cycles v).
        Gc.addDayCycle();//Add a day cycle since each postition change means a cycle completion.
    }

    /// <summary>
    /// The sun land has no day or night art, so only the move and the phase flip happen, but a day
    /// is still counted through doEndCycle.
    /// </summary>
    private void doSunDayCycle()
    {
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);
        if (i >= 60)
        {
            doEndCycle();
        }
    }

    private void doSunNightCycle()
    {
        moverObj.transform.position = Vector3.Lerp(startMove, endMove, i / 60);
        if (i >= 60)
        {
            day = true;
            i = 0;
        }
    }

    /// <summary>
    /// Dark counter and boost text plus a fixed Color32 border to match the day sky.
    /// transitionOtherObjectsEnd sets all three back to white for the night sky.
    /// </summary>
    private void transitionOtherObjectsStart()
    {
        dirtCounter.color = Color.black;
        boostText.color = Color.black;
        generatorBorder.color = new Color32(69, 69, 60, 255);
    }

    private void transitionOtherObjectsEnd()
    {
        dirtCounter.color = Color.white;
        boostText.color = Color.white;
        generatorBorder.color = Color.white;
    }
}
