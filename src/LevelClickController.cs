/*
 * Starts the chosen level. It stores the level number, resets to 3 balls, names the gameplay scene
 * to load, unloads the level screen and shows the level interstitial.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[DisallowMultipleComponent]
public class LevelClickController : MonoBehaviour
{

	#region User-defined Methods

	public void OnLevelClick(int LevelNumber)
	{

		SoundManager.instance.Sounds [0].Play ();
		LevelManager.instance.LoadedLevelNumber = LevelNumber;
		TheGameController.instance.NumberOfBalls = 3;
		TheGameController.instance.LoadedScene = "GamePlay_BallBased";
		SceneManager.UnloadSceneAsync(SceneManager.GetActiveScene ().name );

		InterstitialAdForLevel.instance.ShowInterstitial (0);
	}
	#endregion
}
