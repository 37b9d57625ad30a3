/*
 * Pauses and resumes this object's Animator through playback mode, and StopAnimation disables it.
 * The Animator is cached in Start, so these calls need Start to have run.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class AnimationController : MonoBehaviour
{
	Animator _anim;

	#region Unity methods

	void Start ()
	{
		_anim = GetComponent<Animator> ();
	}

	#endregion

	#region User-Defined methods

	public void FreezeAnimation ()
	{
		_anim.StartPlayback ();
	}

	public void UnfreezeAnimation ()
	{
		_anim.StopPlayback ();
	}

	public void StopAnimation(){
		_anim.enabled = false;
	}
	#endregion

}
