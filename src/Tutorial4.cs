/*
 * Alternates two text lines every 2 s in a loop while the flag is set. reset writes the
 * giant-gnome warning and enables the gnome's renderer, then the loop swaps in the stolen-dirt
 * hint, resets and restarts.
 */
using UnityEngine;
using System.Collections;

public class Tutorial4 : MonoBehaviour {

	public GameObject giantGnome;
	public TextMesh info1, info2;
	private bool tutorial4Active;
	
	// Use this for initialization
	public void startTutorial4() {
		tutorial4Active = true;
		StartCoroutine(tutorial4Loop());
	}
	
	public void stopTutorial4() {
		reset();
		tutorial4Active = false;
	}
	
	IEnumerator tutorial4Loop() {
		
		float i = 0;
		while(i < 2f && tutorial4Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial4Active) {
			// startTutorial4 does not call reset, so the first 2 s show whatever text the scene
			// already had.
			info1.text = "If a gnome has stolen dirt";
			info2.text = "killing it will return 75%";
		}
		
		while(i < 2f && tutorial4Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		
		if(tutorial4Active) {
			reset();
			StartCoroutine(tutorial4Loop());
		}
	}
	
	void reset() {
		info1.text = "Watch out for giant gnomes";
		info2.text = "they take 30 taps to kill!";
		giantGnome.GetComponent<Renderer>().enabled = true;
	}
	
}
