/*
 * Turns this object into an extra ball the first time a ball hits it. It plays a sound, swaps its
 * material, spawns a particle and a text, adds one to NumberOfBalls and updates the
 * remaining-balls display. Once the object touches the ball floor it counts as scored and can no
 * longer grant a ball.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class ExtraBallCanHitController : MonoBehaviour
{
	///  To avoid instantiating the Extra Ball Particle System multiple times  ///
	private bool ExtraBallAchieved = false;
	private bool isScored = false;

	#region Unity methods

	void OnCollisionEnter (Collision target)
	{
		if (target.gameObject.CompareTag ("Player")) {
			AchieveExtraBall ();

			// With more than one ball left, the current ball loses its FinalPlayer tag.
			if (TheGameController.instance.NumberOfBalls > 1 && VariableManager.instance.CurrentPlayer.tag.Equals ("FinalPlayer")) {
				VariableManager.instance.CurrentPlayer.tag = "Player";
			}

		}
		if (target.gameObject.CompareTag ("FinalPlayer")) {
			AchieveExtraBall ();

			// This is checked after AchieveExtraBall's increment, so a count that has just risen
			// from 0 to 1 spawns a new ball.
			if (TheGameController.instance.NumberOfBalls == 1) {
				SpawnController.instance.CreateBall ();
			}

			target.gameObject.tag = "Player";
		}

		if (target.gameObject.name.Contains ("BallFloor")) {
			isScored = true;
			GetComponent<Renderer> ().sharedMaterial = VariableManager.instance.ExtraBallMaterial;
		}
	}

	#endregion

	#region User-Defined methods
	void AchieveExtraBall ()
	{
		if (!ExtraBallAchieved && !isScored) {
			SoundManager.instance.Sounds [4].Play ();
			ExtraBallAchieved = true;
			GetComponent<Renderer> ().sharedMaterial = VariableManager.instance.ExtraBallMaterial;
			GameObject particle = Instantiate (VariableManager.instance.ExtraBallParticle, transform.position, Quaternion.identity);
			Destroy (particle, 2.0f);

			GameObject text = Instantiate (VariableManager.instance.ExtraBallText, transform.position, Quaternion.identity);
			Destroy (text, 1.5f);

			TheGameController.instance.NumberOfBalls++;


			/* For LeftBalls which has max. of 3 balls. After that it will be default*/
			if (TheGameController.instance.NumberOfBalls <= 3) {
				// The display has materials for 0 to 3 balls. Going from 2 to 3 sets index 3,
				// while a fourth ball leaves the display unchanged.
				VariableManager.instance.LeftBalls.GetComponent<Renderer> ().sharedMaterial = VariableManager.instance.LeftBallMaterial [TheGameController.instance.NumberOfBalls];
			}
		} 
	}

	#endregion
}
