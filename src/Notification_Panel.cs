/*
 * Shows queued notifications one at a time through an Animator integer named Move: 1 opens the
 * panel and 2 closes it. addTextToQueue appends a message and starts a coroutine that waits until
 * setCanNotify has been called, then shows the head of the queue if nothing is already showing.
 * closeNotify starts the close, and about one second later the head is removed and the next
 * message, if any, is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Notification_Panel : MonoBehaviour
{
    public Game_Controller currentGC;
    public Text currentNT;
    public Image currentNI;
    public Sprite diggerImage, defaultImage, mineImage;
    public struct notify
    {
        public string notifyText;
        /// <summary>
        /// 0 selects the default sprite, 1 the digger and 2 the mine; any other value keeps the
        /// previous sprite.
        /// </summary>
        public int notifyImage;
    }
    private bool notifying;
    public Animator currentAnimator;
    public List<notify> notificationQueue = new List<notify>();
    public bool canNotify;

    public void addTextToQueue(string s, int i)
    {
        notify tempNotify = new notify();
        tempNotify.notifyText = s;
        tempNotify.notifyImage = i;
        notificationQueue.Add(tempNotify);
        // Each call starts its own waiting coroutine. Once canNotify is set, the first coroutine
        // to run shows the head, and the rest see notifying set and stop.
        StartCoroutine(UpdateNotify());
    }

    public void setCanNotify()
    {
        canNotify = true;
    }

    private IEnumerator UpdateNotify()
    {
        while(!canNotify)
        {
            yield return null;
        }

        if (!notifying && notificationQueue.Count > 0)
        {
            notifying = true;
            doAnimation();
        }

    }

    private void doAnimation()
    {
        currentNT.text = notificationQueue[0].notifyText;
        switch (notificationQueue[0].notifyImage)
        {
            case 0:
                currentNI.sprite = defaultImage;
                break;
            case 1:
                currentNI.sprite = diggerImage;
                break;
            case 2:
                currentNI.sprite = mineImage;
                break;
        }
        currentAnimator.SetInteger("Move", 1);
    }

    /// <summary>
    /// Closes only a notification that is showing (Move 1), so a second press while it closes, or
    /// a press with none shown, removes nothing.
    /// </summary>
    public void closeNotify()
    {
        if (currentAnimator.GetInteger("Move") == 1)
        {
            StartCoroutine(doCloseNotify());
        }
    }

    private IEnumerator doCloseNotify()
    {
        float normalisedTime = 0;
        currentAnimator.SetInteger("Move", 2);
        // The head is removed only after about one second of frame time has passed. Then notifying
        // is cleared and a new check starts, so the next queued message, if any, opens.
        while (normalisedTime < 1)
        {
            normalisedTime += Time.deltaTime;
            yield return null;
        }
        notificationQueue.Remove(notificationQueue[0]);
        notifying = false;
        StartCoroutine(UpdateNotify());
    }
}
