/*
 * Plays a timed announcement: StartDimension shows dimensionCanvas, sets the main camera's x and y
 * while keeping its z, and hides mainCanvas. The coroutine then sets dimensionText, calls the
 * boost and success sounds at 0.2 s and 2.0 s, and at 4.5 s calls endDimension, which swaps the
 * canvases back and resets currentUI.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class Dimension_Transition : MonoBehaviour 
{
	private Transform mainCameraTransform;
	public Canvas mainCanvas;
	public GameObject dimensionCanvas;
	public Text dimensionText;
	
	public UI_Controller currentUI;
	public Game_Controller currentGC;
	
	public Animator newspaperAnimator;
	
	public Sound soundManager;
	
	// Use this for initialization
	void Start () 
	{
        // StartDimension reads this cached transform, so it must not run before Start.
        mainCameraTransform = Camera.main.transform;
	}
	
	public void StartDimension()
	{
		dimensionCanvas.SetActive(true);
		
		mainCameraTransform.position = new Vector3(6.7f, 9.5f, mainCameraTransform.position.z);
		
		mainCanvas.enabled = false;
		
		StartCoroutine(dimensionTransition());
	}
	
	IEnumerator dimensionTransition()
	{
		dimensionText.text = "Portal Opened to Dirt Dimension, Worker Proclaimed King!";
		newspaperAnimator.SetInteger("Position", 1);
		
		yield return new WaitForSeconds(0.2f);
		
		soundManager.playBoost();
		
		yield return new WaitForSeconds(1.8f);
		
		soundManager.playUpgradeSuccess();
		
		yield return new WaitForSeconds(2.5f);
		
		endDimension();
	}
	
	public void endDimension()
	{
		newspaperAnimator.SetInteger("Position", 1);
		dimensionText.text = string.Empty;
		dimensionCanvas.SetActive(false);
		mainCanvas.enabled = true;

        currentUI.resetAfterTransition();
	}
}
