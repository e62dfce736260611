/*
 * Defers one of four scene transitions until the game is ready. Each public entry sets the
 * transistioning flag and starts waitForGame with a land code. While the flag is set, further
 * requests are dropped, not queued. The flag clears as soon as the chosen Start method returns,
 * not when its animation ends.
 */
using UnityEngine;
using System.Collections;

public class Transition_Controller : MonoBehaviour
{
    public Game_Controller currentGC;

    public Moon_Transition currentMT;
    public UnderWater_Transition currentUT;
    public Sun_Transition currentST;
    public Dimension_Transition currentDT;

    public Notification_Panel currentNP;
    public Announcement_Panel currentAP;

    bool transistioning;

    public void trasitionMoon()
    {
        if (!transistioning)
        {
            transistioning = true;
            StartCoroutine(waitForGame(0));
        }
    }

    public void transitionUnderwater()
    {
        if (!transistioning)
        {
            transistioning = true;
            StartCoroutine(waitForGame(1));
        }
    }

    public void transitionSun()
    {
        if (!transistioning)
        {
            transistioning = true;
            StartCoroutine(waitForGame(2));
        }
    }

    public void transisionDirtDimension()
    {
        if (!transistioning)
        {
            transistioning = true;
            StartCoroutine(waitForGame(3));
        }
    }

    /// <summary>
    /// Codes 0 to 3 pick moon, underwater, sun and dirt dimension; any other code starts nothing
    /// and only clears the flag.
    /// </summary>
    IEnumerator waitForGame(int land)
    {
        // Polls once per frame until tapToContinue is set and both panel queues are empty.
        while (!currentGC.tapToContinue || (currentNP.notificationQueue.Count > 0 || currentAP.announceQueue.Count > 0))
        {
            yield return null;
        }

        switch (land)
        {
            case 0:
                currentMT.StartMoon();
                break;
            case 1:
                currentUT.StartUnderwater();
                break;
            case 2:
                currentST.StartSun();
                break;
            case 3:
                currentDT.StartDimension();
                break;
        }

        transistioning = false;

    }
}
