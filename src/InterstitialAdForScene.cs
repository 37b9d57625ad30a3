using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

/// <summary>
/// An interstitial kept alive across scene loads as a single instance of T; the ad is requested once,
/// by whichever copy wakes first. Closing the ad, or finding none ready, queues the next ad and loads
/// NextScene, if there is one.
/// </summary>
public abstract class InterstitialAdForScene<T> : MonoBehaviour where T : InterstitialAdForScene<T>
{
	private InterstitialAd interstitial;

	public static T instance;

	/// <summary>
	/// The scene that follows the ad, or null when the ad leaves the player where it was.
	/// </summary>
	protected abstract string NextScene { get; }

	void Awake()
	{
		if (instance != null) {
			Destroy (gameObject);
		} else {
			instance = (T)this;
			interstitial = new InterstitialAd ("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
			interstitial.OnAdClosed += HandleInterstitialClosed;
			interstitial.LoadAd (new AdRequest.Builder ().Build ());
			DontDestroyOnLoad (gameObject);
		}
	}

	public void ShowInterstitial(int tag)
	{
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		} else {
			HandleInterstitialClosed (this, EventArgs.Empty);
		}
	}

	void HandleInterstitialClosed(object sender, EventArgs args)
	{
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
		if (NextScene != null) {
			SceneManager.LoadSceneAsync (NextScene);
		}
	}
}
