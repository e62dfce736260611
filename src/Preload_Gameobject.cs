using UnityEngine;

public class Preload_Gameobject : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Runs once after Awake, so components initialise before the object hides.
		this.gameObject.SetActive(false);
	}
}
