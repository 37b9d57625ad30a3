/*
 * Reacts when a ball strikes this object. It plays a hit sound, reshapes the ball's velocity
 * according to where the pointer's x lies, and spawns a particle that is destroyed 1.5 s later.
 * Objects under a parent whose name contains "Swing" stay fully frozen until their first
 * collision.
 */
using System;
using UnityEngine;

[DisallowMultipleComponent]
public class BallDirection : MonoBehaviour
{
							#region Unity methods

	void Start()
	{
		if (transform.parent.name.Contains ("Swing")) {
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		}
	}

	void OnCollisionEnter(Collision target)
	{
		// Any collision releases the freeze set in Start, not only a collision with a ball.
		transform.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;
		if (target.gameObject.CompareTag ("Player") || target.gameObject.CompareTag("FinalPlayer")) {

			/* Play Ball collision sound */
			SoundManager.instance.Sounds [1].PlayOneShot (SoundManager.instance.CanHitClip [UnityEngine.Random.Range (0, SoundManager.instance.CanHitClip.Length)]);

			if (target.gameObject.GetComponent<Rigidbody> () != null) {
				// A pointer x between 0 and 150 scales the ball's x speed by 1.5 and zeroes y and
				// z, so (2, 3, 5) becomes (3, 0, 0).
				if (Input.mousePosition.x > 0 && Input.mousePosition.x < 150) {
					Vector3 ball_velocity = target.gameObject.GetComponent<Rigidbody> ().velocity;

						ball_velocity.x *= 1.5f;
					ball_velocity.y = 0;
					ball_velocity.z = 0;

					target.gameObject.GetComponent<Rigidbody> ().velocity = ball_velocity;
				} else if (Input.mousePosition.x > 600 && Input.mousePosition.x < 720) {
					Vector3 ball_velocity = target.gameObject.GetComponent<Rigidbody> ().velocity;

						// Between 600 and 720 the x speed is scaled by -1.5 instead, which
						// reverses it: an x of 2 becomes -3.
						ball_velocity.x *= -1.5f;
					ball_velocity.y = 0;
					ball_velocity.z = 0;

					target.gameObject.GetComponent<Rigidbody> ().velocity = ball_velocity;
				}
				else{
					Vector3 ball_velocity = target.gameObject.GetComponent<Rigidbody> ().velocity;
					// Anywhere else the ball is stopped outright.
					ball_velocity.x = 0;
					ball_velocity.y = 0;
					ball_velocity.z = 0;

					target.gameObject.GetComponent<Rigidbody> ().velocity = ball_velocity;
				}
			}

			/* Instantiate Collsion Particle */
			GameObject particle = Instantiate (VariableManager.instance.CylinderParticle, target.transform.position, Quaternion.identity);
			Destroy (particle, 1.5f);
		}
	}

	#endregion

	#region User-Defined methods
	public void DestroySelf()
	{
		Destroy (gameObject);
	}

	#endregion

}
