using UnityEngine;

/// <summary>
/// Starts the tutorial step by step and ends it
/// </summary>
public class Tutorial : MonoBehaviour
{
    // the position of the center digger
    public Transform mainSpawn;

    // a reference to the admob manager script
    public Admob_Manager currentAM;

    // the transform spawn of the tutorial animations
    public Transform tutorialSpawn1;

    // the animations for the tutorial
    public GameObject tutorial1Animation;
    private GameObject currentTut1;

    public GameObject currentTut2;

    public GameObject tutorial3Animation;
    private GameObject currentTut3;

    public GameObject tutorial5Animation;
    private GameObject currentTut5;

    // a reference to the sound manager. Used to play sound when tutorial step switches
    private Sound soundManager;

    // a reference to the game controller
    public Game_Controller currentGC;
   
    // a reference to the four dot boarders at the bottom of the in-game tutorial
    public Renderer dot1;
    public Renderer dot2;
    public Renderer dot3;
    public Renderer dot5;

    // a reference to the main game canvas
    public Canvas mainGameCanvas;

    // a refernce to the tutorial canvas
    public GameObject tutorialCanvas;

    // a reference to the current tutorial text step on the top right corner of the tutorial
    public TextMesh currentTutorialTextStep;

    // monobehaviour
    void Start()
    {
        // The three animations are created once at the center spawn and moved between the center
        // and tutorialSpawn1 to show or hide them. Tutorial 2 is a scene object that is toggled
        // active instead.
        soundManager = Camera.main.GetComponent<Sound>();
        currentTut1 = Instantiate(tutorial1Animation, mainSpawn.position, Quaternion.identity);
        currentTut3 = Instantiate(tutorial3Animation, mainSpawn.position, Quaternion.identity);
        currentTut5 = Instantiate(tutorial5Animation, mainSpawn.position, Quaternion.identity);
    }

    public void setSkipButton()
    {
        if (currentGC.tapCount > 0)
        {
        }
    }

    // variable used when calling forward and backward, as methods will differ based on what step the
    // player is on
    private int currentTutorial;

    /// <summary>
    /// Move forward to the next tutorial animation
    /// </summary>
    public void forward()
    {
        // currentTutorial takes the values 0, 1, 2 and 4. The fourth step is stored as 4, matching
        // setTutorial5, so the switches here go straight from 2 to 4.
        switch (currentTutorial)
        {
            case (0):

                dot1.enabled = false;
                dot2.enabled = true;
                soundManager.playTutorialArrow();
                // Each step stops the old animation and parks it at the center before starting the
                // next one.
                currentTut1.GetComponent<Tutorial1>().stopTutorial1();
                currentTut1.transform.position = mainSpawn.position;
                currentTut2.SetActive(true);
                // setTutorial2 updates currentTutorial. Every branch must call a setTutorialN
                // method, or the next press will repeat the same case.
                setTutorial2();
                currentTutorialTextStep.text = "Tutorial Step 2/4";

                break;

            case (1):

                dot2.enabled = false;
                dot3.enabled = true;
                soundManager.playTutorialArrow();
                currentTut2.GetComponent<Tutorial2>().stopTutorial2();
                setTutorial3();
                currentTutorialTextStep.text = "Tutorial Step 3/4";

                break;

            case (2):

                dot3.enabled = false;
                dot5.enabled = true;
                soundManager.playTutorialArrow();
                currentTut3.GetComponent<Tutorial3>().stopTutorial3();
                currentTut3.transform.position = mainSpawn.position;
                setTutorial5();
                currentTutorialTextStep.text = "Tutorial Step 4/4";

                break;
            // Pressing forward on the last step ends the tutorial.
            case (4):

                endTutorial();

                break;
        }
    }

    /// <summary>
    /// Move back to the last tutorial animation
    /// </summary>
    public void backward()
    {
        // On step 0 there is nothing to go back to, so the press does nothing.
        switch (currentTutorial)
        {
            case (1):

                dot2.enabled = false;
                dot1.enabled = true;
                soundManager.playTutorialArrow();
                currentTut2.GetComponent<Tutorial2>().stopTutorial2();
                setTutorial1();
                currentTutorialTextStep.text = "Tutorial Step 1/4";

                break;

            case (2):

                dot3.enabled = false;
                dot2.enabled = true;
                soundManager.playTutorialArrow();
                currentTut3.GetComponent<Tutorial3>().stopTutorial3();
                currentTut3.transform.position = mainSpawn.position;
                currentTut2.SetActive(true);
                setTutorial2();
                currentTutorialTextStep.text = "Tutorial Step 2/4";

                break;

            case (4):

                dot5.enabled = false;
                dot3.enabled = true;
                soundManager.playTutorialArrow();
                currentTut5.GetComponent<Tutorial5>().stopTutorial5();
                currentTut5.transform.position = mainSpawn.position;
                setTutorial3();
                currentTutorialTextStep.text = "Tutorial Step 3/4";

                break;
        }
    }

    public void endTutorial()
    {
        // Stops whichever animation is running and restores dot1, so the dots are reset for the
        // next run.
        switch (currentTutorial)
        {
            case (0):
                currentTut1.GetComponent<Tutorial1>().stopTutorial1();
                currentTut1.transform.position = mainSpawn.position;
                break;
            case (1):
                dot1.enabled = true;
                dot2.enabled = false;
                currentTut2.GetComponent<Tutorial2>().stopTutorial2();
                break;
            case (2):
                dot1.enabled = true;
                dot3.enabled = false;
                currentTut3.GetComponent<Tutorial3>().stopTutorial3();
                currentTut3.transform.position = mainSpawn.position;
                break;
            case (3):
            case (4):
                dot1.enabled = true;
                dot5.enabled = false;
                currentTut5.GetComponent<Tutorial5>().stopTutorial5();
                currentTut5.transform.position = mainSpawn.position;
                break;
        }

        // A stored value of 2 marks the tutorial as seen. The value is written only when it is not
        // already 2.
        if (PlayerPrefs.GetInt("tutorialFirstRun") != 2)
        {
            PlayerPrefs.SetInt("tutorialFirstRun", 2);
            PlayerPrefs.Save();
        }
        currentTutorialTextStep.text = "Tutorial Step 1/4";
        tutorialCanvas.SetActive(false);
        mainGameCanvas.enabled = true;
        // The tutorial canvas is hidden and the main canvas shown before control passes to the
        // game controller.
        currentGC.endTutroailStartGame();
    }

    /// <summary>
    /// Sets the tutorial to 1 and play the 1st animation
    /// </summary>
    public void setTutorial1()
    {
        // Calling this restarts the tutorial from step 1. The main canvas is hidden while the
        // tutorial is shown.
        tutorialCanvas.SetActive(true);
        mainGameCanvas.enabled = false;
        currentTutorial = 0;
        currentTut1.transform.position = tutorialSpawn1.position;
        currentTut1.GetComponent<Tutorial1>().startTutorial1();
    }

    /// <summary>
    /// Sets the tutorial to 2 and play the 1st animation
    /// </summary>
    public void setTutorial2()
    {
        currentTutorial = 1;
        currentTut2.GetComponent<Tutorial2>().startTutorial2();
    }

    /// <summary>
    /// Sets the tutorial to 3 and play the 1st animation
    /// </summary>
    public void setTutorial3()
    {
        currentTutorial = 2;
        currentTut3.transform.position = tutorialSpawn1.position;
        currentTut3.GetComponent<Tutorial3>().startTutorial3();
    }

    /// <summary>
    /// Sets the tutorial to 4 and play the 1st animation
    /// </summary>
    public void setTutorial5()
    {
        // The fourth step is stored as 4, not 3. forward, backward and endTutorial all switch on
        // this value.
        currentTutorial = 4;
        currentTut5.transform.position = tutorialSpawn1.position;
        currentTut5.GetComponent<Tutorial5>().startTutorial5();
    }
}
