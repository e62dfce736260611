using UnityEngine;

/// <summary>
/// This global class hides UnityEngine.SortingLayer for code outside a namespace.
/// </summary>
public class SortingLayer : MonoBehaviour {


	// Use this for initialization
	void Start () {
		GetComponent<Renderer>().sortingLayerName = "Text1";
	}
	

}
