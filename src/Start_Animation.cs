using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The animation for the character to dig the way to the main game
/// </summary>
public class Start_Animation : MonoBehaviour
{
    // the transform of the in-game character
    public Transform character;


    // the animator used to call the dig animation
    public Animator characterAnimator;

    // the parent transform of the start dirt which will be digged out. Used to set the 48
    // start dirt positions via a for loop
    public Transform startDirtObject;

    // ensure the start dirt array values are created
    public bool created;

    // game object of random objects. Destroyed at the end of the animation           
    public GameObject randomStuff;

    // a reference to the Credits script in order to load the main game from the start animation
    public Credits currentC;

    // a transform array containing 48 transforms, which are the positions of the start dirt blocks
    private Transform[] startDirt = new Transform[48];


    // monobehaviour
    void Start()
    {
        // Walks the children in reverse, so the last child lands at index 0 and the dig order is
        // the reverse of the hierarchy order. This assumes exactly 48 children: more would index
        // past the array, and fewer would leave null slots that playAnim would hit.
        for (int i = startDirtObject.childCount - 1; i >= 0; --i) 
        {
            startDirt[(47 -i)] = startDirtObject.GetChild(i);
        }

        // Marks that the startDirt array has been filled.
        created = true;
    }

    // Calls the coroutine
    public void startAnimation()
    {
        // startAnimation must not be called before Start has filled startDirt.
        StartCoroutine(playAnim());
    }

    // Dig down to the first layer of dirt
    IEnumerator playAnim()
    {
        float t = 0;

        for(int i = 0; i < startDirt.Length; ++i)
        {
            // move the character origin to the new block position
            character.position = startDirt[i].position;

            // play the dig animation
            characterAnimator.SetTrigger("dig");

            // destroy the start block
            startDirt[i].gameObject.SetActive(false);

            // rotate the character every sixth hole they dig, 48 in total
            if (i != 0 && i % 6 == 0)
            {
                // A 180-degree turn at i = 6, 12, …, 42 flips the character's facing for each new
                // row of six blocks, giving 7 turns over 48 blocks.
                character.transform.Rotate(0, 180, 0);
            }

            // wait .05s before starting the next anim
            t = 0;

            // This is a frame-based wait of at least 0.05 s per block, so the full dig takes about
            // 48 × 0.05 = 2.4 s or longer.
            while (t < 0.05f)
            {
                t += Time.deltaTime;
                yield return null;
            }
        }

        // reset the t timer
        t = 0;

        // disable the character
        character.gameObject.SetActive(false);

        // wait for half a second to show the last start block is actually diggged out
        while (t < 0.5f)
        {
            t += Time.deltaTime;
            yield return null;
        }

        // move to the start of the main game, showing the company policy warning
        currentC.movePolicy();
    }

    // destroy the start animation, called in the start game button press in the credits script
    public void deleteStartAnimation()
    {
        // Removes the scenery first, then the animation object itself. Nothing after the Destroy
        // calls should rely on this component.
        Destroy(randomStuff);
        Destroy(gameObject);
    }
}
