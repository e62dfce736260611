/*
 * A MonoBehaviour whose only member is an empty public constructor.
 */
using UnityEngine;

public class Ground_Generator : MonoBehaviour {

    public Ground_Generator()
    {
        
    }

}
