using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Kept alive across scene loads as a single instance; the ad and its event handlers are set up
/// once, by whichever copy wakes first.
/// </summary>
public class InterstitialAdForPlay : MonoBehaviour
{
	private InterstitialAd interstitial;
	
	public static InterstitialAdForPlay instance;
	public int adMangerTag = 0;

	void Awake()
	{
		MakeSingletone ();
	}

	void MakeSingletone()
	{
		// A second copy, such as one made when the menu scene loads again, destroys itself so the
		// same ad is not requested and shown twice.
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = this;
			RequestInterstitial ();
			DontDestroyOnLoad (gameObject);
		}
	}

	private void RequestInterstitial()
	{
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);

		// Called when an ad request has successfully loaded.
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		// Called when an ad request failed to load.
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		// Called when an ad is shown.
		interstitial.OnAdOpening += HandleInterstitialOpened;
		// Called when the ad is closed.
		interstitial.OnAdClosed += HandleInterstitialClosed;
		// Called when the ad click caused the user to leave the application.
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;		

		// Load the interstitial with the request.
		interstitial.LoadAd(createAdRequest());

	}

	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder().Build();
	}

	


	/// <summary>
	/// With no ad ready it starts loading one for next time and goes straight to the level scene,
	/// so the player is never held up waiting for an ad.
	/// </summary>
	public void ShowInterstitial(int tag)
	{
		adMangerTag = tag;

		if (interstitial.IsLoaded()) {

			interstitial.Show();

		}else
		{
			interstitial.LoadAd(createAdRequest());
			SceneManager.LoadSceneAsync("LevelScene");
		}

	}


	#region Interstitial callback handlers

	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		
	}

	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		
	}

	/// <summary>
	/// Closing the ad is what moves play on to the level scene, and it also queues up the next ad
	/// first.
	/// </summary>
	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		interstitial.LoadAd (createAdRequest ());
		SceneManager.LoadSceneAsync("LevelScene");
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		
	}
	#endregion

}
