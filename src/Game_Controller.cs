/*
 * Runs the mining loop: taps and a timed auto-digger remove blocks from the ground array handed in
 * through sendGround, turn them into dirt, and track totals, upgrades, boosts and land progress.
 * Loaded data enters through setPrestigeAmount and setVars, which turn upgrade counts into cached
 * rates such as clickModifier, autoDigAmount and dirtModifierPlusBase; startGame then fetches
 * animators, fills pools and starts the coroutines that act as timers. Tap and digger gains follow
 * one shape: a raw per-block value from getTappedDirt, getDirtAmountDigger or a simulated overflow
 * roll, then land, percentage, double-dirt and multiplier factors, then dirt and overallDirt rise,
 * the counter and dirt piles refresh, and UpdateProgressBar checks for a land change. Gnome blocks
 * found while mining are counted and released every 1.5 seconds from fixed object pools.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Game-wide state lives in fields on this one component, and most methods read or write those
/// fields in place instead of passing values, so the order of calls inside each gain path decides
/// what each step sees; for example getTappedDirt must read currentGround before deleteBlock moves
/// currentGroundProgress on.
/// </summary>
public class Game_Controller : MonoBehaviour {

    // Current ground tile
    public int currentGroundProgress;

    // Progress between clicks
    public int currentBlockProgress;

    // Setup current ground
    public Change_Block_Events[] currentGround = new Change_Block_Events[322];

    // What character shows [1] = first etc
    public int currentCharacter = 1;

    // True if game is active
    public bool isActive;

    // current generator
    public Ground_Generator_Optimised currentGenerator;

    //Prestige
    public Pretige_Save currentPS;


    #region Tap Upgrade Vars
    // Characters to enable and disable
    public GameObject character;
    /// <summary>
    /// The five regular characters each keep their own Animator and SpriteRenderer; setTapVars
    /// enables the renderer matching currentCharacter while in land 0, and doCharacterAnim triggers
    /// only that character's animator.
    /// </summary>
    private Animator characterAnimator; // Digging animation
    private SpriteRenderer characterRenderer; // Hide for 1.33x

    public GameObject character2;
    private Animator characterAnimator2; // Digging animation
    private SpriteRenderer characterRenderer2; // Hide for other multis

    public GameObject character3;
    private Animator characterAnimator3; // Digging animation
    private SpriteRenderer characterRenderer3; // Hide for other multis

    public GameObject character4;
    private Animator characterAnimator4; // Digging animation
    private SpriteRenderer characterRenderer4; // Hide for other multis

    public GameObject character5;
    private Animator characterAnimator5; // Digging animation
    private SpriteRenderer characterRenderer5; // Hide for other multis


    // Start position of character for reset
    private Vector3 startPos;

    // Determine blocks per tap
    public bool click1;
    public bool click2;
    /// <summary>
    /// Blocks removed per tap once both click flags are set. setTapVars rebuilds it from the tap
    /// upgrade count, and any part above maxBlocks is valued by getTappedDirtOverNinety instead of
    /// being removed from the ground.
    /// </summary>
    public int clickModifier = 1;
    #endregion

    #region Digger Vars
    // Auto digging
    public bool autoDig;
    /// <summary>
    /// Refinery multiplier on a plain block's value; setRefineryVars rebuilds it as 1 plus the
    /// stepped sum over the refinery count, so 3 upgrades give 4.
    /// </summary>
    public float dirtModifier = 1f;
    /// <summary>
    /// Seconds between digger cycles: counts 1 to 4 give 4, 3, 2 and 1 seconds, and any count above
    /// 4 stays at 1 while autoDigAmount grows instead.
    /// </summary>
    public int autoDigTime = 5;
    /// <summary>
    /// Blocks per digger cycle; stays 1 up to four digger upgrades, then grows with the same
    /// stepped sum as clickModifier over the count minus 4, so 7 upgrades give 4.
    /// </summary>
    public int autoDigAmount = 1;
    #endregion

    #region Fence Vars
    // Fence
    public bool fenceActive;
    public float fenceTime = 10f;
    public int fenceTimeModifier;
    public int fencePanelCount = 1;
    #endregion

    // Ground Generator Renderer
    public Renderer generatorObj;

    #region Dirt + Prestige
    // currenct dirt
    public double dirt;
    /// <summary>
    /// setDirtText rewrites this text whenever dirt changes; dirt1 to dirt10 are the pile objects
    /// that updateVisualDirt switches on and off by the size of dirt.
    /// </summary>
    public TextMesh dirtCounter;
    public GameObject dirt1;
    public GameObject dirt2;
    public GameObject dirt3;
    public GameObject dirt4;
    public GameObject dirt5;
    public GameObject dirt6;
    public GameObject dirt7;
    public GameObject dirt8;
    public GameObject dirt9;
    public GameObject dirt10;    

    // Default starting Dirt

    private double baseDirt;
    /// <summary>
    /// Cached value of one plain block, dirtModifier times baseDirt. Only setRefineryVars
    /// recomputes it, so a new baseDirt reaches block values only after setRefineryVars runs again.
    /// Example: dirtModifier 4 and baseDirt 1.5 give 6.
    /// </summary>
    private double dirtModifierPlusBase;
    #endregion

    #region Gnome Vars
    // Gnomes
    public GameObject gnomeObj1;
    public GameObject gnomeObj2;
    public GameObject gnomeObj3;
    public GameObject gnomeSuper;
    public Transform gnomeSpawn;
    public GameObject redDot;
    /// <summary>
    /// Next index to hand out in each gnome pool; spawnGnomes advances them round-robin, wrapping
    /// pools 1 to 3 after index 14 and pool 4 after index 19, matching the 15 and 20 objects
    /// createGnomePool makes.
    /// </summary>
    private int gnomePool1Count;
    private int gnomePool2Count;
    private int gnomePool3Count;
    private int gnomePool4Count;
    private int redDotCount;
    private System.Collections.Generic.List<GameObject> gnomePool1 = new System.Collections.Generic.List<GameObject>();
    private System.Collections.Generic.List<GameObject> gnomePool2 = new System.Collections.Generic.List<GameObject>();
    private System.Collections.Generic.List<GameObject> gnomePool3 = new System.Collections.Generic.List<GameObject>();
    private System.Collections.Generic.List<GameObject> gnomePool4 = new System.Collections.Generic.List<GameObject>();
    public Transform gnomeConstraint;
    /// <summary>
    /// Screen-space position of gnomeConstraint, taken once in startGame; checkColliders sends
    /// touches above its y to the boost raycast and touches below it to mining.
    /// </summary>
    private Vector3 checkGnome;
    private Vector3 checkUpgrades;
    private Vector3 checkStats;
    /// <summary>
    /// Value reported to the stats panel as blocks per gnome; setGnomeVars sets it to 5 plus the
    /// stepped sum over the fence upgrade count.
    /// </summary>
    public double gnomeBlocks = 5;
    #endregion

    #region Stats
    // Stats
    public Statistics currentStats;
    public double overallBlocks;
    public float killedGnomes;
    public double fullMinesMined;
    public double tapCount;
    public double dayCycles;
    /// <summary>
    /// Cap on blocks really removed from the ground per tap or digger cycle; any count above it is
    /// valued by the OverNinety helpers without touching the ground. It is changed through setVars
    /// or setMaxBlocks.
    /// </summary>
    public int maxBlocks = 132;

    // Upgrades
    public Upgrades currentUpgrades;

    #endregion


    #region Announcements
    // Announcements above Character
    public GameObject announceObject;
    public Transform announceSpawn;
    /// <summary>
    /// The single announcement object made in createAnnouncePool; every announce call reuses it, so
    /// a new announcement replaces whatever is showing.
    /// </summary>
    private GameObject currentAnnounceObj;
    private int announceListCount;
    #endregion

    #region Panel Vars
    // Visuals for top panels
    public GameObject statsRender;
    public GameObject upgradesRender;
    #endregion

    #region DirtDrops
    // Dirt drop effects
    public Dirt_Dropper dd1;
    public Dirt_Dropper dd2;
    #endregion

    #region Extras
    // Is tap to continue starting game
    public bool tapToContinue;

    // Camera positions
    public Transform camPos;

    // Has game started
    public bool gameStarted;

    // Check if canContinue
    public Save_Load currentSaveLoad;
    /// <summary>
    /// Set by setContinue; startGameWithoutTutorial waits for it together with the end of loading.
    /// </summary>
    public bool canContinue;

    // Sound manager
    private Sound soundManager;

    // Admob manager
    public Admob_Manager currentAM;

    // Tutorial Sprites
    public GameObject tutSprites;

    // Current Tutorial
    public Tutorial currentT;
    #endregion

    #region Boosts
    // Boost Controller + Int checks
    public Boost_Controller currentBC;
    /// <summary>
    /// 0 means no special boost; 1 to 4 make every tapped or dug block pay a fixed 4, 6, 11 or 101
    /// times the plain block value whatever its type, and any other number makes getTappedDirt and
    /// getDirtAmountDigger return 0.
    /// </summary>
    public int currentSpecialBoost;
    /// <summary>
    /// While true the digger runs a cycle every 0.25 seconds instead of every autoDigTime seconds.
    /// </summary>
    private bool diggerBoost;
    /// <summary>
    /// While true every tap, live dig and gnome gain is doubled after the percentage bonuses;
    /// getDiggerOffline does not read it.
    /// </summary>
    private bool doubleDirt;
    #endregion

    #region Generator
    // Gnerator Visuals
    public GameObject generatorRechargeBorder;
    public GameObject generatorRechargeBar;
    #endregion

    #region Extras Menu + Prestige Menu
    public Generator_Manager currentGM;

    // Prestige thing
    public Renderer prestigeTabRender;

    // Vars for extras / prestige
    public Vector3 optionsMenuStartPos;
    public GameObject optionsMenuObj;
    /// <summary>
    /// On-screen position panels are moved to when shown; optionsMenuStartPos, captured in
    /// startGame from optionsMenuObj, is where they go back to when hidden.
    /// </summary>
    public Vector3 optionsMenuMoveTo = new Vector3(-1.795656f, 2.493129f, 0);
    public Extras_Manager currentEM;
    public GUISkin DISkin;
    private bool inputCompanyName;

    // Percentagies
    private float diggerPercentage = 1f;
    /// <summary>
    /// Each bonus is stored as 1 plus the fraction given to its setter, and gain code adds value
    /// times (percentage - 1) for each one, so bonuses add rather than compound: tapPercentage 1.2
    /// and overallPercentage 1.1 together add 30 percent to a tap.
    /// </summary>
    private float tapPercentage = 1f;
    public float refineryPercentage = 1f;
    public float overallPercentage = 1f;

    // Prestige Manager
    public Prestige_Manager currentP;

    // Prestige Options
    private bool prestigeOptionsActive;
    public GameObject prestigeMenuObj;
    public Collider2D prestigeButton1;
    public Collider2D prestigeButton2;
    public GameObject prestigeRestartObj;
    public GameObject adSorryObj;
    public Collider2D adSorryButton;
    public GameObject fullScreenAdLoading;
    #endregion

    // bool
    bool isLoading = true;

    // Percentage upgrades (start upgrades)
    public Percentage_Upgrades currentPU;

    #region Polished down and dirty
    // UI Controller
    public UI_Controller currentUIC;
    // Gnome Count
    private int gnomeCount;
    #endregion

    #region Progress Bar

    public Image progressBar;
    public Text progressBarText;
    /// <summary>
    /// 0 is the starting land and 1 to 4 the later lands; UpdateProgressBar moves it forward as
    /// overallDirt passes 1e9, 1e15, 1e21 and 1e27.
    /// </summary>
    public int currentLand = 0;
    /// <summary>
    /// Total dirt ever gained; removeDirt never lowers it and addDirtNoProgress never raises it,
    /// and UpdateProgressBar reads it to pick the land.
    /// </summary>
    public double overallDirt;
    /// <summary>
    /// 0.5 times currentLand, set in setLandModifier; the gain paths multiply their raw total by 1
    /// plus this value, so land 2 doubles gains.
    /// </summary>
    public float landDirtModifier = 0;
    public Transition_Controller currentTC;

    #endregion

    #region Settings
    public Settings_Manager currentSM;
    #endregion

    #region FPSCounter
    /// <summary>
    /// Smoothed frame time in seconds, updated in Update only while the FPS preference is 1, and
    /// turned into a frame rate by doFPSCounter.
    /// </summary>
    private float fpsTime = 0;
    public Text FPSCounterText;
    #endregion


    #region Notifications & Research Lab
    public Notification_Panel currentNP;
    public Research_Lab_Manager currentRLM;
    #endregion

    #region Tap Multiplier
    public bool tapMultiplierActive;
    /// <summary>
    /// Extra fraction added by the tap streak; 0.4 makes gains 1.4 times as large and the text
    /// shows Multiplier 1.4x.
    /// </summary>
    public float tapMultiplierValue;
    private bool multiplierIsActive;
    /// <summary>
    /// Seconds allowed after the last tap before multiplierWindow ends the streak.
    /// </summary>
    private float tapWindow = 3f;
    private float multiplyTime;
    public TextMesh multiplierText;
    public Animator multiplierAnimator;
    public Renderer multiplierRender;
    /// <summary>
    /// Seconds a streak must last for each multiplier step in multiplierCountDown.
    /// </summary>
    private float nextMultiplierWindow = 4f;
    #endregion

    /// <summary>
    /// Objects for special boosts (eclipse and water)
    /// </summary>
    #region Special Boosts
    public bool specialBoostActive = false;
    /// <summary>
    /// When true, getGnomeDirt has a one in ten chance to add ten times the gnome's value.
    /// </summary>
    public bool gnomeBoostActive = false;
    public Animator moonAnim;
    public Animator underwaterAnim;
    public Animator sunAnim;
    public Animator dirtAnim;
    public Renderer moonMan;
    public Renderer sunMan;
    public Renderer dirtMan;
    public Renderer waterMan;
    #endregion

    #region Premium currency + buttons
    private bool showTestButton = false;
    #endregion

    /// <summary>
    /// Only the renderers are fetched here because setVars, which runs while loading, reaches
    /// setTapVars and toggles them; the animators are fetched in startGame, so doCharacterAnim must
    /// not run before startGame.
    /// </summary>
    void OnEnable () {

        characterRenderer = character.GetComponent<SpriteRenderer>();
        characterRenderer2 = character2.GetComponent<SpriteRenderer>();
        characterRenderer3 = character3.GetComponent<SpriteRenderer>();
        characterRenderer4 = character4.GetComponent<SpriteRenderer>();
        characterRenderer5 = character5.GetComponent<SpriteRenderer>();
        // Fetched here too, as the New Game popup's startTutotial can run before startGame.
        soundManager = Camera.main.GetComponent<Sound>();
    }


    /// <summary>
    /// Update bar + controls land dirt modifier to update
    /// Land dirt modifier is used to calculate dirt values
    /// </summary>
    private void UpdateProgressBar()
    {
        // Until startGame sets gameStarted the bar is left as it is. Each land below 4 has a goal:
        // below it the bar width is 709 times overallDirt over the goal, and at or above it the
        // land jumps straight to the highest land whose goal has been reached, skipping any in
        // between. Example: land 0 with overallDirt 3e15 runs the moon transition, sets land 2 and
        // shows 3.00q / 1.00s.
        if (gameStarted)
        {
            float prog = 0;
            // Kept so the final resize can tell whether this call switched land.
            int startLand = currentLand;
            switch (currentLand)
            {
                case 0:
                    if (overallDirt < 1000000000)
                    {
                        // Shows the bar's parent object again if it is inactive, so the bar
                        // appears as soon as a started game draws it.
                        if (!progressBar.transform.parent.gameObject.activeSelf)
                        {
                            progressBar.transform.parent.gameObject.SetActive(true);
                        }
                        // Example: overallDirt 5e8 gives prog 0.5, a width of 354.5 and the text
                        // 500.00m / 1.00b.
                        prog = (float)(overallDirt / 1000000000);
                        progressBarText.text = getDirtAsStringForAnnounce(overallDirt) + " / " + getDirtAsStringForAnnounce(1000000000);
                    }
                    else
                    {
                        if (overallDirt >= 1e+27)
                        {
                            // currentLand is set before the recursive call so that call takes the
                            // new land's case and draws the bar against its goal; setLandModifier
                            // then stores the land's dirt modifier and swaps the ground and
                            // character visuals.
                            currentTC.transisionDirtDimension();
                            currentLand = 4;
                            UpdateProgressBar();
                            setLandModifier(currentLand);
                        }
                        else if (overallDirt >= 1e+21)
                        {
                            currentTC.transitionSun();
                            currentLand = 3;
                            UpdateProgressBar();
                            setLandModifier(currentLand);
                        }
                        else if (overallDirt >= 1000000000000000)
                        {
                            currentTC.trasitionMoon();
                            currentLand = 2;
                            UpdateProgressBar();
                            setLandModifier(currentLand);
                        }
                        else
                        {
                            currentTC.transitionUnderwater();
                            currentLand = 1;
                            UpdateProgressBar();
                            setLandModifier(currentLand);
                        }
                    }
                    break;
                case 1:
                    if (overallDirt < 1000000000000000)
                    {
                        if (!progressBar.transform.parent.gameObject.activeSelf)
                        {
                            progressBar.transform.parent.gameObject.SetActive(true);
                        }
                        prog = (float)(overallDirt / 1000000000000000);
                        progressBarText.text = getDirtAsStringForAnnounce(overallDirt) + " / " + getDirtAsStringForAnnounce(1000000000000000);
                    }
                    else
                    {
                        if (overallDirt >= 1e+27)
                        {
                            currentTC.transisionDirtDimension();
                            currentLand = 4;
                            UpdateProgressBar();
                            setLandModifier(currentLand);
                        }
                        else if (overallDirt >= 1e+21)
                        {
                            currentTC.transitionSun();
                            currentLand = 3;
                            UpdateProgressBar();
                            setLandModifier(currentLand);
                        }
                        else
                        {
                            currentTC.trasitionMoon();
                            currentLand = 2;
                            UpdateProgressBar();
                            setLandModifier(currentLand);
                        }
                    }
                    break;
                case 2:
                    if (overallDirt < 1e+21)
                    {
                        if (!progressBar.transform.parent.gameObject.activeSelf)
                        {
                            progressBar.transform.parent.gameObject.SetActive(true);
                        }
                        prog = (float)(overallDirt / 1e+21);
                        progressBarText.text = getDirtAsStringForAnnounce(overallDirt) + " / " + getDirtAsStringForAnnounce(1e+21);
                    }
                    else
                    {
                        if (overallDirt >= 1e+27)
                        {
                            currentTC.transisionDirtDimension();
                            currentLand = 4;
                            UpdateProgressBar();
                            setLandModifier(currentLand);
                        }
                        else
                        {
                            currentTC.transitionSun();
                            currentLand = 3;
                            UpdateProgressBar();
                            setLandModifier(currentLand);
                        }
                    }
                    break;
                case 3:
                    if (overallDirt < 1e+27)
                    {
                        if (!progressBar.transform.parent.gameObject.activeSelf)
                        {
                            progressBar.transform.parent.gameObject.SetActive(true);
                        }
                        prog = (float)(overallDirt / 1e+27);
                        progressBarText.text = getDirtAsStringForAnnounce(overallDirt) + " / " + getDirtAsStringForAnnounce(1e+27);
                    }
                    else
                    {
                        currentTC.transisionDirtDimension();
                        currentLand = 4;
                        UpdateProgressBar();
                        setLandModifier(currentLand);
                    }
                    break;
                // The last land has no goal: the bar is drawn full width and the text shows only
                // the total.
                case 4:
                    if (!progressBar.transform.parent.gameObject.activeSelf)
                    {
                        progressBar.transform.parent.gameObject.SetActive(true);
                    }
                    progressBar.rectTransform.sizeDelta = new Vector2(709, 21.8f);
                    progressBarText.text = getDirtAsStringForAnnounce(overallDirt);
                    break;
                default:
                    break;
            }
            // Land 4 sets its full width itself, and after a land switch the inner call has drawn
            // the bar against the new goal; a shared resize after either would set the width to
            // 0, since prog stays 0.
            if (currentLand < 4 && currentLand == startLand)
            {
                progressBar.rectTransform.sizeDelta = new Vector2(709 * prog, 21.8f);
            }
        }
    }

    #region Main Setups

    /// <summary>
    /// Get things ready for game start
    /// </summary>
	public void startGame () {
        // Each call instantiates another announcement object and another set of gnome pools and
        // starts more copies of the repeating coroutines, so endTutroailStartGame guards it with
        // gameStarted.
        createAnnouncePool();
        // Set before anything below runs; setLandVisualsWait is waiting on it and
        // UpdateProgressBar does nothing without it.
        gameStarted = true;
        currentNP.setCanNotify();
        soundManager = Camera.main.GetComponent<Sound>();
        // Where the character is returned to after all 322 blocks of a ground are mined.
        startPos = character.transform.position;
        // Taken in screen space from the current camera, so the camera must already be at its main
        // position; both start paths move the camera before calling startGame.
        checkGnome = Camera.main.WorldToScreenPoint(gnomeConstraint.position);
        dirtCounter.text = dirt.ToString();
        characterAnimator = character.GetComponent<Animator>();
        characterAnimator2 = character2.GetComponent<Animator>();
        characterAnimator3 = character3.GetComponent<Animator>();
        characterAnimator4 = character4.GetComponent<Animator>();
        characterAnimator5 = character5.GetComponent<Animator>();
        // Hidden position for the sliding panels; the show and close methods move panels between
        // this and optionsMenuMoveTo.
        optionsMenuStartPos = optionsMenuObj.transform.position;

        // Check for digger
        if (autoDig == true)
        {
            // Started here when a digger was already owned at load time; setDiggerVars starts it
            // for a first purchase made after gameStarted is true.
            StartCoroutine(autoDigMethod());
            currentEM.diggerOn();
        }
        // Check for refinery
        if (currentSaveLoad.currentSaveDirtTwo.upgradeRefineryCount >= 1)
        {
            // Read from the save data directly, since the refinery count in Upgrades is not
            // consulted here.
            currentEM.refineryOn();
        }

        // Set skin colliders
        currentEM.setColliders();

        
        // Show Gnome counter and progress bar
        showGenerator();

        // Filled before gnomeCooldown first tries a spawn 1.5 seconds later.
        createGnomePool();
        currentUIC.slideMainButtons();

        // Polish
        setDirtText(false);
        StartCoroutine(gnomeCooldown()); // Spawn glowing dots

        // Start Fps counter
        StartCoroutine(doFPSCounter());

        // Draws the bar at once, and moves on to a later land straight away if the loaded
        // overallDirt is already past the current goal.
        UpdateProgressBar();
        
	}

    /// <summary>
    /// Only this field changes here; setVars also forwards the cap to the settings manager.
    /// </summary>
    public void setMaxBlocks(int b)
    {
        maxBlocks = b;
    }

    /// <summary>
    /// Acts only when the boost controller's generatorInt is above 0, showing the recharge visuals
    /// and starting the boost timer; with 0 nothing happens.
    /// </summary>
    public void showGenerator()
    {
        if (currentBC.generatorInt > 0)
        {
            showGeneratorVisual();
            currentBC.startBoostTimer();
        }
    }

    /// <summary>
    /// Create Announcement object
    /// </summary>
    private void createAnnouncePool()
    {
        // One announcement object is made off-screen at (0, 5, 0) and reused by every announce
        // call.
        Vector3 pos = new Vector3(0, 5, 0);
        currentAnnounceObj = Instantiate(announceObject, pos, Quaternion.identity);
    }

    // Percantage set for Digger Marketshare
    public void setDiggerPercentage(float p)
    {
        // p = 0.25 stores 1.25, adding 25 percent to each digger cycle; only autoDigMethod and
        // getDiggerOffline read it.
        diggerPercentage = 1f + p;
    }

    // Percantage set for Refinery Marketshare
    public void setRefineryPercentage(float p)
    {
        // Read by tap, live dig, offline dig and gnome gains.
        refineryPercentage = 1f + p;
    }

    // Percantage set for Dirt Marketshare
    public void setTapPercentage(float p)
    {
        // Read only by mineBlock, so it boosts taps and nothing else.
        tapPercentage = 1f + p;
    }

    // Percantage set for Overall Marketshare
    public void setOverallPercentage(float p)
    {
        // Read by tap, live dig, offline dig and gnome gains alike.
        overallPercentage = 1f + p;
    }


    public void setPrestigeAmount(double amount)
    {
        // A prestige amount of 0.5 gives baseDirt 1.5. Until this runs baseDirt is 0 and every
        // block is worth 0, and because dirtModifierPlusBase is cached, setRefineryVars has to run
        // afterwards for the new base to reach block values.
        baseDirt = 1 + amount;
        
    }

    public double getBaseDirt()
    {
        return baseDirt;
    }

    #endregion

    #region Special Boost Stuff
    /// <summary>
    /// Special Boosts
    /// </summary>
    public void setDiggerBoost()
    {
        // autoDigMethod reads the flag every frame, so the quarter-second cycle starts on the next
        // frame; endDiggerBoost returns the digger to autoDigTime.
        diggerBoost = true;
    }

    public void endDiggerBoost()
    {
        diggerBoost = false;
    }

    /// <summary>
    /// Values 0 to 4 are described at currentSpecialBoost; resetSpecialBoost returns to plain block
    /// values.
    /// </summary>
    public void setSpecialBoost(int set)
    {
        currentSpecialBoost = set;
    }

    public void resetSpecialBoost()
    {
        currentSpecialBoost = 0;
    }

    /// <summary>
    /// Adds 4 percent of current dirt, about 40 for 1000 dirt; because it goes through addDirt it
    /// also counts toward overallDirt and land progress.
    /// </summary>
    public void giveTenPercentDirt()
    {
        double givenDirt = dirt * 0.04f;

        // Boost sound
        soundManager.playBoost();
        addDirt(givenDirt);
        // addDirt has already refreshed the text with a drop effect, and this refreshes it again
        // without one; with 0 dirt addDirt changes nothing.
        setDirtText(false);
    }

    public void setDoubleDirt()
    {
        doubleDirt = true;
    }

    public void endDoubleDirt()
    {
        doubleDirt = false;
    }
    #endregion

    #region Sets
    // Sets vars + Gets visual + Gets Stat texts ready
    // Used for Unity's Serialize and World start


    /// 
    /// Set the tap variables and activate/deactivate characters
    /// Sets multi for blocks as well
    /// 
    private void setTapVars(int upgradeTapCount)
    {
        /// <summary>
        /// When 0 = one block per 3 taps
        /// When 1 = one block per 2 taps
        /// </summary>
        if (upgradeTapCount == 0)
        {
            // Count 0 means one block every 3 taps, count 1 one block every 2 taps, and from count
            // 2 both flags are set and each tap removes clickModifier blocks. currentCharacter is
            // 1 to 3 for counts 0 to 2, 4 for count 3 and 5 for anything higher; the regular
            // character renderers are switched only in land 0, since the other lands show their
            // own sprite from setCharacterLand.
            click1 = false;
            click2 = false;
            currentCharacter = 1;
        }
        else if (upgradeTapCount == 1)
        {
            click1 = true;
            click2 = false;
            currentCharacter = 2;
        }
        else if (upgradeTapCount == 2)
        {
            click1 = true;
            click2 = true;
            currentCharacter = 3;
            // Count 2 leaves clickModifier as it is, 1 unless raised earlier, so the stats show
            // one block per tap.
            setBlocksPerTap();
        }
        else
        {
            click1 = true;
            click2 = true;

            // Set the character visuals
            if (upgradeTapCount == 3)
            {
                currentCharacter = 4;
            }
            else
            {
                // Every count above 3 lands here, and so does a negative count, for which the loop
                // below never runs and clickModifier stays 1.
                currentCharacter = 5;
            }

            // Set the amount of blocks per tap
            /// <summary>
            /// Slightly awkward method for getting blocks per tap
            /// Every 5th upgrade after 15 adds an additonal block for the upgrade
            /// Every 5 upgrade after 30 adds two additional blocks
            /// </summary>

            int temp = 1;
            clickModifier = 1;
            // Stepped sum shared with setDiggerVars, setGnomeVars and setRefineryVars: each step
            // adds temp, which starts at 1, grows by 1 at steps 20, 25 and 30 and by 2 at every
            // multiple of 5 from 35. Count 10 gives 1 + 8 = 9 blocks per tap; count 22 gives 1 +
            // 19 + 2 = 22.
            for (int i = 1; i <= upgradeTapCount - 2; i++)
            {
                if (i > 15 && i % 5 == 0)
                {
                    if (i > 30)
                    {
                        temp += 2;
                        clickModifier += temp;
                    }
                    else
                    {
                        temp++;
                        clickModifier += temp;
                    }
                }
                else
                {
                    clickModifier += temp;
                }
            }
            // Sends the new blocks-per-tap figure to the stats panel.
            setBlocksPerTap();
        }
        // Update character visuals
        if (currentLand == 0)
        {
            switch (currentCharacter)
            {
                case 1:
                    characterRenderer.enabled = true;
                    characterRenderer2.enabled = false;
                    characterRenderer3.enabled = false;
                    characterRenderer4.enabled = false;
                    characterRenderer5.enabled = false;
                    break;
                case 2:
                    characterRenderer.enabled = false;
                    characterRenderer2.enabled = true;
                    characterRenderer3.enabled = false;
                    characterRenderer4.enabled = false;
                    characterRenderer5.enabled = false;
                    break;
                case 3:
                    characterRenderer.enabled = false;
                    characterRenderer2.enabled = false;
                    characterRenderer3.enabled = true;
                    characterRenderer4.enabled = false;
                    characterRenderer5.enabled = false;
                    break;
                case 4:
                    characterRenderer.enabled = false;
                    characterRenderer2.enabled = false;
                    characterRenderer3.enabled = false;
                    characterRenderer4.enabled = true;
                    characterRenderer5.enabled = false;
                    break;
                case 5:
                    characterRenderer.enabled = false;
                    characterRenderer2.enabled = false;
                    characterRenderer3.enabled = false;
                    characterRenderer4.enabled = false;
                    characterRenderer5.enabled = true;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Set digger vars [AFK digging]
    /// </summary>
    private void setDiggerVars(int upgradeDiggerCount)
    {
        // A first digger purchase turns autoDig on and, if the game is already running, starts the
        // dig coroutine here; while loading, startGame starts it instead. A count of 0 changes
        // nothing, and this method never switches autoDig off.
        if (upgradeDiggerCount > 0 && autoDig == false)
        {
            autoDig = true;
            if(gameStarted == true)
            {
                StartCoroutine(autoDigMethod());
                currentEM.diggerOn();
            }
        }
        // Set amount = maxium digger upgrades
        if (upgradeDiggerCount > 0 && upgradeDiggerCount <= 4)
        {
            // Example: count 2 gives a cycle every 3 seconds with one block each.
            autoDigTime = 5 - upgradeDiggerCount;
            autoDigAmount = 1;
        }
        // Set amount digging if above 4 [10 count / offline]
        // Check for extra block gain
        else if (upgradeDiggerCount > 4)
        {
            // Above 4 upgrades the cycle stays at 1 second and further upgrades add blocks; count
            // 7 runs steps 1 to 3 and gives 4 blocks per cycle.
            autoDigTime = 1;
            int temp = 1;
            autoDigAmount = 1;
            for (int i = 1; i <= upgradeDiggerCount - 4; i++)
            {
                if (i > 15 && i % 5 == 0)
                {
                    if (i > 30)
                    {
                        temp += 2;
                        autoDigAmount += temp;
                    }
                    else
                    {
                        temp++;
                        autoDigAmount += temp;
                    }
                }
                else
                {
                    autoDigAmount += temp;
                }
            }
        }
    }

    /// <summary>
    /// Set gnome vars
    /// </summary>
    private void setGnomeVars(int upgradeGnomeCount)
    {
        // Gnome blocks start at 5 plus the stepped sum over the count, so 3 upgrades give 8 and 20
        // give 26; with a count of 0 the current value, 5 by default, is kept and still sent to
        // the stats.
        int temp = 1;
        if (upgradeGnomeCount > 0)
        {
            gnomeBlocks = 5;
            // Get blocks per tap
            for (int i = 1; i <= upgradeGnomeCount; i++)
            {
                // Check for extra block gain
                if (i > 15 && i % 5 == 0)
                {
                    if (i > 30)
                    {
                        temp += 2;
                        gnomeBlocks += temp;
                    }
                    else
                    {
                        temp++;
                        gnomeBlocks += temp;
                    }
                }
                else
                {
                    gnomeBlocks += temp;
                }
            }
        }
        currentStats.setGnomeBlocks(gnomeBlocks);
    }

    /// <summary>
    /// Set refinery vars
    /// </summary>
    private void setRefineryVars(int upgradeRefineryCount)
    {
        // dirtModifier becomes 1 plus the stepped sum over the refinery count, and
        // dirtModifierPlusBase is recomputed even for a count of 0. Example: count 3 with baseDirt
        // 1.5 gives dirtModifier 4 and 6 dirt per plain block.
        int temp = 1;
        if (upgradeRefineryCount > 0)
        {
            dirtModifier = 1f;

            // Get blocks per tap
            for (int i = 1; i <= upgradeRefineryCount; i++)
            {
                // Check for extra block gain
                if (i > 15 && i % 5 == 0)
                {
                    if (i > 30)
                    {
                        temp += 2;
                        dirtModifier += temp;
                    }
                    else
                    {
                        temp++;
                        dirtModifier += temp;
                    }
                }
                else
                {
                    dirtModifier += temp;
                }
            }
        }
        dirtModifierPlusBase = dirtModifier * baseDirt;
    }

    /// <summary>
    /// Main set vars used in conjunction with Save_Load
    /// </summary>
    public void setVars(double da, double ob, float kg, double fmm, double tc, double dc, int upgradeTapCount, int upgradeFenceCount, int upgradeRefineryCount, int upgradeDiggerCount, int mb, double od)
    {
        // Entry point for loaded data. The rates are rebuilt from the upgrade counts before the
        // totals are copied, and setRefineryVars uses whatever baseDirt holds now, so
        // setPrestigeAmount has to be called first; the fence count drives gnomeBlocks.
        maxBlocks = mb;
        currentSM.setBlocks(maxBlocks);

        setTapVars(upgradeTapCount);
        // Can start the digger coroutine at once if the game has already started.
        setDiggerVars(upgradeDiggerCount);
        setRefineryVars(upgradeRefineryCount);
        setGnomeVars(upgradeFenceCount);
        // Totals are copied after the rates because the text and stat refreshes below read both.
        overallDirt = od;
        dirt = da;
        overallBlocks = ob;
        killedGnomes = kg;
        fullMinesMined = fmm;
        tapCount = tc;
        dayCycles = dc;
        currentT.setSkipButton();
        setDirtText(false);
        currentStats.setBaseDirtStat(baseDirt);
        setStats();
    }

    /// <summary>
    /// Adds block to each tap
    /// </summary>
    public void addBlockPerTap()
    {
        // mineBlock tests the partial tap count for an exact 3 or 2, so a leftover 2 from
        // three-tap mode would become 3 on the next tap in two-tap mode and never match 2 again;
        // zeroing it here avoids that.
        currentBlockProgress = 0;
        setTapVars(currentUpgrades.upgradeTapCount);
        // setTapVars already reports blocks per tap for counts of 2 and above; this call covers
        // counts 0 and 1 too.
        setBlocksPerTap();
    }

    public void addDayCycle()
    {
        // The new total is mirrored into the save data straight away.
        dayCycles += 1;
        currentSaveLoad.currentSaveDirtTwo.dayCycles = dayCycles;
        setDayCycles();
    }

    public void setLandModifier(int l)
    {
        currentLand = l;
        // Land 3 gives 1.5, so every later tap and dig gain is multiplied by 2.5.
        landDirtModifier = 0.5f * currentLand;
        currentStats.setBonusDirt(landDirtModifier);
        // Run as a coroutine because this can be called before startGame; it waits for gameStarted
        // before changing the ground visuals, and runs at once inside this call if the game has
        // started.
        StartCoroutine(setLandVisualsWait());
        setCharacterLand();
    }

    /// <summary>
    /// The five regular characters and the four land sprites are all hidden first, then only the
    /// sprite for land 1 to 4 is shown. In land 0 everything stays hidden here; setTapVars is what
    /// turns a regular character back on.
    /// </summary>
    private void setCharacterLand()
    {
        // Disable normal characters
        character.GetComponent<Renderer>().enabled = false;
        character2.GetComponent<Renderer>().enabled = false;
        character3.GetComponent<Renderer>().enabled = false;
        character4.GetComponent<Renderer>().enabled = false;
        character5.GetComponent<Renderer>().enabled = false;
        // Disable special areas
        waterMan.enabled = false;
        moonMan.enabled = false;
        sunMan.enabled = false;
        dirtMan.enabled = false;

        switch (currentLand)
        {
            case 1:
                waterMan.enabled = true;
                break;
            case 2:
                moonMan.enabled = true;
                break;
            case 3:
                sunMan.enabled = true;
                break;
            case 4:
                dirtMan.enabled = true;
                break;
            default:
                break;
        }
    }

    IEnumerator setLandVisualsWait()
    {
        // Polls once per frame until startGame has run.
        while (!gameStarted)
        {
            yield return null;
        }
        /// <summary>
        /// Switch to change background dirt etc land visuals
        /// </summary>
        switch (currentLand)
        {
            case 1:
                currentGenerator.setAllUnderwater();
                break;
            case 2:
                currentGenerator.setAllMoon();
                break;
            case 3:
                currentGenerator.setAllSun();
                break;
            case 4:
                currentGenerator.setAllDimension();
                break;
            default:
                break;
        }
    }
    #endregion

    #region Announcements

    /// <summary>
    /// Announce text above character
    /// </summary>
    private void announce(string t, Vector3 pos, bool g, float wt)
    {
        // Re-enables the shared object, moves it, restarts its display with time wt and then sets
        // its text.
        currentAnnounceObj.SetActive(true);
        currentAnnounceObj.transform.position = pos;
        currentAnnounceObj.GetComponent<Announcement>().startText(wt);
        currentAnnounceObj.GetComponent<TextMesh>().text = t;
    }

    #endregion

    #region Upgrades + Visuals


    /// <summary>
    /// Pushes every derived rate and total to the stats panel; setVars calls it once after loading.
    /// </summary>
    private void setStats()
    {
        setBlocksPerTap();
        setDirtPerBlock();
        setForemanPercentage();
        setOverallBlocks();
        setFullMinesCount();
        setAutoDigCount();
        setAutoDigTime();
        setTapCount();
        setDayCycles();
    }

    public void checkForExtras()
    {
        // Extras unlock only once the refinery, foreman and digger counts are all above 0; each of
        // the three upgrade methods calls this, so whichever is bought last triggers it.
        if (currentUpgrades.upgradeRefineryCount > 0 && currentUpgrades.upgradeForemanCount > 0 && currentUpgrades.upgradeDiggerCount > 0)
        {
            // Update extras button to show new skin
            currentEM.activateExtras();
        }
    }

    /// <summary>
    /// The refinery rate feeds dirtModifierPlusBase, which every later block value reads.
    /// </summary>
    public void upgradeRefinery()
    {
        setRefineryVars(currentUpgrades.upgradeRefineryCount);
        setDirtPerBlock();
        checkForExtras();
    }

    public void upgradeForeman()
    {
        // Show optionsbutton
        if (currentGenerator.getForeman() == 0)
        {
            // The test above runs before currentGenerator.upgradeForeman, so foremanOn fires only
            // when the foreman value was still 0, on the first foreman purchase.
            currentEM.foremanOn();
        }
        currentGenerator.upgradeForeman();
        setForemanPercentage();
        checkForExtras();
    }

    public void upgradeFence()
    {
        setGnomeVars(currentUpgrades.upgradeFenceCount);
    }

    /// <summary>
    /// Activate Visuals
    /// </summary>
    public void showGeneratorVisual()
    {
        generatorRechargeBar.GetComponent<Renderer>().enabled = true;
        generatorRechargeBorder.GetComponent<Renderer>().enabled = true;
        generatorObj.enabled = true;
    }

    public void upgradeDigger()
    {
        // setDiggerVars updates autoDigTime and autoDigAmount before the two stat calls read them.
        setDiggerVars(currentUpgrades.upgradeDiggerCount);
        setAutoDigTime();
        setAutoDigCount();
        checkForExtras();
    }

    private void setBlocksPerTap()
    {
        // 0.33 and 0.5 report one block every 3 or every 2 taps.
        if (click1 == false && click2 == false)
        {
            currentStats.setBlocksPerTap(0.33f);
        }
        else if(click1 == true && click2 == false)
        {
            currentStats.setBlocksPerTap(0.5f);
        }
        else
        {
            currentStats.setBlocksPerTap(clickModifier);
        }
    }

    private void setDirtPerBlock()
    {
        currentStats.setDirtPerBlock(dirtModifierPlusBase);
    }

    private void setForemanPercentage()
    {
        // Reported as the generator's foreman value plus 1.
        currentStats.setSpecialBlockPercent(currentGenerator.getForeman() + 1);
    }

    private void setOverallBlocks()
    {
        currentStats.setOverallBlocks(overallBlocks);
    }

    private void setFullMinesCount()
    {
        currentStats.setFullMines(fullMinesMined);
    }

    private void setAutoDigCount()
    {
        if (autoDig)
        {
            currentStats.setAutoDigCount(autoDigAmount, true);
        }
        else
        {
            currentStats.setAutoDigCount(autoDigAmount, false);
        }
    }

    private void setAutoDigTime()
    {
        if (autoDig)
        {
            currentStats.setAutoDigTime(autoDigTime, true);
        }
        else
        {
            currentStats.setAutoDigTime(autoDigTime, false);
        }
    }

    private void setTapCount()
    {
        currentStats.setOverallTaps(tapCount);
    }

    private void setDayCycles()
    {
        currentStats.setDayCycles(dayCycles);
    }
    #endregion

    #region Mining
    /// <summary>
    /// Sends Ground Generator data to game
    /// </summary>
    public void sendGround (Change_Block_Events[] B)
    {
        // Replaces the array the miner reads by currentGroundProgress; deleteBlock wraps at index
        // 322, so the array is expected to hold 322 entries.
        currentGround = B;

        // Allow taps
        if (isActive == false)
        {
            // isActive is set true only here, so taps and the digger loop do nothing until a
            // ground has been sent.
            isActive = true;
        }
    }

    void startFence()
    {
    }


    void doCharacterAnim()
    {
        // In land 0 only the animator for currentCharacter is triggered; in lands 1 to 4 that
        // land's own animator is used instead.
        if (currentLand == 0)
        {
            switch (currentCharacter)
            {
                case 1:
                    characterAnimator.SetTrigger("dig");
                    break;
                case 2:
                    characterAnimator2.SetTrigger("dig");
                    break;
                case 3:
                    characterAnimator3.SetTrigger("dig");
                    break;
                case 4:
                    characterAnimator4.SetTrigger("dig");
                    break;
                case 5:
                    characterAnimator5.SetTrigger("dig");
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (currentLand)
            {
                case 1:
                    underwaterAnim.SetTrigger("dig");
                    break;
                case 2:
                    moonAnim.SetTrigger("dig");
                    break;
                case 3:
                    sunAnim.SetTrigger("dig");
                    break;
                case 4:
                    dirtAnim.SetTrigger("dig");
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Values one digger cycle without touching the ground: each of autoDigAmount blocks rolls 0 to
    /// 99 against the generator's foremanPercentage, and a block that passes gets a second roll for
    /// its value. Unlike the live digger it has no maxBlocks cap, ignores currentSpecialBoost and
    /// doubleDirt, and its table has no gnome outcome.
    /// </summary>
    public double getDiggerOffline()
    {
        double tempHold = 0;
        double tempSpecial = 0;
        double total = 0;
        for (int i = 1; i <= autoDigAmount; i++)
        {
            tempSpecial = 0;
            if (Random.Range(0, 100) <= currentGenerator.foremanPercentage)
            {
                // Second roll: 39 to 99 (61 in 100) pays 2 times the plain value, 19 to 38 (20) 4
                // times, 6 to 18 (13) 6 times, 2 to 5 (4) 101 times and 0 to 1 (2) 11 times, each
                // plus half under specialBoostActive.
                int block = Random.Range(0, 100);
                if (block >= 39)
                {
                    block = 1;
                }
                else if (block >= 19)
                {
                    block = 2;
                }
                else if(block >= 6)
                {
                    block = 3;
                }
                else if(block >= 2)
                {
                    block = 6;
                }
                else
                {
                    block = 4;
                }
                switch (block)
                {
                    case 1:
                        tempHold += dirtModifierPlusBase * 2;
                        if (specialBoostActive)
                        {
                            tempSpecial = tempHold * 0.5f;
                            tempHold += tempSpecial;
                        }
                        break;
                    case 2:
                        tempHold += dirtModifierPlusBase * 4;
                        if (specialBoostActive)
                        {
                            tempSpecial = tempHold * 0.5f;
                            tempHold += tempSpecial;
                        }
                        break;
                    case 3:
                        tempHold += dirtModifierPlusBase * 6;
                        if (specialBoostActive)
                        {
                            tempSpecial = tempHold * 0.5f;
                            tempHold += tempSpecial;
                        }
                        break;
                    case 4:
                        tempHold += dirtModifierPlusBase * 11;
                        if (specialBoostActive)
                        {
                            tempSpecial = tempHold * 0.5f;
                            tempHold += tempSpecial;
                        }
                        break;
                    case 6:
                        tempHold += dirtModifierPlusBase * 101;
                        if (specialBoostActive)
                        {
                            tempSpecial = tempHold * 0.5f;
                            tempHold += tempSpecial;
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // A block that fails the first roll pays one plain block.
                tempHold += dirtModifierPlusBase;
            }
            total += tempHold;
            tempHold = 0;
        }
        // Example: three blocks that all fail the roll at 6 per block give 18; diggerPercentage
        // 1.1 adds 1.8 for 19.8, and land 1 then adds half, returning 29.7.
        tempHold = total;
        // Get percentages
        double dPercent = tempHold * (diggerPercentage - 1);
        double fPercent = tempHold * (refineryPercentage - 1);
        double oPercent = tempHold * (overallPercentage - 1);

        // +'s to prestige
        tempHold += dPercent;
        tempHold += fPercent;
        tempHold += oPercent;


        // Add percentage increase from landDirtmodifier (land)
        if (landDirtModifier > 0)
        {
            double landModifier = tempHold * landDirtModifier;
            tempHold += landModifier;
        }
        return tempHold;
    }

    /// <summary>
    /// Picks the largest tier the value reaches, divides by it and appends that tier's suffix;
    /// tiers go up by 1000 to 1e60 and are wider after that. 2.5e9 gives 2.50b and 2500 gives
    /// 2.50k; below 1000 whole numbers print with no decimals and others with one, so 12.5 stays
    /// 12.5. Number formats follow the current culture.
    /// </summary>
    public string getDirtAsStringForAnnounce(double dirtOverall)
    {
        string returnString = string.Empty;
        // From 1e63 up the n2 format is used, which adds group separators, while the lower tiers
        // use F2.
        if (dirtOverall >= 1e+100)
        {
            returnString = (dirtOverall / 1e+100).ToString("n2") + "g";
        }
        else if (dirtOverall >= 1e+99)
        {
            returnString = (dirtOverall / 1e+99).ToString("n2") + "ddv";
        }
        else if (dirtOverall >= 1e+93)
        {
            returnString = (dirtOverall / 1e+93).ToString("n2") + "dv";
        }
        else if (dirtOverall >= 1e+87)
        {
            returnString = (dirtOverall / 1e+87).ToString("n2") + "ov";
        }
        else if (dirtOverall >= 1e+81)
        {
            returnString = (dirtOverall / 1e+81).ToString("n2") + "sv";
        }
        else if (dirtOverall >= 1e+75)
        {
            returnString = (dirtOverall / 1e+75).ToString("n2") + "qv";
        }
        else if (dirtOverall >= 1e+69)
        {
            returnString = (dirtOverall / 1e+69).ToString("n2") + "mv";
        }
        else if (dirtOverall >= 1e+63)
        {
            returnString = (dirtOverall / 1e+63).ToString("n2") + "v";
        }
        else if (dirtOverall >= 1e+60)
        {
            returnString = (dirtOverall / 1e+60).ToString("F2") + "nd";
        }
        else if (dirtOverall >= 1e+57)
        {
            returnString = (dirtOverall / 1e+57).ToString("F2") + "od";
        }
        else if (dirtOverall >= 1e+54)
        {
            returnString = (dirtOverall / 1e+54).ToString("F2") + "snd";
        }
        else if (dirtOverall >= 1e+51)
        {
            returnString = (dirtOverall / 1e+51).ToString("F2") + "sd";
        }
        else if (dirtOverall >= 1e+48)
        {
            returnString = (dirtOverall / 1e+48).ToString("F2") + "qnd";
        }
        else if (dirtOverall >= 1e+45)
        {
            returnString = (dirtOverall / 1e+45).ToString("F2") + "qd";
        }
        else if (dirtOverall >= 1e+42)
        {
            returnString = (dirtOverall / 1e+42).ToString("F2") + "td";
        }
        else if (dirtOverall >= 1e+39)
        {
            returnString = (dirtOverall / 1e+39).ToString("F2") + "dd";
        }
        else if (dirtOverall >= 1e+36)
        {
            returnString = (dirtOverall / 1e+36).ToString("F2") + "ud";
        }
        else if (dirtOverall >= 1e+33)
        {
            returnString = (dirtOverall / 1e+33).ToString("F2") + "d";
        }
        else if (dirtOverall >= 1e+30)
        {
            returnString = (dirtOverall / 1e+30).ToString("F2") + "n";
        }
        else if (dirtOverall >= 1e+27)
        {
            returnString = (dirtOverall / 1e+27).ToString("F2") + "oct";
        }
        else if (dirtOverall >= 1e+24)
        {
            returnString = (dirtOverall / 1e+24).ToString("F2") + "spt";
        }
        else if (dirtOverall >= 1e+21)
        {
            returnString = (dirtOverall / 1e+21).ToString("F2") + "s";
        }
        else if (dirtOverall >= 1000000000000000000)
        {
            returnString = (dirtOverall / 1000000000000000000).ToString("F2") + "qnt";
        }
        else if (dirtOverall >= 1000000000000000)
        {
            returnString = (dirtOverall / 1000000000000000).ToString("F2") + "q";
        }
        else if (dirtOverall >= 1000000000000)
        {
            returnString = (dirtOverall / 1000000000000).ToString("F2") + "t";
        }
        else if (dirtOverall >= 1000000000)
        {
            returnString = (dirtOverall / 1000000000).ToString("F2") + "b";
        }
        else if (dirtOverall >= 1000000)
        {
            returnString = (dirtOverall / 1000000).ToString("F2") + "m";
        }
        else if (dirtOverall >= 1000)
        {
            returnString = (dirtOverall / 1000).ToString("F2") + "k";
        }
        else if (dirtOverall % 1 == 0)
        {
            returnString = dirtOverall.ToString("n0");
        }
        else
        {
            // Negative amounts fail every tier test and end in one of these last two branches.
            returnString = dirtOverall.ToString("n1");
        }
        return returnString;
    }

    private void announceDiggerDirt(double dirtOverall)
    {
        // Shows the gain 0.42 units above the main character; both taps and digger cycles use it.
        announce("+" + getDirtAsStringForAnnounce(dirtOverall), character.transform.position + new Vector3(0, 0.42f, 0), false, 0.45f);
    }

    /// <summary>
    /// Digger Method (AFK)
    /// </summary>
    IEnumerator autoDigMethod()
    {
        // Loops once per frame while isActive stays true and ends for good once it is false. When
        // the timer reaches autoDigTime, or 0.25 seconds under diggerBoost, one cycle removes up
        // to maxBlocks real blocks, values the rest by simulation, applies land, digger, refinery,
        // overall and double-dirt factors and credits dirt and overallDirt.
        float timer = 0;
        double temp = 0;
        while (isActive == true)
        {
            timer += Time.deltaTime;
            if (!diggerBoost)
            {
                // autoDigTime is a whole number of seconds, so with 1 a cycle runs on the first
                // frame at or past one second.
                if (timer >= autoDigTime)
                {
                    doCharacterAnim();
                    // Each real block is valued before deleteBlock moves currentGroundProgress on
                    // to the next.
                    if (autoDigAmount <= maxBlocks)
                    {
                        for (int i = 0; i < autoDigAmount; i++)
                        {
                            temp += getDirtAmountDigger();
                            deleteBlock();
                        }
                    }
                    else
                    {
                        for (int i = 0; i < maxBlocks; i++)
                        {
                            temp += getDirtAmountDigger();
                            deleteBlock();
                        }

                        // Do rest of blocks beyond 90
                        temp += calculateOverNinety();
                        // Simulated blocks never pass through deleteBlock, so they are counted
                        // here and the ground does not advance for them.
                        overallBlocks += (autoDigAmount - maxBlocks);
                        setOverallBlocks();


                    }

                    // Add percentage increase from landDirtmodifier (land)
                    if (landDirtModifier > 0)
                    {
                        // Example: 20 dirt in land 1 becomes 30; diggerPercentage 1.1 then adds 3
                        // for 33, and double dirt makes 66. The tap streak multiplier never
                        // applies to digger gains.
                        double landModifier = temp * landDirtModifier;
                        temp += landModifier;
                    }

                    // Get percentages
                    double dPercent = temp * (diggerPercentage - 1);
                    double fPercent = temp * (refineryPercentage - 1);
                    double oPercent = temp * (overallPercentage - 1);

                    // +'s to prestige
                    temp += dPercent;
                    temp += fPercent;
                    temp += oPercent;

                    // Double if double
                    if (doubleDirt)
                    {
                        temp *= 2;
                    }
                    dirt += temp;
                    setDirtText(true); // Will drop visuals
                    announceDiggerDirt(temp);
                    // overallDirt must rise before UpdateProgressBar reads it for a land change.
                    overallDirt += temp;
                    UpdateProgressBar();
                    // The timer is reset to 0 rather than reduced by the period, so each cycle
                    // drops the frame's overshoot.
                    timer = 0;
                    temp = 0;
                }
               
            }
            else
            {
                // Same cycle on a fixed quarter second; with 5 blocks per cycle that is 20 blocks
                // a second.
                if (timer >= 0.25f)
                {
                    doCharacterAnim();
                    if (autoDigAmount <= maxBlocks)
                    {
                        for (int i = 0; i < autoDigAmount; i++)
                        {
                            temp += getDirtAmountDigger();
                            deleteBlock();
                        }
                    }
                    else
                    {
                        for (int i = 0; i < maxBlocks; i++)
                        {
                            temp += getDirtAmountDigger();
                            deleteBlock();
                        }

                        // Do rest of blocks beyond 90
                        temp += calculateOverNinety();
                        overallBlocks += (autoDigAmount - maxBlocks);
                        setOverallBlocks();
                    }

                    // Add percentage increase from landDirtmodifier (land)
                    if (landDirtModifier > 0)
                    {
                        double landModifier = temp * landDirtModifier;
                        temp += landModifier;
                    }

                    // Get percentages
                    double dPercent = temp * (diggerPercentage - 1);
                    double fPercent = temp * (refineryPercentage - 1);
                    double oPercent = temp * (overallPercentage - 1);

                    // +'s to prestige
                    temp += dPercent;
                    temp += fPercent;
                    temp += oPercent;

                    // Double if double
                    if (doubleDirt)
                    {
                        temp *= 2;
                    }
                    dirt += temp;
                    setDirtText(true); // Will drop visuals
                    announceDiggerDirt(temp);
                    overallDirt += temp;
                    UpdateProgressBar();
                    timer = 0;
                    temp = 0;
                }
            }
            
            yield return null;
        }
    }

    /// <summary>
    /// Get the current dirt amount from what type of block is being mined (including gnomes)
    /// </summary>

    private double getDirtAmountDigger()
    {
        // Block types 0 to 6 pay 1, 2, 4, 6, 11, 1 and 101 times dirtModifierPlusBase, and
        // specialBoostActive adds half to every type except 0; unknown types pay 0. It reads the
        // block at currentGroundProgress, so it has to run before deleteBlock. Example: type 3 at
        // 6 per block with specialBoostActive gives 36 + 18 = 54.
        double temp = 0;
        double tempSpecial = 0;

        // Normal upgrades
        if (currentSpecialBoost == 0)
        {
            switch (currentGround[currentGroundProgress].currentType)
            {
                case 0:
                    temp = dirtModifierPlusBase;
                    break;
                case 1:
                    temp = dirtModifierPlusBase * 2;
                    if (specialBoostActive)
                    {
                        tempSpecial = temp * 0.5f;
                        temp += tempSpecial;
                    }
                    break;
                case 2:
                    temp = dirtModifierPlusBase * 4;
                    if (specialBoostActive)
                    {
                        tempSpecial = temp * 0.5f;
                        temp += tempSpecial;
                    }
                    break;
                case 3:
                    temp = dirtModifierPlusBase * 6;
                    if (specialBoostActive)
                    {
                        tempSpecial = temp * 0.5f;
                        temp += tempSpecial;
                    }
                    break;
                case 4:
                    temp = dirtModifierPlusBase * 11;
                    if (specialBoostActive)
                    {
                        tempSpecial = temp * 0.5f;
                        temp += tempSpecial;
                    }
                    break;
                case 5:
                    // Type 5 also counts a gnome for the next spawnGnomes.
                    addGnomes(1);
                    temp = dirtModifierPlusBase;
                    if (specialBoostActive)
                    {
                        tempSpecial = temp * 0.5f;
                        temp += tempSpecial;
                    }
                    break;
                case 6:
                    temp = dirtModifierPlusBase * 101;
                    if (specialBoostActive)
                    {
                        tempSpecial = temp * 0.5f;
                        temp += tempSpecial;
                    }
                    break;
                default:
                    break;
            }
        }
        // Pit boost
        else if (currentSpecialBoost == 1)
        {
            // Under a special boost the block's own type is ignored and no gnome is counted.
            temp = dirtModifierPlusBase * 4;
            if (specialBoostActive)
            {
                tempSpecial = temp * 0.5f;
                temp += tempSpecial;
            }
        }
        // Mother lode
        else if (currentSpecialBoost == 2)
        {
            temp = dirtModifierPlusBase * 6;
            if (specialBoostActive)
            {
                tempSpecial = temp * 0.5f;
                temp += tempSpecial;
            }
        }
        // Core orb
        else if (currentSpecialBoost == 3)
        {
            temp = dirtModifierPlusBase * 11;
            if (specialBoostActive)
            {
                tempSpecial = temp * 0.5f;
                temp += tempSpecial;
            }
        }
        // God orb
        else if (currentSpecialBoost == 4)
        {
            temp = dirtModifierPlusBase * 101;
            if (specialBoostActive)
            {
                tempSpecial = temp * 0.5f;
                temp += tempSpecial;
            }
        }
        return temp;
    }

    /// <summary>
    /// Calculate the rest of the blocks over 90
    /// This prevents lag with autodigging a lot
    /// Uses Random
    /// </summary>
    private double calculateOverNinety()
    {
        // Values the autoDigAmount - maxBlocks blocks the digger does not physically remove. Each
        // block rolls 0 to 99 against getForeman(); at or below it a second roll picks the type,
        // otherwise it pays a plain block. Example: autoDigAmount 150 with maxBlocks 132 simulates
        // 18 blocks.
        double holdingTotal = 0;
        double blockDirt = 0;
        double tempSpecial = 0;
        int remainder = autoDigAmount - maxBlocks;
        float percent = currentGenerator.getForeman();

        for(int i = 1; i <= remainder; i++)
        {
            tempSpecial = 0;
            if (Random.Range(0, 100) <= percent)
            {
                // Second roll: 39 to 99 gives type 1, 19 to 38 type 2, 6 to 18 an even split
                // between type 3 and a gnome block, 2 to 5 type 6 and 0 to 1 type 4.
                int block = Random.Range(0, 100);
                if (block >= 39)
                {
                    block = 1;
                }
                else if (block >= 19)
                {
                    block = 2;
                }
                else if (block >= 6)
                {
                    // Random.Range with int bounds excludes the upper bound, so this yields 0 or
                    // 1.
                    int silverOrGnome = Random.Range(0, 2);
                    if (silverOrGnome == 0)
                    {
                        block = 3;
                    }
                    else
                    {
                        block = 5;
                    }
                }
                else if (block >= 2)
                {
                    block = 6;
                }
                else
                {
                    block = 4;
                }
                // Under a special boost only blocks that pass the first roll take the boost value;
                // the others stay plain.
                if (currentSpecialBoost == 0)
                {
                    switch (block)
                    {
                        case 0:
                            blockDirt = dirtModifierPlusBase;
                            break;
                        case 1:
                            blockDirt = dirtModifierPlusBase * 2;
                            if (specialBoostActive)
                            {
                                tempSpecial = blockDirt * 0.5f;
                                blockDirt += tempSpecial;
                            }
                            break;
                        case 2:
                            blockDirt = dirtModifierPlusBase * 4;
                            if (specialBoostActive)
                            {
                                tempSpecial = blockDirt * 0.5f;
                                blockDirt += tempSpecial;
                            }
                            break;
                        case 3:
                            blockDirt = dirtModifierPlusBase * 6;
                            if (specialBoostActive)
                            {
                                tempSpecial = blockDirt * 0.5f;
                                blockDirt += tempSpecial;
                            }
                            break;
                        case 4:
                            blockDirt = dirtModifierPlusBase * 11;
                            if (specialBoostActive)
                            {
                                tempSpecial = blockDirt * 0.5f;
                                blockDirt += tempSpecial;
                            }
                            break;
                        case 5:
                            addGnomes(1);
                            blockDirt = dirtModifierPlusBase;
                            if (specialBoostActive)
                            {
                                tempSpecial = blockDirt * 0.5f;
                                blockDirt += tempSpecial;
                            }
                            break;
                        case 6:
                            blockDirt = dirtModifierPlusBase * 101;
                            if (specialBoostActive)
                            {
                                tempSpecial = blockDirt * 0.5f;
                                blockDirt += tempSpecial;
                            }
                            break;
                        default:
                            break;
                    }
                }
                else if (currentSpecialBoost == 1)
                {
                    blockDirt = dirtModifierPlusBase * 4;
                    if (specialBoostActive)
                    {
                        tempSpecial = blockDirt * 0.5f;
                        blockDirt += tempSpecial;
                    }
                }
                // Mother lode
                else if (currentSpecialBoost == 2)
                {
                    blockDirt = dirtModifierPlusBase * 6;
                    if (specialBoostActive)
                    {
                        tempSpecial = blockDirt * 0.5f;
                        blockDirt += tempSpecial;
                    }
                }
                // Core orb
                else if (currentSpecialBoost == 3)
                {
                    blockDirt = dirtModifierPlusBase * 11;
                    if (specialBoostActive)
                    {
                        tempSpecial = blockDirt * 0.5f;
                        blockDirt += tempSpecial;
                    }
                }
                // God orb
                else if (currentSpecialBoost == 4)
                {
                    blockDirt = dirtModifierPlusBase * 101;
                    if (specialBoostActive)
                    {
                        tempSpecial = blockDirt * 0.5f;
                        blockDirt += tempSpecial;
                    }
                }
            }
            else
            {
                blockDirt = dirtModifierPlusBase;
            }
            holdingTotal += blockDirt;
        }
        return holdingTotal;
    }

    /// <summary>
    /// Each tap in a running streak resets the gap timer; the first tap of a streak zeroes the
    /// multiplier and starts both the gap watcher and the step countdown.
    /// </summary>
    private void doTapMultiplier()
    {
        if (multiplierIsActive)
        {
            multiplyTime = 0;
        }
        else
        {
            multiplierIsActive = true;
            multiplyTime = 0;
            tapMultiplierValue = 0;
            StartCoroutine(multiplierWindow());
            StartCoroutine(multiplierCountDown());
        }
    }

    /// <summary>
    /// One step of the streak: waits nextMultiplierWindow seconds, or less if the streak ends, then
    /// either raises the multiplier and chains the next step or clears it. Example: at research
    /// level 1, tapping steadily for 8 seconds completes two steps and shows Multiplier 1.4x.
    /// </summary>
    IEnumerator multiplierCountDown()
    {
        float timer = 0;
        // Make visual active after first tap
        if(multiplierRender.enabled == false && tapMultiplierValue != 0)
        {
            // The first step starts at 0, so the display appears only from the second step on.
            multiplierText.text = "Multiplier " + (tapMultiplierValue + 1f).ToString("n1") + "x";
            multiplierRender.enabled = true;
        }
        while (timer < nextMultiplierWindow && multiplierIsActive == true)
        {
            timer += Time.deltaTime;
            yield return null;
        }
        if (multiplierIsActive)
        {
            // Level 1 adds 0.2 per step up to 50 and level 2 adds 0.5 up to 100; at any other
            // level the value stays put while steps keep running. Once the cap is hit the
            // animation trigger is skipped.
            if (currentRLM.tapMultiplier == 1)
            {
                tapMultiplierValue += 0.2f;
                if (tapMultiplierValue > 50)
                {
                    tapMultiplierValue = 50;
                }
                else
                {
                    multiplierAnimator.SetTrigger("Activate");
                }
            }
            else if (currentRLM.tapMultiplier == 2)
            {
                tapMultiplierValue += 0.5f;
                if (tapMultiplierValue > 100)
                {
                    tapMultiplierValue = 100;
                }
                else
                {
                    multiplierAnimator.SetTrigger("Activate");
                }
            }
            multiplierText.text = "Multiplier " + (tapMultiplierValue + 1f).ToString("n1") + "x";
            // A new coroutine is started for each step instead of looping inside this one.
            StartCoroutine(multiplierCountDown());
        }
        else
        {
            tapMultiplierValue = 0;
            if (multiplierRender.enabled)
            {
                multiplierRender.enabled = false;
            }
        }
    }

    IEnumerator multiplierWindow()
    {
        // Every tap resets multiplyTime to 0, so this finishes only 3 seconds after the last tap.
        while (multiplyTime <= tapWindow)
        {
            multiplyTime += Time.deltaTime;
            yield return null;
        }
        // Clearing the flag makes multiplierCountDown leave its wait early, reset the value and
        // hide the display.
        tapMultiplierValue = 0;
        multiplierIsActive = false;
    }

   

    /// <summary>
    /// Touch Input
    /// </summary>
    private void checkColliders(Vector2 touchPos)
    {
        // Nothing happens until a start path sets tapToContinue. Touches strictly above
        // checkGnome's height go to the boost raycast, strictly below to mining, and exactly on it
        // to neither.
        if (tapToContinue)
        {
            // GNOMES
            if (touchPos.y > checkGnome.y)
            {
                // A zero-length ray from the touched world point hits whatever collider lies under
                // it; mask 256 is 1 << 8, limiting hits to layer 8.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touchPos), Vector2.zero, 1f, 256);
                if (hit.collider != null)
                {
                    // Each tagged collider plays the boost sound and starts its own boost on the
                    // boost controller.
                    if (hit.collider.tag == "Refinery")
                    {
                        soundManager.playBoost();
                        currentBC.doDoubleDirtValue();
                    }
                    else if (hit.collider.tag == "Foreman")
                    {
                        soundManager.playBoost();
                        currentBC.doAllSpecialBoost();
                    }
                    else if (hit.collider.tag == "Digger")
                    {
                        soundManager.playBoost();
                        currentBC.doDiggerBoost();
                    }
                }
            }
            // MINING

            else if (touchPos.y < checkGnome.y)
            {
                // On the first tap of a streak this zeroes the multiplier before mineBlock reads
                // it.
                if (tapMultiplierActive)
                {
                    doTapMultiplier();
                }
                mineBlock();
            }
        }
    }

    /// <summary>
    /// Used by tap to begin
    /// </summary>
    public void endTutroailStartGame()
    {
        // Loads an ad, moves the camera fully to camPos including its z, starts the game only if
        // it has not started, and only then enables taps.
        currentAM.loadAdvert();
        Camera.main.transform.position = camPos.position;
        if (!gameStarted)
        {
            startGame();
        }
        tapToContinue = true;
        soundManager.playUpgradeSuccess();
    }

    /// <summary>
    /// Used by the New Game popup
    /// </summary>
    public void startTutotial()
    {
        // Taps are turned off while the camera is parked at the tutorial view;
        // endTutroailStartGame turns them back on.
        tapToContinue = false;
        Camera.main.transform.position = new Vector3(-8.7f, 10.5f, -10);
        Camera.main.GetComponent<Tutorial>().setTutorial1();
        soundManager.playTutorialArrow();
    }

    #region Premium Currency, Premium Characters
    public void getDemonSkin()
    {
        // Without the skin an interstitial ad is requested with the matching unlock type; with it
        // the skin is applied at once. The other skin and name methods follow the same pattern.
        if (!currentEM.hasDemonSkin)
        {
            currentAM.loadInterstitialAd(Admob_Manager.unlockType.demon);
        }
        else
        {
            currentEM.activateDemonSkin();
        }
    }

    public void getDiggerSkin()
    {
        if (!currentEM.hasDiggerSkin)
        {
            currentAM.loadInterstitialAd(Admob_Manager.unlockType.hotrod);
        }
        else
        {
            currentEM.activateDiggerSkin();
        }
    }

    public void getRefinerySkin()
    {
        if (!currentEM.hasFactorySkin)
        {
            currentAM.loadInterstitialAd(Admob_Manager.unlockType.refinery);
        }
        else
        {
            currentEM.activateFactorySkin();
        }
    }

    public void getNameSkin()
    {
        if (!currentEM.hasNameCompany)
        {
            currentAM.loadInterstitialAd(Admob_Manager.unlockType.companyname);
        }
        else
        {
            currentUIC.showCompanyNameConfirm();
        }
    }

    public void getSupportUs()
    {
        // Always requests an ad, with no unlock attached.
        currentAM.loadInterstitialAd(Admob_Manager.unlockType.none);
    }

    #region Update
    /// <summary>
    /// Touch input, loading state and FPS sampling
    /// </summary>
    void Update()
    {
        // Touch input
        if (isActive && Input.touchCount > 0)
        {
            // Only the first touch, only on the frame it begins, and only when it is not over a UI
            // element reaches checkColliders.
            if (Input.GetTouch(0).phase == TouchPhase.Began && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                checkColliders(Input.GetTouch(0).position);
            }
        }

        // Get current loading state
        if (!currentSaveLoad.getLoading() && isLoading)
        {
            // isLoading only ever goes from true to false; startGameWithoutTutorial waits on it.
            isLoading = false;
        }

        // PlayerPrefs
        if (PlayerPrefs.GetInt("FPS") == 1)
        {
            // Exponential smoothing: each frame moves fpsTime a tenth of the way toward the latest
            // deltaTime, so steady 0.02 second frames settle at 0.02 and doFPSCounter shows FPS:
            // 50.
            fpsTime += ((Time.deltaTime) - fpsTime) * 0.1f;
        }
    }
    #endregion

    #endregion


    /// <summary>
    /// Enables/Disables FPS counter at runtime
    /// Saved to PlayerPrefs via Settings_Manager.cs
    /// </summary>
    IEnumerator doFPSCounter()
    {
        // Every half second it shows or hides the counter by the FPS preference and starts a fresh
        // copy of itself, so a change in settings shows within half a second.
        yield return new WaitForSeconds(0.5f);
        // Show FPS counter
        if(PlayerPrefs.GetInt("FPS") == 1)
        {
            if(FPSCounterText.gameObject.activeSelf == false)
            {
                FPSCounterText.gameObject.SetActive(true);
            }
            FPSCounterText.text = "FPS: " + (1.0f / fpsTime).ToString("n0");
        }
        else
        {
            if(FPSCounterText.gameObject.activeSelf == true)
            {
                FPSCounterText.gameObject.SetActive(false);
            }
        }
        StartCoroutine(doFPSCounter());
    }

    // Slide in Loading Ad Massive
    private void showAdLoading()
    {
        // prestigeOptionsActive is shared by the loading, sorry and prestige panels, so while this
        // panel is up, the next activatePrestigeMenu call takes its closing branch.
        prestigeOptionsActive = true;
        fullScreenAdLoading.transform.position = optionsMenuMoveTo;
    }

    /// <summary>
    /// Moves the panel back to optionsMenuStartPos, which startGame captures.
    /// </summary>
    public void closeAdLoading()
    {
        prestigeOptionsActive = false;
        fullScreenAdLoading.transform.position = optionsMenuStartPos;
    }

    // Show Tryout
    public void showAdSorry()
    {
        // The button collider is enabled only while the panel is shown; closeAdSorry disables it
        // again.
        prestigeOptionsActive = true;
        adSorryObj.transform.position = optionsMenuMoveTo;
        adSorryButton.enabled = true;
    }

    /// <summary>
    /// Gone if admob fails load
    /// </summary>
    private void closeAdSorry()
    {
        prestigeOptionsActive = false;
        adSorryObj.transform.position = optionsMenuStartPos;
        adSorryButton.enabled = false;
    }

    /// <summary>
    /// Active Prestige restart show
    /// </summary>
    private void activatePrestigeRestart()
    {
        // Moves the prestige menu away, shows the restart panel and applies the prestige;
        // prestigeOptionsActive is left as it was.
        prestigeMenuObj.transform.position = optionsMenuStartPos;
        prestigeRestartObj.transform.position = optionsMenuMoveTo;
        currentPS.applyPrestige();
    }

    /// <summary>
    /// Activate Prestige Menu stuff
    /// </summary>
    private void activatePrestigeMenu()
    {
        // Toggles the prestige menu on the shared flag, enabling its two button colliders only
        // while it is on screen.
        if (!prestigeOptionsActive)
        {
            prestigeOptionsActive = true;
            prestigeMenuObj.transform.position = optionsMenuMoveTo;
            prestigeButton1.enabled = true;
            prestigeButton2.enabled = true;
        }
        else
        {
            prestigeOptionsActive = false;
            prestigeMenuObj.transform.position = optionsMenuStartPos;
            prestigeButton1.enabled = false;
            prestigeButton2.enabled = false;
        }
    }

    private void UpdateExtrasOptionsButtonText()
    {
        
    }

    private void activateExtrasOptions()
    {
        
    }

    private void activateOptionsMenu()
    {
        
    }

    #region Delayed Game start
    public IEnumerator startGameWithoutTutorial() {
        // Waits until Update has seen loading finish and setContinue has been called; unlike
        // endTutroailStartGame this path has no gameStarted check before startGame.
        while (isLoading || !canContinue)
        {
            yield return null;
        }
        currentAM.loadAdvert();
        // The camera moves before startGame so the gnome line in screen space is taken from the
        // main view.
        moveCamToMain();
        startGame();
    }

    public void moveCamToMain()
    {
        // Keeps the camera's current z and copies only x and y from camPos, unlike
        // endTutroailStartGame.
        Camera.main.transform.position = new Vector3(camPos.position.x, camPos.position.y, Camera.main.transform.position.z);
        if (!tapToContinue)
        {
            tapToContinue = true;
        }
    }

    IEnumerator slideCam()
    {
        float timer = 0;
        Vector3 camStart = Camera.main.transform.position;
        while (timer < 0.25f)
        {
            timer += Time.deltaTime * 4;
            Camera.main.transform.position = Vector3.Lerp(camStart, camPos.position, timer);
            yield return null;
        }
        Camera.main.transform.position = camPos.position;
        if (!tapToContinue)
        {
            tapToContinue = true;
        }
    }

    public void setContinue()
    {
        canContinue = true;
    }
    #endregion


    /// <summary>
    /// Value of a gnome carrying a block type, with the same base table as taps except that type 5
    /// and unknown types pay 0. It adds no tapPercentage, and the refinery and overall bonuses are
    /// worked out before the gnome boost, so the boost does not multiply them.
    /// </summary>
    public double getGnomeDirt(int block) {
        double newDirtAmount = 0;
        double tempSpecial = 0;

        switch (block)
        {
            case 0:
                newDirtAmount = dirtModifierPlusBase;
                break;
            case 1:
                newDirtAmount = dirtModifierPlusBase * 2;
                if (specialBoostActive)
                {
                    tempSpecial = newDirtAmount * 0.5f;
                    newDirtAmount += tempSpecial;
                }
                break;
            case 2:
                newDirtAmount = dirtModifierPlusBase * 4;
                if (specialBoostActive)
                {
                    tempSpecial = newDirtAmount * 0.5f;
                    newDirtAmount += tempSpecial;
                }
                break;
            case 3:
                newDirtAmount = dirtModifierPlusBase * 6;
                if (specialBoostActive)
                {
                    tempSpecial = newDirtAmount * 0.5f;
                    newDirtAmount += tempSpecial;
                }
                break;
            case 4:
                newDirtAmount = dirtModifierPlusBase * 11;
                if (specialBoostActive)
                {
                    tempSpecial = newDirtAmount * 0.5f;
                    newDirtAmount += tempSpecial;
                }
                break;
            case 6:
                newDirtAmount = dirtModifierPlusBase * 101;
                if (specialBoostActive)
                {
                    tempSpecial = newDirtAmount * 0.5f;
                    newDirtAmount += tempSpecial;
                }
                break;
            default:
                break;
        }
        // Add percentage increase from landDirtmodifier (land)
        if (landDirtModifier > 0)
        {
            double landModifier = newDirtAmount * landDirtModifier;
            newDirtAmount += landModifier;
        }

        // Get percentages
        double rPercent = newDirtAmount * (refineryPercentage - 1);
        double oPercent = newDirtAmount * (overallPercentage - 1);

        // Gnome Boost
        if (gnomeBoostActive)
        {
            // Random.Range(0, 100) returns 0 to 99, so 90 to 99 pass: a one in ten chance to add
            // ten times the value, making it 11 times.
            if (Random.Range(0, 100) > 89)
            {
                double tempGnomeWorth = newDirtAmount * 10;
                newDirtAmount += tempGnomeWorth;
            }
        }


        // +'s to prestige
        newDirtAmount += rPercent;
        newDirtAmount += oPercent;

        // Multiplier
        double multi = newDirtAmount * tapMultiplierValue;
        // Example: type 1 at 6 per block gives 12 and refineryPercentage 1.1 a bonus of about 1.2;
        // a gnome boost hit makes 132, the bonus brings 133.2, no multiplier adds nothing and
        // double dirt returns 266.4.
        newDirtAmount += multi;

        // Double if double
        if (doubleDirt)
        {
            newDirtAmount *= 2;
        }
        return newDirtAmount;
    }

    /// <summary>
    /// Mine Method
    /// </summary>
    private void mineBlock()
    {
        // Every tap plays the dig animation and counts toward tapCount and the save data, even
        // taps that do not finish a block.
        doCharacterAnim();
        tapCount += 1;
        currentSaveLoad.currentSaveDirtTwo.tapCount = tapCount;
        setTapCount();
        double newDirtAmount = 0;

        // 3 taps per block
        if (!click1 && !click2)
        {
            currentBlockProgress += 1;
            // The third tap finishes a block; only then is it valued, removed and credited.
            if (currentBlockProgress == 3)
            {
                currentBlockProgress = 0;
                
                // Get dirt from block mined
                newDirtAmount = getTappedDirt();
                // getTappedDirt has already read the block that deleteBlock now removes.
                deleteBlock();


                // Add percentage increase from landDirtmodifier (land)
                if (landDirtModifier > 0)
                {
                    double landModifier = newDirtAmount * landDirtModifier;
                    newDirtAmount += landModifier;
                }

                // Get percentages
                double tPercent = newDirtAmount * (tapPercentage - 1);
                double fPercent = newDirtAmount * (refineryPercentage - 1);
                double oPercent = newDirtAmount * (overallPercentage - 1);
                newDirtAmount += tPercent;
                newDirtAmount += fPercent;
                newDirtAmount += oPercent;

                // Double if double
                if (doubleDirt)
                {
                    // Every tap branch applies factors in this order: land, then tap, refinery and
                    // overall bonuses, then double dirt, then the streak multiplier. Example: 10
                    // dirt in land 1 gives 15, tapPercentage 1.2 makes 18, double dirt 36, and a
                    // 0.4 multiplier 50.4.
                    newDirtAmount *= 2;
                }

                // Multiplier
                double multi = newDirtAmount * tapMultiplierValue;
                newDirtAmount += multi;

                // overallDirt must rise before UpdateProgressBar reads it for a land change.
                overallDirt += newDirtAmount;
                UpdateProgressBar();
                dirt += newDirtAmount;

                setDirtText(true);
                announceDiggerDirt(newDirtAmount);

            }
        }
        // 2 taps per block
        else if (click1 && !click2)
        {
            currentBlockProgress += 1;
            // Same flow on a two-tap count; addBlockPerTap zeroes the count when the mode changes
            // because this test is exact.
            if (currentBlockProgress == 2)
            {
                currentBlockProgress = 0;

                // Get dirt from block mined
                newDirtAmount = getTappedDirt();
                deleteBlock();

                // Add percentage increase from landDirtmodifier (land)
                if (landDirtModifier > 0)
                {
                    double landModifier = newDirtAmount * landDirtModifier;
                    newDirtAmount += landModifier;
                }

                // Get percentages
                double tPercent = newDirtAmount * (tapPercentage - 1);
                double fPercent = newDirtAmount * (refineryPercentage - 1);
                double oPercent = newDirtAmount * (overallPercentage - 1);

                // +'s to prestige
                newDirtAmount += tPercent;
                newDirtAmount += fPercent;
                newDirtAmount += oPercent;

                // Double if double
                if (doubleDirt)
                {
                    newDirtAmount *= 2;
                }

                // Multiplier
                double multi = newDirtAmount * tapMultiplierValue;
                newDirtAmount += multi;

                overallDirt += newDirtAmount;
                UpdateProgressBar();
                dirt += newDirtAmount;

                setDirtText(true);
                announceDiggerDirt(newDirtAmount);
            }
        }
        // Many blocks
        else if (click1 && click2)
        {
            // One tap removes clickModifier blocks, each valued at the current index before it is
            // removed; if the tap reaches block 322, deleteBlock resets the index and the rest are
            // read from index 0 on.
            if (clickModifier <= maxBlocks)
            {
                for (int i = 0; i < clickModifier; i++)
                {
                    newDirtAmount += getTappedDirt();
                    deleteBlock();
                }

                // Add percentage increase from landDirtmodifier (land)
                if (landDirtModifier > 0)
                {
                    double landModifier = newDirtAmount * landDirtModifier;
                    newDirtAmount += landModifier;
                }


                // Get percentages
                double tPercent = newDirtAmount * (tapPercentage - 1);
                double fPercent = newDirtAmount * (refineryPercentage - 1);
                double oPercent = newDirtAmount * (overallPercentage - 1);

                // +'s
                newDirtAmount += tPercent;
                newDirtAmount += fPercent;
                newDirtAmount += oPercent;

                // Double if double
                if (doubleDirt)
                {
                    newDirtAmount *= 2;
                }

                // Multiplier
                double multi = newDirtAmount * tapMultiplierValue;
                newDirtAmount += multi;

                overallDirt += newDirtAmount;
                UpdateProgressBar();
                dirt += newDirtAmount;

                setDirtText(true);
                announceDiggerDirt(newDirtAmount);
            }
            else
            {
                // Only maxBlocks blocks are really removed and the remaining clickModifier -
                // maxBlocks are valued by getTappedDirtOverNinety; clickModifier 150 with
                // maxBlocks 132 removes 132 and simulates 18.
                for (int i = 0; i < maxBlocks; i++)
                {
                    newDirtAmount += getTappedDirt();
                    deleteBlock();
                }

                // Do rest of blocks beyond 90
                newDirtAmount += getTappedDirtOverNinety();
                // The save copy of overallBlocks only picks up these simulated blocks at the next
                // deleteBlock.
                overallBlocks += (clickModifier - maxBlocks);
                setOverallBlocks();


                // Add percentage increase from landDirtmodifier (land)
                if (landDirtModifier > 0)
                {
                    double landModifier = newDirtAmount * landDirtModifier;
                    newDirtAmount += landModifier;
                }

                // Get percentages
                double tPercent = newDirtAmount * (tapPercentage - 1);
                double fPercent = newDirtAmount * (refineryPercentage - 1);
                double oPercent = newDirtAmount * (overallPercentage - 1);

                // +'s
                newDirtAmount += tPercent;
                newDirtAmount += fPercent;
                newDirtAmount += oPercent;

                // Double if double
                if (doubleDirt)
                {
                    newDirtAmount *= 2;
                }

                // Multiplier
                double multi = newDirtAmount * tapMultiplierValue;
                newDirtAmount += multi;

                overallDirt += newDirtAmount;
                UpdateProgressBar();
                dirt += newDirtAmount;

                setDirtText(true);
                announceDiggerDirt(newDirtAmount);
            }

            
        }
    }
    #region Mining Methods

    /// <summary>
    /// Get the current dirt amount from what type of block is being tapped (including gnomes)
    /// </summary>
    private double getTappedDirt()
    {
        // Same table and rules as getDirtAmountDigger; it returns the raw block value, and
        // mineBlock applies land, bonus, double and multiplier factors to the summed total.
        double temp = 0;
        double tempSpecial = 0;

        // Normal tap
        if (currentSpecialBoost == 0)
        {
            switch (currentGround[currentGroundProgress].currentType)
            {
                case 0:
                    temp = dirtModifierPlusBase;
                    break;
                case 1:
                    temp = dirtModifierPlusBase * 2;
                    if (specialBoostActive)
                    {
                        tempSpecial = temp * 0.5f;
                        temp += tempSpecial;
                    }
                    break;
                case 2:
                    temp = dirtModifierPlusBase * 4;
                    if (specialBoostActive)
                    {
                        tempSpecial = temp * 0.5f;
                        temp += tempSpecial;
                    }
                    break;
                case 3:
                    temp = dirtModifierPlusBase * 6;
                    if (specialBoostActive)
                    {
                        tempSpecial = temp * 0.5f;
                        temp += tempSpecial;
                    }
                    break;
                case 4:
                    temp = dirtModifierPlusBase * 11;
                    if (specialBoostActive)
                    {
                        tempSpecial = temp * 0.5f;
                        temp += tempSpecial;
                    }
                    break;
                case 5:
                    addGnomes(1);
                    temp = dirtModifierPlusBase;
                    if (specialBoostActive)
                    {
                        tempSpecial = temp * 0.5f;
                        temp += tempSpecial;
                    }
                    break;
                case 6:
                    temp = dirtModifierPlusBase * 101;
                    if (specialBoostActive)
                    {
                        tempSpecial = temp * 0.5f;
                        temp += tempSpecial;
                    }
                    break;
                default:
                    break;
            }
        }
        // Pit boost
        else if (currentSpecialBoost == 1)
        {
            temp = dirtModifierPlusBase * 4;
            if (specialBoostActive)
            {
                tempSpecial = temp * 0.5f;
                temp += tempSpecial;
            }
        }
        // Mother lode
        else if (currentSpecialBoost == 2)
        {
            temp = dirtModifierPlusBase * 6;
            if (specialBoostActive)
            {
                tempSpecial = temp * 0.5f;
                temp += tempSpecial;
            }
        }
        // Core orb
        else if (currentSpecialBoost == 3)
        {
            temp = dirtModifierPlusBase * 11;
            if (specialBoostActive)
            {
                tempSpecial = temp * 0.5f;
                temp += tempSpecial;
            }
        }
        // God orb
        else if (currentSpecialBoost == 4)
        {
            temp = dirtModifierPlusBase * 101;
            if (specialBoostActive)
            {
                tempSpecial = temp * 0.5f;
                temp += tempSpecial;
            }
        }
        return temp;
    }

    /// <summary>
    /// Calculate the rest of the blocks over 90
    /// This prevents lag with autodigging a lot
    /// Uses Random
    /// </summary>
    private double getTappedDirtOverNinety()
    {
        double holdingTotal = 0;
        double blockDirt = 0;
        double tempSpecial = 0;
        // Tap blocks beyond maxBlocks, valued with the same rolls as calculateOverNinety,
        // including the even split between type 3 and a gnome block.
        int remainder = clickModifier - maxBlocks;
        // Compared with a 0 to 99 roll using <=, so a value of 25 passes on rolls 0 to 25.
        float percent = currentGenerator.getForeman();

        for (int i = 1; i <= remainder; i++)
        {
            tempSpecial = 0;
            if (Random.Range(0, 100) <= percent)
            {
                int block = Random.Range(0, 100);
                if (block >= 39)
                {
                    block = 1;
                }
                else if (block >= 19)
                {
                    block = 2;
                }
                else if (block >= 6)
                {
                    int silverOrGnome = Random.Range(0, 2);
                    if (silverOrGnome == 0)
                    {
                        block = 3;
                    }
                    else
                    {
                        block = 5;
                    }
                }
                else if (block >= 2)
                {
                    block = 6;
                }
                else
                {
                    block = 4;
                }

                // Normal upgrades

                if (currentSpecialBoost == 0)
                {
                    switch (block)
                    {
                        case 0:
                            blockDirt = dirtModifierPlusBase;
                            break;
                        case 1:
                            blockDirt = dirtModifierPlusBase * 2;
                            if (specialBoostActive)
                            {
                                tempSpecial = blockDirt * 0.5f;
                                blockDirt += tempSpecial;
                            }
                            break;
                        case 2:
                            blockDirt = dirtModifierPlusBase * 4;
                            if (specialBoostActive)
                            {
                                tempSpecial = blockDirt * 0.5f;
                                blockDirt += tempSpecial;
                            }
                            break;
                        case 3:
                            blockDirt = dirtModifierPlusBase * 6;
                            if (specialBoostActive)
                            {
                                tempSpecial = blockDirt * 0.5f;
                                blockDirt += tempSpecial;
                            }
                            break;
                        case 4:
                            blockDirt = dirtModifierPlusBase * 11;
                            if (specialBoostActive)
                            {
                                tempSpecial = blockDirt * 0.5f;
                                blockDirt += tempSpecial;
                            }
                            break;
                        case 5:
                            addGnomes(1);
                            blockDirt = dirtModifierPlusBase;
                            if (specialBoostActive)
                            {
                                tempSpecial = blockDirt * 0.5f;
                                blockDirt += tempSpecial;
                            }
                            break;
                        case 6:
                            blockDirt = dirtModifierPlusBase * 101;
                            if (specialBoostActive)
                            {
                                tempSpecial = blockDirt * 0.5f;
                                blockDirt += tempSpecial;
                            }
                            break;
                        default:
                            break;
                    }
                }
                else if (currentSpecialBoost == 1)
                {
                    blockDirt = dirtModifierPlusBase * 4;
                    if (specialBoostActive)
                    {
                        tempSpecial = blockDirt * 0.5f;
                        blockDirt += tempSpecial;
                    }
                }
                // Mother lode
                else if (currentSpecialBoost == 2)
                {
                    blockDirt = dirtModifierPlusBase * 6;
                    if (specialBoostActive)
                    {
                        tempSpecial = blockDirt * 0.5f;
                        blockDirt += tempSpecial;
                    }
                }
                // Core orb
                else if (currentSpecialBoost == 3)
                {
                    blockDirt = dirtModifierPlusBase * 11;
                    if (specialBoostActive)
                    {
                        tempSpecial = blockDirt * 0.5f;
                        blockDirt += tempSpecial;
                    }
                }
                // God orb
                else if (currentSpecialBoost == 4)
                {
                    blockDirt = dirtModifierPlusBase * 101;
                    if (specialBoostActive)
                    {
                        tempSpecial = blockDirt * 0.5f;
                        blockDirt += tempSpecial;
                    }
                }
            }
            else
            {
                blockDirt = dirtModifierPlusBase;
            }
            holdingTotal += blockDirt;
        }
        return holdingTotal;
    }

    /// <summary>
    /// Delete Blocks + clean object
    /// Save Block stats / Dirt
    /// </summary>
    private void deleteBlock()
    {
        // Get the block
        Change_Block_Events block = currentGround[currentGroundProgress];

        // Add one to blocks mined, update stat visual
        overallBlocks += 1; 
        // The block is counted and saved at once. Its dirt is credited by the caller after this
        // method returns, so the dirt saved at the end here does not yet include that block's gain
        // until the next deleteBlock.
        currentSaveLoad.currentSaveDirtTwo.overallBlocks = overallBlocks;
        setOverallBlocks();

        // Hide the block from visuals
        block.hideBlock();

        // Move character
        character.transform.position = new Vector3(block.transform.position.x + 0.12f, block.transform.position.y, 0);

        // Move character to other side
        if (currentGroundProgress != 0 && currentGroundProgress % 14 == 0)
        {
            // The turn happens while removing index 14, 28 and so on; the 322 blocks make 23 runs
            // of 14.
            character.transform.Rotate(new Vector3(0, 180, 0));
        }

        // Alter render below dirt if currentGroundProgress is 0 (fake hide)
        // Hacky, limited unity
        if (currentGroundProgress == 0)
        {
            // At index 0 every character sprite is sent to sorting order -5 so it is drawn behind
            // the ground while it digs; all return to order 1 when the ground is finished.
            characterRenderer.sortingOrder = -5;
            characterRenderer2.sortingOrder = -5;
            characterRenderer3.sortingOrder = -5;
            characterRenderer4.sortingOrder = -5;
            characterRenderer5.sortingOrder = -5;
            moonMan.sortingOrder = -5; // not default
            sunMan.sortingOrder = -5; // not default
            waterMan.sortingOrder = -5; // not default
            dirtMan.sortingOrder = -5; // not default
        }

        // Increase gound progress
        currentGroundProgress += 1;

        // Allow new ground
        if (currentGroundProgress == 322)
        {
            // Move character back to start
            character.transform.position = startPos;
            // Pop character up
            characterRenderer.sortingOrder = 1;
            characterRenderer2.sortingOrder = 1;
            characterRenderer3.sortingOrder = 1;
            characterRenderer4.sortingOrder = 1;
            characterRenderer5.sortingOrder = 1;
            moonMan.sortingOrder = 1;
            sunMan.sortingOrder = 1;
            waterMan.sortingOrder = 1;
            dirtMan.sortingOrder = 1;

            // Reset ground progress to 0
            currentGroundProgress = 0;

            // Called after the index and character are reset; it raises fullMinesMined before the
            // save copy below is written.
            getNewGround();

            // Save minecount
            currentSaveLoad.currentSaveDirtTwo.fullMinesMined = fullMinesMined;
        }

        // Save dirt count
        currentSaveLoad.currentSaveDirtTwo.dirtAmount = dirt;
    }
    #endregion

    #endregion

    #region Gnomes [Object Pooling]
    /// <summary>
    /// Gnome Spawn stuff
    /// </summary>
    private void createGnomePool()
    {
        // Makes 15 objects of each of the three normal gnome types and 20 super gnomes at (0, 5,
        // 0); the wrap limits 14 and 19 in spawnGnomes depend on these counts.
        GameObject temp = null;
        Vector3 pos = new Vector3(0, 5, 0);
        for (int i = 0; i < 15; i++)
        {
            temp = Instantiate(gnomeObj1, pos, Quaternion.identity);
            gnomePool1.Add(temp);
        }
        for (int i = 0; i < 15; i++)
        {
            temp = Instantiate(gnomeObj2, pos, Quaternion.identity);
            gnomePool2.Add(temp);
        }
        for (int i = 0; i < 15; i++)
        {
            temp = Instantiate(gnomeObj3, pos, Quaternion.identity);
            gnomePool3.Add(temp);
        }

        for (int i = 0; i < 20; i++)
        {
            temp = Instantiate(gnomeSuper, pos, Quaternion.identity);
            gnomePool4.Add(temp);
        }
    }

    IEnumerator gnomeCooldown()
    {
        float timer = 0;
        // Every 1.5 seconds it tries a spawn and then starts a fresh copy of itself, so the cycle
        // never ends on its own.
        while (timer < 1.5f)
        {
            timer += Time.deltaTime;
            yield return null;
        }
        spawnGnomes();
        StartCoroutine(gnomeCooldown());
    }

    private void addGnomes(int toAdd)
    {
        gnomeCount += toAdd;
    }

    private void spawnGnomes()
    {
        // All gnome blocks found since the last attempt leave as one gnome carrying the whole
        // count, then the count is cleared; three gnome blocks in one cooldown give one gnome with
        // a count of 3.
        if (gnomeCount > 0)
        {
            GameObject gnomeObj = null;
            // With 14 or more blocks per tap the super pool is used, spawned 0.15 units higher and
            // flagged true; otherwise one of the three normal pools is picked at random with equal
            // odds.
            if (clickModifier >= 14)
            {
                // Pools are used round-robin, so an object still active from an earlier spawn is
                // reused and moved back to the spawn point.
                gnomeObj = gnomePool4[gnomePool4Count];
                gnomeObj.SetActive(true);
                gnomeObj.transform.position = gnomeSpawn.position + new Vector3(0, 0.15f, 0);
                gnomeObj.GetComponent<GnomeMovement>().setGnome(true, gnomeCount);
                if (gnomePool4Count + 1 > 19)
                {
                    gnomePool4Count = 0;
                }
                else
                {
                    gnomePool4Count += 1;
                }
            }
            else
            {
                int type = Random.Range(0, 3);
                switch (type)
                {
                    case 0:
                        gnomeObj = gnomePool1[gnomePool1Count];
                        gnomeObj.SetActive(true);
                        gnomeObj.transform.position = gnomeSpawn.position;
                        gnomeObj.GetComponent<GnomeMovement>().setGnome(false, gnomeCount);
                        if (gnomePool1Count + 1 > 14)
                        {
                            gnomePool1Count = 0;
                        }
                        else
                        {
                            gnomePool1Count += 1;
                        }
                        break;
                    case 1:
                        gnomeObj = gnomePool2[gnomePool2Count];
                        gnomeObj.SetActive(true);
                        gnomeObj.transform.position = gnomeSpawn.position;
                        gnomeObj.GetComponent<GnomeMovement>().setGnome(false, gnomeCount);
                        if (gnomePool2Count + 1 > 14)
                        {
                            gnomePool2Count = 0;
                        }
                        else
                        {
                            gnomePool2Count += 1;
                        }
                        break;
                    case 2:
                        gnomeObj = gnomePool3[gnomePool3Count];
                        gnomeObj.SetActive(true);
                        gnomeObj.transform.position = gnomeSpawn.position;
                        gnomeObj.GetComponent<GnomeMovement>().setGnome(false, gnomeCount);
                        if (gnomePool3Count + 1 > 14)
                        {
                            gnomePool3Count = 0;
                        }
                        else
                        {
                            gnomePool3Count += 1;
                        }
                        break;
                }
            }
            
            gnomeCount = 0;
        }
    }
    #endregion

    /// <summary>
    /// If at end of mining get new ground
    /// Increase minecount stat
    /// </summary>
    private void getNewGround()
    {
        // Asks the generator for new ground and counts one full mine.
        currentGenerator.setNewGround();
        fullMinesMined += 1;
        setFullMinesCount();
    }

    #region AddRemoveDirt
    /// <summary>
    /// Lowers only dirt, so spending never undoes land progress; the text refreshes without a drop
    /// effect.
    /// </summary>
    public void removeDirt(double amount)
    {
        dirt -= amount;
        setDirtText(false);
    }

    /// <summary>
    /// Counts toward overallDirt and land progress but shows no drop effect; an amount of 0 is
    /// ignored.
    /// </summary>
    public void addDirtNoDrop(double amount)
    {
        if (amount != 0)
        {
            overallDirt += amount;
            UpdateProgressBar();
            dirt += amount;
            setDirtText(false);
        }
    }

    public void addDirt(double amount)
    {
        if (amount != 0)
        {
            overallDirt += amount;
            UpdateProgressBar();
            dirt += amount;
            setDirtText(true);
        }
    }

    /// <summary>
    /// Raises spendable dirt only; overallDirt and the progress bar are left alone.
    /// </summary>
    public void addDirtNoProgress(double amount)
    {
        if (amount != 0)
        {
            dirt += amount;
            setDirtText(true);
        }
    }
    #endregion

    #region DirtVisuals
    /// <summary>
    /// Simplification TextMesh string method
    /// Hooked to Dirt Drop script
    /// </summary>
    private void setDirtText(bool drop)
    {
        // Same tiers as getDirtAsStringForAnnounce with " Dirt" added, but with no thousands tier:
        // below a million the full number prints with the current culture's group separators,
        // whole values with no decimals and others with two, so 2500 shows 2,500 Dirt and 1234567
        // shows 1.23m Dirt. It always ends by updating the piles with lots false.
        if (dirt >= 1e+100)
        {
            dirtCounter.text = (dirt / 1e+100).ToString("n2") + "g Dirt";
        }
        else if (dirt >= 1e+99)
        {
            dirtCounter.text = (dirt / 1e+99).ToString("n2") + "ddv Dirt";
        }
        else if (dirt >= 1e+93)
        {
            dirtCounter.text = (dirt / 1e+93).ToString("n2") + "dv Dirt";
        }
        else if (dirt >= 1e+87)
        {
            dirtCounter.text = (dirt / 1e+87).ToString("n2") + "ov Dirt";
        }
        else if (dirt >= 1e+81)
        {
            dirtCounter.text = (dirt / 1e+81).ToString("n2") + "sv Dirt";
        }
        else if (dirt >= 1e+75)
        {
            dirtCounter.text = (dirt / 1e+75).ToString("n2") + "qv Dirt";
        }
        else if (dirt >= 1e+69)
        {
            dirtCounter.text = (dirt / 1e+69).ToString("n2") + "mv Dirt";
        }
        else if (dirt >= 1e+63)
        {
            dirtCounter.text = (dirt / 1e+63).ToString("n2") + "v Dirt";
        }
        else if (dirt >= 1e+60)
        {
            dirtCounter.text = (dirt / 1e+60).ToString("F2") + "nd Dirt";
        }
        else if (dirt >= 1e+57)
        {
            dirtCounter.text = (dirt / 1e+57).ToString("F2") + "od Dirt";
        }
        else if (dirt >= 1e+54)
        {
            dirtCounter.text = (dirt / 1e+54).ToString("F2") + "spd Dirt";
        }
        else if (dirt >= 1e+51)
        {
            dirtCounter.text = (dirt / 1e+51).ToString("F2") + "sd Dirt";
        }
        else if (dirt >= 1e+48)
        {
            dirtCounter.text = (dirt / 1e+48).ToString("F2") + "qnd Dirt";
        }
        else if (dirt >= 1e+45)
        {
            dirtCounter.text = (dirt / 1e+45).ToString("F2") + "qd Dirt";
        }
        else if (dirt >= 1e+42)
        {
            dirtCounter.text = (dirt / 1e+42).ToString("F2") + "td Dirt";
        }
        else if (dirt >= 1e+39)
        {
            dirtCounter.text = (dirt / 1e+39).ToString("F2") + "dd Dirt";
        }
        else if (dirt >= 1e+36)
        {
            dirtCounter.text = (dirt / 1e+36).ToString("F2") + "ud Dirt";
        }
        else if (dirt >= 1e+33)
        {
            dirtCounter.text = (dirt / 1e+33).ToString("F2") + "d Dirt";
        }
        else if (dirt >= 1e+30)
        {
            dirtCounter.text = (dirt / 1e+30).ToString("F2") + "n Dirt";
        }
        else if (dirt >= 1e+27)
        {
            dirtCounter.text = (dirt / 1e+27).ToString("F2") + "oct Dirt";
        }
        else if (dirt >= 1e+24)
        {
            dirtCounter.text = (dirt / 1e+24).ToString("F2") + "spt Dirt";
        }
        else if (dirt >= 1e+21)
        {
            dirtCounter.text = (dirt / 1e+21).ToString("F2") + "s Dirt";
        }
        else if (dirt >= 1000000000000000000)
        {
            dirtCounter.text = (dirt / 1000000000000000000).ToString("F2") + "qnt Dirt";
        }
        else if (dirt >= 1000000000000000)
        {
            dirtCounter.text = (dirt / 1000000000000000).ToString("F2") + "q Dirt";
        }
        else if (dirt >= 1000000000000)
        {
            dirtCounter.text = (dirt / 1000000000000).ToString("F2") + "t Dirt";
        }
        else if (dirt >= 1000000000)
        {
            dirtCounter.text = (dirt / 1000000000).ToString("F2") + "b Dirt";
        }
        else if (dirt >= 1000000)
        {
            dirtCounter.text = (dirt / 1000000).ToString("F2") + "m Dirt";
        }
        else if (dirt % 1 == 0)
        {
            dirtCounter.text = dirt.ToString("n0") + " Dirt"; // Keeps it clean
        }
        else
        {
            dirtCounter.text = dirt.ToString("n2") + " Dirt";
        }
        
        updateVisualDirt(drop, false);
    }

    /// <summary>
    /// Each bracket sets all ten pile objects, so the result never depends on the previous state.
    /// With drop true it plays dd1 for dirt below 1e9 and dd2 from 1e9 up, using dropLots instead
    /// of drop when lots is true.
    /// </summary>
    public void updateVisualDirt(bool drop, bool lots)
    {

        // Negative dirt also lands in this first bracket.
        if (dirt < 10)
        {
            dirt1.SetActive(true);
            dirt2.SetActive(false);
            dirt3.SetActive(false);
            dirt4.SetActive(false);
            dirt5.SetActive(false);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                if (!lots)
                {
                    dd1.drop();
                }
                else
                {
                    dd1.dropLots();
                }
            }
        }
        else if (dirt < 1000)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(true);
            dirt3.SetActive(false);
            dirt4.SetActive(false);
            dirt5.SetActive(false);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                if (!lots)
                {
                    dd1.drop();
                }
                else
                {
                    dd1.dropLots();
                }
            }
        }
        else if (dirt < 100000)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(false);
            dirt5.SetActive(false);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                if (!lots)
                {
                    dd1.drop();
                }
                else
                {
                    dd1.dropLots();
                }
            }
        }
        else if (dirt < 1000000)
        {
            // From 1e5 up dirt3 stays on and more piles join it: dirt4 from 1e5, dirt5 from 1e6
            // and dirt6 from 1e9.
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(false);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                if (!lots)
                {
                    dd1.drop();
                }
                else
                {
                    dd1.dropLots();
                }
            }
        }
        else if (dirt < 1000000000)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                if (!lots)
                {
                    dd1.drop();
                }
                else
                {
                    dd1.dropLots();
                }
            }
        }
        else if (dirt < 1000000000000)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(true);
            dirt7.SetActive(false);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                if (!lots)
                {
                    dd2.drop();
                }
                else
                {
                    dd2.dropLots();
                }
            }
        }
        else if (dirt < 1000000000000000)
        {
            // dirt6 is swapped for dirt7 in this bracket and dirt7 for dirt8 in the next, while
            // dirt3 to dirt5 stay on.
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(false);
            dirt7.SetActive(true);
            dirt8.SetActive(false);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                if (!lots)
                {
                    dd2.drop();
                }
                else
                {
                    dd2.dropLots();
                }
            }
        }
        else if (dirt < 1000000000000000000)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(true);
            dirt9.SetActive(false);
            dirt10.SetActive(false);
            if (drop)
            {
                if (!lots)
                {
                    dd2.drop();
                }
                else
                {
                    dd2.dropLots();
                }
            }
        }
        else if (dirt < 1e+21)
        {
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(true);
            dirt9.SetActive(true);
            dirt10.SetActive(false);
            if (drop)
            {
                if (!lots)
                {
                    dd2.drop();
                }
                else
                {
                    dd2.dropLots();
                }
            }
        }
        else if (dirt < 1e+24)
        {
            // From 1e21 up this bracket and the final one set the same objects.
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(true);
            dirt9.SetActive(true);
            dirt10.SetActive(true);
            if (drop)
            {
                if (!lots)
                {
                    dd2.drop();
                }
                else
                {
                    dd2.dropLots();
                }
            }
        }
        else // Last 10rd+
        {
            dirt1.SetActive(false);
            dirt2.SetActive(false);
            dirt3.SetActive(true);
            dirt4.SetActive(true);
            dirt5.SetActive(true);
            dirt6.SetActive(false);
            dirt7.SetActive(false);
            dirt8.SetActive(true);
            dirt9.SetActive(true);
            dirt10.SetActive(true);
            if (drop)
            {
                if (!lots)
                {
                    dd2.drop();
                }
                else
                {
                    dd2.dropLots();
                }
            }
        }
    }
    #endregion
}
