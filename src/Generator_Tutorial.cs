using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Displays additons informationf about the diggers boost
/// </summary>
public class Generator_Tutorial : MonoBehaviour
{
    // The next button game object
    public GameObject next;

    // the border and color of the OK text
    public Renderer okBorder;
    public Renderer okText;

    // a reference to the sound manager
    private Sound soundManager;

    // four labels in text mesh form to display info
    public TextMesh info1;
    public TextMesh info2;
    public TextMesh info3;
    public TextMesh info4;

    // the current timer which displaysd the boost timer
    public TextMesh generatorCount;

    // references to the digger renderer and digger boost glow renderers
    public Renderer digger;
    public Renderer diggerGlow;

    /// <summary>
    /// Monobehaviour
    /// </summary>
    void Start()
    {
        // Assumes the main camera carries the Sound component. Camera.main is null if no camera is
        // tagged MainCamera.
        soundManager = Camera.main.GetComponent<Sound>();
    }

    /// <summary>
    /// Called in the next button press. Sets up the information about the boost
    /// </summary>
    public void setNext()
    {
        soundManager.playTutorialArrow();
        // Removing the next button means the step cannot be triggered a second time.
        Destroy(next.gameObject);

        info1.text = "Occasionally The generator";
        info2.text = "will overpower the digger.";
        info3.text = "Tap the digger when it";
        info4.text = "glows for 20s boost!";

        // The countdown coroutine starts before the digger and timer renderers are turned on, so
        // both become visible in the same frame.
        StartCoroutine(diggerExample());

        digger.enabled = true;
        generatorCount.GetComponent<Renderer>().enabled = true;
    }

    /// <summary>
    /// Ok button press.
    /// </summary>
    public void setOK()
    {
        soundManager.playTutorialArrow();
        // Destroying this object also ends the repeating diggerExample coroutine.
        Destroy(gameObject);
    }

    /// <summary>
    /// Displays the boost and how long it lasts for
    /// </summary>
    /// <returns>The example.</returns>
    IEnumerator diggerExample()
    {
        float i = 0;

        // The display counts down from 3 to 0 over about three seconds. "F0" rounds, so the
        // display reads 3 only for the first half second.
        while (i < 3)
        {
            i += Time.deltaTime;
            generatorCount.text = (3f- i).ToString("F0");

            yield return null;
        }

        generatorCount.text = "Boost Ready!";
        diggerGlow.enabled = true;

        // The glow stays on for 1.5 s before the OK button appears.
        yield return new WaitForSeconds(1.5f);

        okBorder.enabled = true;
        okText.enabled = true;
        // The OK button's collider is enabled only now, so it cannot be pressed before one full
        // example has played.
        okBorder.GetComponent<Collider2D>().enabled = true;
        diggerGlow.enabled = false;

        // Restarts the example so that it keeps looping until setOK destroys this object.
        StartCoroutine(diggerExample());
    }
}
