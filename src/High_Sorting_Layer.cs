using UnityEngine;

public class High_Sorting_Layer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	 	// 2 is read as a sorting layer ID, not a list position.
	 	GetComponent<Renderer>().sortingLayerID = 2;
	}
}
