/*
 * Turns off the Canvas on the same object each time the object is enabled.
 */
using UnityEngine;

public class Preload_Canvas : MonoBehaviour
{
    public Preload_Canvas()
    {
        
    }

    void OnEnable()
    {
        GetComponent<Canvas>().enabled = false;
    }
}
