/*
 * Escape on the level screen plays the click sound and loads the main menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelSceneController : MonoBehaviour
{
	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			SoundManager.instance.Sounds [0].Play ();
			SceneManager.LoadScene ("MainMenu");
		}
	}
}
