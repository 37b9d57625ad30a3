using UnityEngine;

[DisallowMultipleComponent]
public class HitDangerCrate : MonoBehaviour
{
	///  To avoid GameOver multiple times  ///
	private bool GameOverTriggered = false;

	#region Unity methods

	/// <summary>
	/// The flag makes sure the first touch of the danger floor triggers game over only once.
	/// </summary>
	void OnTriggerEnter(Collider target)
	{
		if (target.CompareTag ("DangerFloor")) {
			if (!GameOverTriggered) {
				GameOverTriggered = true;
				VariableManager.instance.IsGameOver = true;
				GamePlayController.instance.GameOver ();
			}
		}

	}

	#endregion
}
