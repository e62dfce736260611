using UnityEngine;

public class Custom_Sorting_Layer : MonoBehaviour {

	public int newLayer;

	// Use this for initialization
	void Start () {
		// sortingLayerID expects a layer's unique ID, not its position in the layer list.
		GetComponent<Renderer>().sortingLayerID = newLayer;
	}
}
