/*
 * Scores this object once when it enters a ScoreFloor trigger before game over. It adds 100
 * points, checks and saves the level record, and takes one barrel off the count. The last barrel
 * plays a level-complete clip and calls StageClear 1.5 s later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[DisallowMultipleComponent]
public class HitController : MonoBehaviour
{
	private bool scoredOnce;

	#region Unity methods
	void OnTriggerEnter (Collider target)
	{
		if (target.CompareTag ("ScoreFloor") && !VariableManager.instance.IsGameOver && !scoredOnce) {
			scoredOnce = true;
			/* Update GamePlay Score */
			VariableManager.instance.GameplayScore += 100;
			VariableManager.instance.ScoreText.GetComponent<TextMesh> ().text = "" + VariableManager.instance.GameplayScore;
			// Record effects play once per stage, but every higher score is saved: with 300
			// stored, reaching 400 and then 500 saves both.
			if (VariableManager.instance.GameplayScore > PlayerPrefs.GetInt ("Level" + LevelManager.instance.LoadedLevelNumber)) {
				if (!VariableManager.instance.HighScoredOnce ) { //To avoid multiple sound on single new record
					VariableManager.instance.HighScoredOnce = true;
					VariableManager.instance.NewRecord.SetActive (true);
					SoundManager.instance.Sounds [8].Play ();
				}
				PlayerPrefs.SetInt ("Level" + LevelManager.instance.LoadedLevelNumber, VariableManager.instance.GameplayScore);
			}

			TheGameController.instance.NumberOfBarrels--;

			transform.parent = null;

			SpawnController.instance.ResetRBArray ();



			if (TheGameController.instance.NumberOfBarrels == 0)
			{
				// Random.Range(0, 3) picks index 0, 1 or 2.
				SoundManager.instance.Sounds [6].PlayOneShot (SoundManager.instance.LevelCompleteClip [UnityEngine.Random.Range (0, 3)]);

				/* Wait to Load New Barrels */
				StartCoroutine (WaitToLoadNewBarrels ());
			}
		}
	}

	IEnumerator WaitToLoadNewBarrels ()
	{
		yield return new WaitForSeconds (1.5f);

		GamePlayController.instance.StageClear ();
	}

	IEnumerator WaitToResetTimeScale ()
	{
		yield return new WaitForSeconds (0.1f);

		Time.timeScale = 1;
	}

	#endregion

}
