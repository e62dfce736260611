/*
 * Animates a tutorial menu panel in a loop. After a 0.75 s pause the panel slides from anchored y
 * 1008 up to y 140, and then the highlighted tab steps from the first to the second, third and
 * fourth at 0.75 s intervals, each time showing the new tab's children and hiding the previous
 * tab's. startTutorial2 caches the panel and starts the coroutine, reset restores the opening
 * state before each repeat, and stopTutorial2 resets and deactivates this object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Tutorial2 : MonoBehaviour {

	private Vector2 startPos;
	private Vector2 endPos;
	public Text Info1;
	private bool tutorial2Active;
	public Sprite tabActive, tabInActive;
	public Image tab1, tab2, tab3, tab4;
	public Transform tab1Transform, tab2Transform, tab3Transform, tab4Transform;
	private RectTransform tutorialPanel;

	// Use this for initialization
	public void startTutorial2() {
		// Cached here and used by reset, so stopTutorial2 needs startTutorial2 to have run first.
		tutorialPanel = GetComponent<RectTransform>();
		tutorial2Active = true;
		startPos = new Vector2(5.7f, 1008);
		endPos = new Vector2(5.7f, 140);
		StartCoroutine(moveTutMenu());
	}
	
	public void stopTutorial2() {
		reset();
		tutorial2Active = false;
		// Deactivating the GameObject also stops any coroutine running on this component, in
		// addition to clearing the flag.
		this.gameObject.SetActive(false);
	}
	
	IEnumerator moveTutMenu() {
		
		// wait
		float i = 0;
		while(i < 0.75f && tutorial2Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		// move in panel
		while(i < 1f && tutorial2Active) {
			// Multiplying by 3 makes the slide take about a third of a second. Vector2.Lerp clamps
			// i to 1, so the last frame lands exactly on endPos even if i overshoots.
			i+= Time.deltaTime * 3;
			tutorialPanel.anchoredPosition = Vector2.Lerp(startPos, endPos, i);
			yield return null;
		}
		i = 0;
		// wait
		while(i < 0.75f && tutorial2Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		// show build tab
		Info1.enabled = true;
		tab1.sprite = tabInActive;
		tab2.sprite = tabActive;
		tab3.sprite = tabInActive;
		tab4.sprite = tabInActive;
		// Indices are zero-based: hideTab(0) hides tab1's children and showTab(1) shows tab2's.
		hideTab(0);
		showTab(1);
		// wait
		while(i < 0.75f && tutorial2Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		// show power tab
		tab1.sprite = tabInActive;
		tab2.sprite = tabInActive;
		tab3.sprite = tabActive;
		tab4.sprite = tabInActive;
		hideTab(1);
		showTab(2);
		while(i < 0.75f && tutorial2Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		// show info tab
		tab1.sprite = tabInActive;
		tab2.sprite = tabInActive;
		tab3.sprite = tabInActive;
		tab4.sprite = tabActive;
		hideTab(2);
		showTab(3);
		while(i < 0.75f && tutorial2Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		
		// wait
		while(i < 1.75f && tutorial2Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		// wait
		while(i < 2.75f && tutorial2Active) {
			i+= Time.deltaTime;
			yield return null;
		}
		i = 0;
		if(tutorial2Active) {
			reset();
			StartCoroutine(moveTutMenu());
		}
	
	}
	
	/// <summary>
	/// Activates every child of the tab transform chosen by tab, where 0 to 3 select tab1 to tab4;
	/// any other value does nothing. hideTab mirrors this with deactivation.
	/// </summary>
	void showTab(int tab) {
		int i = 0;
		switch(tab) {
			case 0:
				for(i = 0; i < tab1Transform.childCount; i++) {
					tab1Transform.GetChild(i).gameObject.SetActive(true);
				}
				break;
			case 1:
				for(i = 0; i < tab2Transform.childCount; i++) {
					tab2Transform.GetChild(i).gameObject.SetActive(true);
				}
				break;
			case 2:
				for(i = 0; i < tab3Transform.childCount; i++) {
					tab3Transform.GetChild(i).gameObject.SetActive(true);
				}
				break;
			case 3:
				for(i = 0; i < tab4Transform.childCount; i++) {
					tab4Transform.GetChild(i).gameObject.SetActive(true);
				}
				break;
		}
	}
	
	void hideTab(int tab) {
		int i = 0;
		switch(tab) {
			case 0:
				for(i = 0; i < tab1Transform.childCount; i++) {
					tab1Transform.GetChild(i).gameObject.SetActive(false);
				}
				break;
			case 1:
				for(i = 0; i < tab2Transform.childCount; i++) {
					tab2Transform.GetChild(i).gameObject.SetActive(false);
				}
				break;
			case 2:
				for(i = 0; i < tab3Transform.childCount; i++) {
					tab3Transform.GetChild(i).gameObject.SetActive(false);
				}
				break;
			case 3:
				for(i = 0; i < tab4Transform.childCount; i++) {
					tab4Transform.GetChild(i).gameObject.SetActive(false);
				}
				break;
		}
	}
	
	void reset() {
		tutorialPanel.anchoredPosition = startPos;
		hideTab(1);
		hideTab(2);
		hideTab(3);
		showTab(0);
		tab1.sprite = tabActive;
		tab2.sprite = tabInActive;
		tab3.sprite = tabInActive;
		tab4.sprite = tabInActive;
		Info1.enabled = false;
	}
	
}
