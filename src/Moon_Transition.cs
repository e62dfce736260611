/*
 * Plays a timed moon announcement. StartMoon shows moonCanvas, sets the main camera's x and y
 * while keeping its z, hides mainCanvas, and starts moonTransition. That coroutine sets moonText
 * and the animator's Position, calls the boost and success sounds at 0.2 s and 2.0 s, and at 4.5 s
 * calls endMoon, which restores the canvases and resets currentUI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class Moon_Transition : MonoBehaviour 
{
	private Transform mainCameraTransform;
	public Canvas mainCanvas;
	public GameObject moonCanvas;
	public Text moonText;
	
	public Game_Controller currentGC;
	public UI_Controller currentUI;
	
	public Animator newspaperAnimator;
	
	public Sound soundManager;
	
	// Use this for initialization
	void Start () 
	{
        mainCameraTransform = Camera.main.transform;
	}
	
	public void StartMoon()
	{
		moonCanvas.SetActive(true);
		
		mainCameraTransform.position = new Vector3(6.7f, 9.5f, mainCameraTransform.position.z);
		
		mainCanvas.enabled = false;
		
		StartCoroutine(moonTransition());
	}
	
	IEnumerator moonTransition()
	{
		moonText.text = "Minerals Found On the Moon!";
		newspaperAnimator.SetInteger("Position", 1);
		
		yield return new WaitForSeconds(0.2f);
		
		soundManager.playBoost();
		
		yield return new WaitForSeconds(1.8f);
		
		soundManager.playUpgradeSuccess();
		
		yield return new WaitForSeconds(2.5f);
		
		endMoon();
	}
	
	public void endMoon()
	{
		moonText.text = string.Empty;
		moonCanvas.SetActive(false);
		mainCanvas.enabled = true;

        currentUI.resetAfterTransition();
	}
}
