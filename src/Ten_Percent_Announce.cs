/*
 * Shows a floating +amount Dirt label and its backing at a given point. Over two seconds it fades
 * both out during the second half, then restores their colours, parks the object at (0, 5, 0) and
 * deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ten_Percent_Announce : MonoBehaviour {

    private TextMesh currentTM;

    public Renderer baseRenderer;

    void Start()
    {
        currentTM = GetComponent<TextMesh>();
    }

    public void announce(string amount, Vector3 pos)
    {
        currentTM.text = "+" + amount + " Dirt";
        GetComponent<Renderer>().enabled = true;
        baseRenderer.enabled = true;
        transform.position = new Vector3(pos.x, pos.y, 0);
        StartCoroutine(delay());
    }

    IEnumerator delay()
    {
        float duration = 2f;
        float normalisedTime = 0;
        Color startColourText = GetComponent<Renderer>().material.color;
        Color startColourBase = baseRenderer.material.color;
        while (normalisedTime < duration)
        {
            normalisedTime += Time.deltaTime;
            if (normalisedTime >= duration / 2f)
            {
                // In the second half the lerp factor is normalisedTime - 1, which runs from 0 to 1
                // because half the duration is 1 second. At 1.5 seconds, alpha is half its
                // starting value.
                GetComponent<Renderer>().material.color = Color.Lerp(startColourText, new Color(startColourText.r, startColourText.g, startColourText.b, 0), normalisedTime - 1);
                baseRenderer.material.color = Color.Lerp(startColourBase, new Color(startColourBase.r, startColourBase.g, startColourBase.b, 0), normalisedTime - 1);
            }
            yield return null;
        }
        transform.position = new Vector3(0, 5, 0);
        // The colours go back to their starting values so the next announce starts fully visible.
        GetComponent<Renderer>().material.color = startColourText;
        baseRenderer.material.color = startColourBase;
        gameObject.SetActive(false);
    }
}
