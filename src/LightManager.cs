/*
 * Switches this object's Halo component, found by its type name, on or off; pause, stage clear and
 * game over use these.
 */
using UnityEngine;
using UnityEngine.UI;

public class LightManager : MonoBehaviour
{
	public void SetHaloOn(){
		Debug.Log ("here");
		(gameObject.GetComponent ("Halo") as Behaviour).enabled = true;
	}

	public void SetHaloOff(){
		(gameObject.GetComponent ("Halo") as Behaviour).enabled = false;
	}
}
