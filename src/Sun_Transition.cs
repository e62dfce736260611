/*
 * Runs the sun announcement. StartSun swaps mainCanvas for sunCanvas and moves the main camera in
 * x and y only. sunTransition then sets sunText and the animator, calls the boost sound at 0.2 s
 * and the success sound at 2.0 s, and at 4.5 s endSun clears the text, restores the canvases and
 * resets currentUI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class Sun_Transition : MonoBehaviour 
{
	private Transform mainCameraTransform;
	public Canvas mainCanvas;
	public GameObject sunCanvas;
	public Text sunText;
	
	
	public UI_Controller currentUI;
	public Game_Controller currentGC;
	
	public Animator newspaperAnimator;
	
	public Sound soundManager;
	
	// Use this for initialization
	void Start () 
	{
        // StartSun depends on this cached transform, so Start must run first.
        mainCameraTransform = Camera.main.transform;
	}
	
	public void StartSun()
	{
		sunCanvas.SetActive(true);
		
		mainCameraTransform.position = new Vector3(6.7f, 9.5f, mainCameraTransform.position.z);
		
		mainCanvas.enabled = false;
		
		StartCoroutine(sunTransition());
	}
	
	IEnumerator sunTransition()
	{
		sunText.text = "World Demand for Sun Minerals at all Time High!";
		
		newspaperAnimator.SetInteger("Position", 1);
		
		yield return new WaitForSeconds(0.2f);
		
		soundManager.playBoost();
		
		yield return new WaitForSeconds(1.8f);
		
		soundManager.playUpgradeSuccess();
		
		yield return new WaitForSeconds(2.5f);
		
		endSun();
	}
	
	public void endSun()
	{
		sunText.text = string.Empty;
		sunCanvas.SetActive(false);
		mainCanvas.enabled = true;

        currentUI.resetAfterTransition();
	}
}
