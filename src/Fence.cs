/*
 * A MonoBehaviour with no behaviour beyond an empty public constructor.
 */
using UnityEngine;

public class Fence : MonoBehaviour {

	public Fence()
    {
        
    }
}
