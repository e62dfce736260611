using UnityEngine;

public class Custom_Sorting_Order : MonoBehaviour {

	public int layer;
	
	// Use this for initialization
	void Start () {
		 // Order ranks renderers only within their sorting layer; set once at Start.
		 GetComponent<Renderer>().sortingOrder = layer;
	}
}
