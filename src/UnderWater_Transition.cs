/*
 * Runs the underwater announcement. StartUnderwater swaps mainCanvas for underwaterCanvas and
 * moves the main camera in x and y only. The coroutine sets the text and animator, calls the boost
 * and success sounds at 0.2 s and 2.0 s, and at 4.5 s endUnderwater restores the canvases and
 * resets currentUI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class UnderWater_Transition : MonoBehaviour 
{
	private Transform mainCameraTransform;
	public Canvas mainCanvas;
	public GameObject underwaterCanvas;
	public Text underwaterText;
	
	public UI_Controller currentUI;
	public Game_Controller currentGC;
	
	public Animator newspaperAnimator;
	
	public Sound soundManager;
	
	// Use this for initialization
	void Start () 
	{
        mainCameraTransform = Camera.main.transform;
	}
	
	public void StartUnderwater()
	{
		underwaterCanvas.SetActive(true);
		
		mainCameraTransform.position = new Vector3(6.7f, 9.5f, mainCameraTransform.position.z);
		
		mainCanvas.enabled = false;
		
		StartCoroutine(underwaterTransition());
	}
	
	IEnumerator underwaterTransition()
	{
		underwaterText.text = "World Powers Fight for Undersea Minerals!";
		
		newspaperAnimator.SetInteger("Position", 1);
		
		yield return new WaitForSeconds(0.2f);
		
		soundManager.playBoost();
		
		yield return new WaitForSeconds(1.8f);
		
		soundManager.playUpgradeSuccess();
		
		yield return new WaitForSeconds(2.5f);
		
		// endUnderwater is also public; calling it early does not stop this coroutine, which calls
		// it again once the 4.5 s have passed.
		endUnderwater();
	}
	
	public void endUnderwater()
	{
		underwaterText.text = string.Empty;
		underwaterCanvas.SetActive(false);
		mainCanvas.enabled = true;

        currentUI.resetAfterTransition();
	}
}
