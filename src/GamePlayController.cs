/*
 * Runs the play scene's flow. Escape and OnApplicationPause open the pause panel, a confirmation
 * step leads back to the menu, and stage clear or game over show their panels and schedule an
 * interstitial. State is shared through flags on VariableManager.instance. Pausing walks the
 * component arrays that FindPausableObjects stores there, freezing rigidbodies and animators and
 * turning halos off. The pause flags are applied by the WaitForEsc coroutine after a yield, so
 * code running in between still sees the old values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(VariableManager))]
[DisallowMultipleComponent]
public class GamePlayController : MonoBehaviour
{
	public static GamePlayController instance;

	/* Stage Clear Panel */
	[SerializeField]
	private GameObject GameOverPanel;
	[SerializeField]
	private GameObject Confirmation;
	[SerializeField]
	private GameObject StageClearPanel;
	[SerializeField]
	private GameObject StageClearButtons;
	[SerializeField]
	private GameObject[] EnableStars;
	[SerializeField]
	private GameObject[] PausePanelAnimObjs;
	[SerializeField]
	private TextMesh LevelPoint;
	[SerializeField]
	private TextMesh BallPoint;
	[SerializeField]
	private TextMesh TimePoint;
	[SerializeField]
	private TextMesh TotalPoint;
	[SerializeField]
	private GameObject ComingSoonPanel;

	/// <summary>
	/// Time bonus added to the total at stage clear; a value below 1 is displayed as 0 but is still
	/// added.
	/// </summary>
	public int TimePointCount;
	/// <summary>
	/// Digits of the total, filled by DivideScore. The thousands field holds everything above 999,
	/// so 12345 gives 12.
	/// </summary>
	private int _thousandsDigit;
	private int _HundredsDigit;
	private int _TensDigit;
	private int _OnesDigit;
	/// <summary>
	/// Mirrors the pause state once WaitForEsc has run; Update uses it to decide whether Escape
	/// pauses or resumes.
	/// </summary>
	private bool isEscPressed = false;

	/* PrintScore which will change from 0 while displaying the stage clear panel to add score animation */
	private string printScore;

	/* Original score to compare with printScore*/
	private string compareScore;
	#region Unity methods
	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		// Play runs at double speed; BackToMainMenu restores 1.
		Time.timeScale = 2.0f;

		VariableManager.instance.isPaused = false;
		isEscPressed = false;

		VariableManager.instance.IsGameOver = false;
		VariableManager.instance.IsStageClear = false;
		VariableManager.instance.ScoreText.GetComponent<TextMesh> ().text = "" + 0;
		VariableManager.instance.LeftBalls.GetComponent<Renderer> ().sharedMaterial = VariableManager.instance.LeftBallMaterial [TheGameController.instance.NumberOfBalls];
		VariableManager.instance.usingExtraBall = false;

		// After 8 seconds a hand hint appears if nothing has been thrown.
		StartCoroutine (StartInstruction ());
	}


	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SoundManager.instance.Sounds [0].Play ();

			// Escape is ignored while the game-over, stage-clear or coming-soon panel is up. With
			// the confirmation open, Escape cancels the confirmation instead.
			if (!VariableManager.instance.IsGameOver && !VariableManager.instance.IsStageClear && !VariableManager.instance.IsComingSoonOpened) {
				if (!VariableManager.instance.IsConfirmationOpen) {
					// Before WaitForEsc records a pause, Escape pauses; once it has, Escape
					// resumes.
					if (!isEscPressed) {
						if (!VariableManager.instance.IsPausePanelOpened) {
							PauseGame ();
						}
					} else {
						if (VariableManager.instance.IsPausePanelOpened) {
							ResumeGame ();
						}
					}
				} else {
					CancelLoadingMenu ();
				}
			}
		}

	}

	/// <summary>
	/// Pauses play unless an end panel, the confirmation or the coming-soon panel is showing.
	/// </summary>
	void OnApplicationPause()
	{
		if (!VariableManager.instance.IsGameOver && !VariableManager.instance.IsStageClear && !VariableManager.instance.IsConfirmationOpen && !VariableManager.instance.IsComingSoonOpened)
		{
			PauseGame ();
		}


	}

	#endregion

	#region User-Defined methods

	/// <summary>
	/// Refreshes the pausable arrays after a 0.1 second wait.
	/// </summary>
	public IEnumerator WaitToFindPauseObjects()
	{
		yield return new WaitForSeconds (0.1f);

		FindPausableObjects ();
	}

	/// <summary>
	/// Takes a snapshot of the objects the pause logic acts on. Objects created later are skipped
	/// until this runs again, and LoadNextStage destroys the Crates found here.
	/// </summary>
	public void FindPausableObjects()
	{
		VariableManager.instance.PausableObjs_1 = FindObjectsOfType<RBController> ();
		VariableManager.instance.PausableObjs_2 = FindObjectsOfType<AnimationController> ();
		VariableManager.instance.Crates = FindObjectsOfType<BallDirection> ();
		VariableManager.instance.HaloObjs = FindObjectsOfType<LightManager> ();
	}

	/// <summary>
	/// Hides the pause panel straight away, then opens the confirmation.
	/// </summary>
	public void BackFromPause(){
			VariableManager.instance.PausePanel.SetActive (false);
			LoadConfirmation ();
		}

	public void LoadConfirmation()
	{
		// Resuming first clears the pause panel. Its deferred WaitForEsc then sees
		// IsConfirmationOpen and keeps isPaused true, and the loops below freeze everything again.
		if (VariableManager.instance.IsPausePanelOpened)
		{
			ResumeGame ();
		}

		VariableManager.instance.IsConfirmationOpen = true;
		VariableManager.instance.isPaused = true;

		Confirmation.SetActiveRecursively(true);

		foreach (RBController rb in VariableManager.instance.PausableObjs_1) {
			rb.FreezeRB ();
		}
		foreach (AnimationController anim in VariableManager.instance.PausableObjs_2) {
			anim.FreezeAnimation ();
		}
		foreach (LightManager hl in VariableManager.instance.HaloObjs) {
			hl.SetHaloOff ();
		}
	}

	/// <summary>
	/// Undoes LoadConfirmation: the flags are cleared at once, objects are unfrozen and halos come
	/// back on.
	/// </summary>
	public void CancelLoadingMenu()
	{
		VariableManager.instance.IsConfirmationOpen = false;

		SoundManager.instance.Sounds [0].Play ();
		VariableManager.instance.isPaused = false;

		Confirmation.SetActiveRecursively(false);

		foreach (RBController rb in VariableManager.instance.PausableObjs_1) {
			rb.UnfreezeRB ();
		}
		foreach (AnimationController anim in VariableManager.instance.PausableObjs_2) {
			anim.UnfreezeAnimation ();
		}
		foreach (LightManager hl in VariableManager.instance.HaloObjs) {
			hl.SetHaloOn ();
		}
	}

	/// <summary>
	/// The panel shows and objects freeze at once, but isPaused and IsPausePanelOpened are only set
	/// when WaitForEsc resumes.
	/// </summary>
	public void PauseGame()
	{
		VariableManager.instance.PausePanel.SetActiveRecursively(true);
		SoundManager.instance.Sounds [0].Play ();
		StartCoroutine(WaitForEsc (true, 0));

		foreach (RBController rb in VariableManager.instance.PausableObjs_1) {
			rb.FreezeRB ();
		}
		foreach (AnimationController anim in VariableManager.instance.PausableObjs_2) {
			anim.FreezeAnimation ();
		}
		foreach (LightManager hl in VariableManager.instance.HaloObjs) {
			hl.SetHaloOff ();
		}

	}

	/// <summary>
	/// Unfreezes at once; WaitForEsc later hides the pause panel and clears the flags.
	/// </summary>
	public void ResumeGame()
	{
		SoundManager.instance.Sounds [0].Play ();
		StartCoroutine (WaitForEsc (false, 0));

		foreach (RBController rb in VariableManager.instance.PausableObjs_1) {
			rb.UnfreezeRB ();
		}
		foreach (AnimationController anim in VariableManager.instance.PausableObjs_2) {
			anim.UnfreezeAnimation ();
		}
		foreach (LightManager hl in VariableManager.instance.HaloObjs) {
			hl.SetHaloOn ();
		}
	}

	/// <summary>
	/// Even with 0 seconds, the flags land after a yield, so the caller's remaining steps run
	/// first.
	/// </summary>
	IEnumerator WaitForEsc(bool paused ,float seconds)
	{
		yield return new WaitForSeconds (seconds);
		isEscPressed = paused;
		// A confirmation or game over that took over from the pause panel keeps play stopped.
		VariableManager.instance.isPaused = paused || VariableManager.instance.IsConfirmationOpen || VariableManager.instance.IsGameOver;
		VariableManager.instance.IsPausePanelOpened = paused;
		// Only unpausing hides the panel, because PauseGame has already shown it.
		if (!paused) {
			VariableManager.instance.PausePanel.SetActiveRecursively(paused);

		}
	}

	public void RestartGame()
	{
		/* If Level Completed, then Number of Balls will be 0 */
		TheGameController.instance.NumberOfBalls = 3;
		TheGameController.instance.NumberOfBarrels = 0;

		/* Existing scene */
		SceneManager.UnloadSceneAsync (TheGameController.instance.LoadedScene);

		//Go to new scene 
		SceneManager.LoadSceneAsync ("LoadingScene");
		SoundManager.instance.Sounds [0].Play ();
	}

	/// <summary>
	/// Unloads this scene. The Play interstitial then loads the level scene once it is closed, or
	/// at once when no ad is ready.
	/// </summary>
	public void LoadHome()
	{
		SceneManager.UnloadSceneAsync (SceneManager.GetActiveScene().name);
		InterstitialAdForPlay.instance.ShowInterstitial (0);

	}

	public void StageClear()
	{
		/* Restricting Execution after game over */
		if (!VariableManager.instance.IsGameOver) {
			// Stars come from the balls left: 2 or more give 3, 1 gives 2, 0 gives 1, and a
			// negative count gives 0.
			int numberOfStars = 0;
			if (TheGameController.instance.NumberOfBalls >= 2) {
				numberOfStars = 3;
			} else if (TheGameController.instance.NumberOfBalls >= 1) {
				numberOfStars = 2;
			} else if (TheGameController.instance.NumberOfBalls >= 0) {
				numberOfStars = 1;
			}

			// Only a better star count is saved; an unset key reads as 0.
			if (PlayerPrefs.GetInt ("Level" + LevelManager.instance.LoadedLevelNumber + "star") < numberOfStars) {
				PlayerPrefs.SetInt ("Level" + LevelManager.instance.LoadedLevelNumber + "star", numberOfStars);
			}

			float timeSec = 0.5f;
			// Loops once past the star count. Stars appear at 0.5, 1.2 and 1.9 s, and the total
			// takes the last slot, so with 2 stars it appears at 1.9 s.
			for (int i = 0; i <= numberOfStars; i++) {
				if (i == numberOfStars) {
					StartCoroutine (ActivateStar (TotalPoint.gameObject, timeSec, true));
				} else {
					StartCoroutine (ActivateStar (EnableStars [i], timeSec, false));
				}
				timeSec += 0.7f;
			}

			LevelPoint.text = "" + VariableManager.instance.GameplayScore;
			// Each ball left is worth 1000 points.
			BallPoint.text = "" + (TheGameController.instance.NumberOfBalls * 1000);

			if (TimePointCount > 0) {
				TimePoint.text = "" + TimePointCount;
			} else {
				TimePoint.text = "" + 0;
			}

			/* GamePlay Score Update - TotalScore*/
			VariableManager.instance.GameplayScore += TheGameController.instance.NumberOfBalls * 1000;
			// The bonuses are added after LevelPoint has shown the level score alone.
			VariableManager.instance.GameplayScore += TimePointCount;
			VariableManager.instance.ScoreText.GetComponent<TextMesh> ().text = "" + VariableManager.instance.GameplayScore;
			// As with a mid-play record, every higher total is saved; the record effects play once.
			if (VariableManager.instance.GameplayScore > PlayerPrefs.GetInt ("Level" + LevelManager.instance.LoadedLevelNumber)) {
				if (!VariableManager.instance.HighScoredOnce) {
					VariableManager.instance.HighScoredOnce = true;
					VariableManager.instance.NewRecord.SetActive (true);
					SoundManager.instance.Sounds [8].Play ();
				}
				PlayerPrefs.SetInt ("Level" + LevelManager.instance.LoadedLevelNumber, VariableManager.instance.GameplayScore);
			}



			// A pending pause is undone so that objects unfreeze and the pause panel closes before
			// the stage-clear panel shows.
			if (VariableManager.instance.isPaused)
			{
				ResumeGame ();
			}

			StageClearPanel.SetActive (true);
			VariableManager.instance.IsStageClear = true;

			/* Switch Off light for stage clear*/
			foreach (LightManager hl in VariableManager.instance.HaloObjs) {
				hl.SetHaloOff ();
			}

			// LoadAds is called by name, so renaming it breaks this call and the one in GameOver.
			Invoke ("LoadAds", 2.5f);
		}
	}

	/// <summary>
	/// Splits the total into four counters and starts counting up to it.
	/// </summary>
	void DivideScore()
	{
		int digitNumber = VariableManager.instance.GameplayScore;
		_OnesDigit = digitNumber % 10;
		digitNumber /= 10;
		_TensDigit = digitNumber % 10;
		digitNumber /= 10;
		_HundredsDigit = digitNumber % 10;
		digitNumber /= 10;
		_thousandsDigit = digitNumber;

		compareScore = VariableManager.instance.GameplayScore.ToString ();

		StartCoroutine (CountScore (0, 0, 0, 0));
	}

	/// <summary>
	/// Every 0.1 s, each counter below its digit gains 1, and a fresh coroutine repeats this until
	/// the text matches the total. For 2350 the text shows 1110, 2220, 2330, 2340, then 2350.
	/// </summary>
	IEnumerator CountScore(int thousand_count, int hundred_count, int ten_count, int one_count)
	{
		yield return new WaitForSeconds(0.1f);

		if (thousand_count != _thousandsDigit) {
			thousand_count++;
		}

		if (hundred_count != _HundredsDigit) {
			hundred_count++;
		}

		if (ten_count != _TensDigit) {
			ten_count++;
		}

		if (one_count != _OnesDigit) {
			one_count++;
		}

		// Leading zeros are dropped so the text can match a score of fewer than four digits.
		if (thousand_count == 0) {
			printScore = (hundred_count * 100 + ten_count * 10 + one_count).ToString ();
		} else {
			printScore = thousand_count.ToString () + hundred_count.ToString () + ten_count.ToString () + one_count.ToString ();
		}

		TotalPoint.text = "" + printScore;

		// A score of 0 matches on the first tick, printing "0".
		if (printScore != compareScore) {
			StartCoroutine (CountScore (thousand_count, hundred_count, ten_count, one_count));
		}
	}

	/// <summary>
	/// Shows one star with its sound, or, for the total slot, starts the count and shows the
	/// stage-clear buttons.
	/// </summary>
	IEnumerator ActivateStar(GameObject star,float seconds, bool isTotalScore)
	{
		yield return new WaitForSeconds(seconds);
		star.SetActive (true);
		if (isTotalScore) {
			DivideScore ();
			StageClearButtons.SetActive (true);
		} else {
			SoundManager.instance.Sounds [11].Play ();
		}

	}

	#region StageClear Panel Methods
	public void LoadNextStage()
	{
		/* Reset Ball */
		TheGameController.instance.NumberOfBalls = 3;
		VariableManager.instance.LeftBalls.GetComponent<Renderer> ().sharedMaterial = VariableManager.instance.LeftBallMaterial [TheGameController.instance.NumberOfBalls];
		VariableManager.instance.GameplayScore = 0;
		VariableManager.instance.HighScoredOnce = false;

		// Up to level 100, the next level loads in this scene with a fresh barrel. Past level 100
		// the coming-soon panel opens and no barrel is made.
		if (LevelManager.instance.LoadedLevelNumber < 100) {
			LevelManager.instance.LoadedLevelNumber++;

			VariableManager.instance.Lights.SetActive (true);
			WaitToCloseStagePanel (true);
		} else {
			VariableManager.instance.IsComingSoonOpened = true;
			ComingSoonPanel.SetActive (true);
			WaitToCloseStagePanel (false);
		}

		// The crates come from the last FindPausableObjects call; all tracked balls are then
		// destroyed and the list is emptied.
		foreach (BallDirection clone in VariableManager.instance.Crates) {
			clone.DestroySelf ();
		}

		foreach (GameObject ball in VariableManager.instance.Balls) {
			Destroy (ball);
		}
		VariableManager.instance.Balls.Clear ();

		StageClearButtons.SetActive (false);
	}

	/// <summary>
	/// Hides the stars, the total and the stage panel, and destroys the current barrel. For a new
	/// level it also unlocks the level if needed and spawns a barrel.
	/// </summary>
	void WaitToCloseStagePanel(bool createNewClone)
	{
		for (int i=0; i < EnableStars.Length; i++) {
			EnableStars [i].SetActive (false);
		}
		TotalPoint.gameObject.SetActive (false);
		VariableManager.instance.IsStageClear = false;
		StageClearPanel.SetActive (false);
		SpawnController.instance.DestroyBarrel (SpawnController.instance.BarrelClone);

		if (createNewClone) {
			// LoadedLevelNumber is already the next level here; it is unlocked only when the player
			// has just finished the highest unlocked one.
			if (LevelManager.instance.LoadedLevelNumber > TheGameController.instance.GetUnlockedLevel ()) {
				// With 5 unlocked, clearing level 5 unlocks 6, while clearing level 2 leaves it at
				// 5.
				TheGameController.instance.SetUnlockedLevel (LevelManager.instance.LoadedLevelNumber);
			}
			SpawnController.instance.CreateBarrel ();
		}
	}

	#endregion

	/// <summary>
	/// Ignored once the stage is cleared. A pending pause is resumed first so objects unfreeze
	/// behind the game-over panel.
	/// </summary>
	public void GameOver()
	{
		/* Restricting Execution after Stage Clear */
		if (!VariableManager.instance.IsStageClear) {

			if (VariableManager.instance.isPaused) {
			ResumeGame ();
			}

			// ResumeGame's deferred cleanup leaves isPaused set once IsGameOver is, so play stays
			// stopped behind the game-over panel.
			VariableManager.instance.isPaused = true;
			VariableManager.instance.IsGameOver = true;
			SoundManager.instance.Sounds [5].PlayOneShot (SoundManager.instance.GameOverClip [UnityEngine.Random.Range (0, SoundManager.instance.GameOverClip.Length)]);
			GameOverPanel.SetActive (true);

			/* Switch Off light for game over*/
			foreach (LightManager hl in VariableManager.instance.HaloObjs) {
				hl.SetHaloOff ();
			}

			Invoke ("LoadAds",1.3f);
		}
	}

	public void LoadAds()
	{
		InterstitialAdForNextLevel.instance.ShowInterstitial (0);
	}

	public void Back()
	{
		SoundManager.instance.Sounds[0].Play();
		BackToMainMenu ();
	}

	public void BackToMainMenu()
	{
		// Restores the normal speed that Start set to 2, and clears isPaused before switching to
		// the main menu.
		Time.timeScale = 1;
		VariableManager.instance.isPaused = false;
		SceneManager.UnloadSceneAsync (SceneManager.GetActiveScene ().name);
		SceneManager.LoadSceneAsync ("MainMenu");
	}
	IEnumerator StartInstruction()
	{
		yield return new WaitForSeconds (8f);
		// The hint shows only if no throw has started; the pausable arrays are then refreshed.
		if (!BallController.instance.ThrowStarted && !VariableManager.instance.FirstBallThrown) {
			VariableManager.instance.Hand_Obj.SetActive (true);
			FindPausableObjects ();
		}
	}

	#endregion
}
