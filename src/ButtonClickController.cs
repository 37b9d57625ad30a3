/*
 * Routes a press on this collider-bearing object by its GameObject name. Most cases play the click
 * sound and then run a menu action, open a store page, toggle sound or music, or start play.
 */
using UnityEngine;

public class ButtonClickController : MonoBehaviour
{
	void OnMouseDown ()
	{
		switch (gameObject.name) {

		case "MoreGame":
			SoundManager.instance.Sounds [0].Play ();
			MenuController.instance.OpenMoreGame ();
			break;

		case "JungleBird":
			SoundManager.instance.Sounds [0].Play ();
			Application.OpenURL ("market://details?id=com.solridex.junglebirdrun");
			break;

		case "CanShoot":
			SoundManager.instance.Sounds [0].Play ();
			Application.OpenURL ("market://details?id=com.solridex.canshootunlimited");
			break;

		case "TomDance":
			SoundManager.instance.Sounds [0].Play ();
			Application.OpenURL ("market://details?id=com.solridex.dancetomdancingtom");
			break;

		case "Sound":
			SoundManager.instance.Sounds [0].Play ();
			// The Sound, Music, Share and default cases give this object a small (1, 1, 1) push
			// through its Rigidbody, so the object must have one.
			transform.GetComponent<Rigidbody> ().velocity = new Vector3 (1, 1, 1);
			SoundManager.instance.ChangeSoundMaterial ();
			break;

		case "Music":
			SoundManager.instance.Sounds [0].Play ();
			transform.GetComponent<Rigidbody> ().velocity = new Vector3 (1, 1, 1);
			SoundManager.instance.ChangeMusicMaterial ();
			break;

		case "Share":
			SoundManager.instance.Sounds [0].Play ();
			transform.GetComponent<Rigidbody> ().velocity = new Vector3 (1, 1, 1);
			break;

		case "Play":
			SoundManager.instance.Sounds [0].Play ();
			MenuController.instance.PlayGame ();
			// The interstitial shown here loads the level scene once it is closed, or at once when
			// no ad is ready.
			InterstitialAdForPlay.instance.ShowInterstitial (0);
			break;

		case "QuitGame":
			SoundManager.instance.Sounds [0].Play ();
			MenuController.instance.ExitGame ();
			break;

		case "CancelQuitGame":
			SoundManager.instance.Sounds [0].Play ();
			MenuController.instance.CancelExit ();
			Application.OpenURL ("market://details?id=com.solridex.boxshoot3d");
			break;

		case "Collider":
			SoundManager.instance.Sounds [0].Play ();
			// Here the push goes to the parent's Rigidbody instead of this object's.
			transform.parent.GetComponent<Rigidbody> ().velocity = new Vector3 (1, 1, 1);
			break;



		default:
			// Names that are not listed get no click sound, only the push.
			transform.GetComponent<Rigidbody> ().velocity = new Vector3 (1, 1, 1);
			break;
		}

	}
}
