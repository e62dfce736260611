using UnityEngine;

public class Preload_GameObject_Late : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Awake and OnEnable have already run here, so setup precedes hiding.
		this.gameObject.SetActive(false);
	}
}
