using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[DisallowMultipleComponent]
public class LevelManager : MonoBehaviour
{
	public static LevelManager instance;

	/* List of Level Selection Buttons */
	[SerializeField]
	private Button[] LevelButtons;

	/* Variable to get loaded level-number for setting BoxRow-Hurdles-DangerCrates */
	public int LoadedLevelNumber;

	#region Unity methods

	void Awake ()
	{
		// A manager kept from an earlier visit gives way to this scene's, which holds its buttons.
		if (instance != null) {
			Destroy (instance.gameObject);
		}
		instance = this;
		// Kept across scenes so that LoadedLevelNumber survives the move into gameplay.
		DontDestroyOnLoad (instance);
	}

	void Start ()
	{
		FillList ();
	}

	#endregion

	#region User-Defined methods

	void FillList ()
	{
		// Buttons are switched on for levels 1 up to the unlocked count, so LevelButtons must have
		// at least that many entries.
		for (int i = 0; i < TheGameController.instance.GetUnlockedLevel (); i++) {
			LevelButtons [i].interactable = true;
			LevelButtons [i].transform.GetChild (0).gameObject.SetActive (true);
			LevelButtons [i].transform.GetChild (1).gameObject.SetActive (true);

			for (int j = 0; j < PlayerPrefs.GetInt ("Level" + (i + 1) + "star"); j++) {
				// Star icons start at child index 3 of the button's first child; stored counts
				// from 1 to 3 turn on children 3 to 5.
				LevelButtons [i].transform.GetChild (0).transform.GetChild (j + 3).gameObject.SetActive (true);
			}

		}

	}
	#endregion
}
