using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api; //Google Admob namespace

public class Admob_Manager : MonoBehaviour {

	public Game_Controller currentGC;
	public Extras_Manager currentEM;
	public UI_Controller currentUI;
	bool isAndroidBannerLoaded;
	BannerView currentBannerView;
	InterstitialAd currentInterstitial;
	bool adLoading;
	unlockType currentUnlockType;
	
	public enum unlockType {demon, hotrod, refinery, companyname, none}; //4

	public void loadAdvert () { // Loads a BannerAd
		#if UNITY_EDITOR
		#elif UNITY_ANDROID
		string advert_id = "YOUR_BANNER_AD_UNIT_ID";
		BannerView banner = new BannerView(advert_id, AdSize.SmartBanner,AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice("TEST_DEVICE_ID_2").AddTestDevice("TEST_DEVICE_ID_3").AddTestDevice("TEST_DEVICE_ID_4").AddTestDevice("TEST_DEVICE_ID_5").Build();
		banner.LoadAd (request);
		currentBannerView = banner;
		currentBannerView.AdLoaded += androidBannerLoaded;
		#endif
	}

	void androidBannerLoaded (object sender, System.EventArgs args) {
		isAndroidBannerLoaded = true;
	}
	
	public void hideAdvert () {
		if (isAndroidBannerLoaded) {
			currentBannerView.Hide();
		}
	}


	public void showAdvert () {
		if (isAndroidBannerLoaded) {
			currentBannerView.Show();
		}
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		adLoading = false;
		currentInterstitial.Destroy();
		currentInterstitial.AdLoaded -= HandleAdLoaded;
		currentInterstitial.AdFailedToLoad -= HandleAdFailedToLoad;
		currentInterstitial.AdClosing -= HandleAdClosing;
		currentUI.showAdFailed ();		
	}

	public void HandleAdClosing(object sender, System.EventArgs args) {
		currentInterstitial.Destroy();
		currentInterstitial.AdLoaded -= HandleAdLoaded;
		currentInterstitial.AdFailedToLoad -= HandleAdFailedToLoad;
		currentInterstitial.AdClosing -= HandleAdClosing;
		switch (currentUnlockType) {
		case unlockType.demon:
			currentEM.unlockDemonSkin ();
			break;
		case unlockType.hotrod:
			currentEM.unlockDiggerSkin ();
			break;
		case unlockType.refinery:
			currentEM.unlockFactorySkin ();
			break;
		case unlockType.companyname:
			currentEM.unlockCompanyName ();
			break;
		default:
			break;
		}
		currentUI.showAdComplete ();
	}

	public void HandleAdLoaded(object sender, System.EventArgs args) {
		adLoading = false;
		currentInterstitial.Show();
	}

	IEnumerator adTimeOut () {
		float i = 0.0f;
		adLoading = true;
		while (i < 5.0f && adLoading) {
			i += Time.deltaTime;
			yield return null;
		}
		if (adLoading) {
			currentInterstitial.Destroy();
			currentInterstitial.AdLoaded -= HandleAdLoaded;
			currentInterstitial.AdFailedToLoad -= HandleAdFailedToLoad;
			currentInterstitial.AdClosing -= HandleAdClosing;
			adLoading = false;
			currentUI.showAdFailed ();
		}
	}
	
	public void loadInterstitialAd (unlockType u) {
		currentUnlockType = u;
		currentUI.showADLoading ();
		#if UNITY_EDITOR
		#elif UNITY_ANDROID
		string advert_id = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		InterstitialAd interstitial = new InterstitialAd(advert_id);
		AdRequest request = new AdRequest.Builder().AddTestDevice("SIMULATOR").AddTestDevice("TEST_DEVICE_ID_1").AddTestDevice("TEST_DEVICE_ID_2").AddTestDevice("TEST_DEVICE_ID_3").AddTestDevice("TEST_DEVICE_ID_4").AddTestDevice("TEST_DEVICE_ID_5").Build();
		interstitial.LoadAd (request);
		currentInterstitial = interstitial;
		interstitial.AdLoaded += HandleAdLoaded;
		interstitial.AdFailedToLoad += HandleAdFailedToLoad;
		interstitial.AdClosing += HandleAdClosing;
		StartCoroutine (adTimeOut ());
		#endif
	}
}
