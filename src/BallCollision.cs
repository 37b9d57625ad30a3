/*
 * Reacts to collisions on the object it is attached to. When the other object is tagged
 * FinalPlayer in the GamePlay_BallBased scene while crates remain, it stops the animations and
 * frees the rigidbody constraints of the pausable objects listed in VariableManager. It then
 * starts a coroutine that keeps polling the crate rigidbodies and calls
 * GamePlayController.GameOver once all of them are asleep. An object named CrateBlast is untagged
 * and has its HitController enabled instead.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

#region [Class Definition]
/// <summary>
/// Represents the Entity function:
/// Ball collision
/// </summary>
[DisallowMultipleComponent]
public class BallCollision : MonoBehaviour
{
    #region [Variables]
    /// <summary>
    /// Set on each poll to whether any crate rigidbody was awake, then read after the scan.
    /// </summary>
    bool _RbInMotion;
    #endregion
    #region [MonoBehavior CallBacks]
    #region [Collision Events]
    /// <summary>
    /// Raises the collision enter event.
    /// </summary>
    /// <param name="target">Target.</param>
    void OnCollisionEnter(Collision target)
    {
        if (target.gameObject.CompareTag("FinalPlayer"))
        {
            // Both the scene name and a positive crate count are required; in other scenes, or
            // with no crates left, this branch does nothing.
            if (SceneManager.GetActiveScene().name.Equals("GamePlay_BallBased") &&
                TheGameController.instance.NumberOfBarrels > 0)
            {
                foreach (AnimationController obj in VariableManager.instance.PausableObjs_2)
                {
                    obj.StopAnimation();
                }
                foreach (RBController obj in VariableManager.instance.PausableObjs_1)
                {
                    obj.UnfreezeRbConstraints();
                }
                // Polling starts only after the constraints are freed, so the crates it checks are
                // no longer held in place by them.
                StartCoroutine(CheckForBarrelRB());
            }
        }
        if (target.gameObject.name.Equals("CrateBlast"))
        {
            // The object is untagged and its HitController enabled on every hit with this name; a
            // repeated hit just repeats both assignments.
            target.gameObject.tag = "Untagged";
            target.gameObject.GetComponent<HitController>().enabled = true;
        }
    }
    #endregion
    #endregion
    #region [Coroutines]
    /// <summary>
    /// Checks for barrel RB
    /// </summary>
    /// <returns>The for barrel RB.</returns>
    IEnumerator CheckForBarrelRB()
    {
        // Even a wait this short yields until a later frame, so each poll runs at most once per
        // frame.
        yield return new WaitForSeconds(0.0000000001f);
        // While paused nothing is checked, but a new copy of the coroutine is started, so polling
        // carries on after unpausing.
        if (!VariableManager.instance.isPaused)
        {
            if (!VariableManager.instance.IsStageClear)
            {
                // Scans the crates in order and stops at the first awake one; e.g. with three
                // crates where the second is awake, _RbInMotion ends true after two checks.
                for (int i = 0; i < VariableManager.instance.BarrelRB.Length; i++)
                {
                    if (!VariableManager.instance.BarrelRB[i].IsSleeping())
                    {
                        _RbInMotion = true;
                        break;
                    }
                    else
                    {
                        _RbInMotion = false;
                    }
                }
                // Once everything settles with crates left, the game ends.
                if (!_RbInMotion && TheGameController.instance.NumberOfBarrels > 0)
                {
                    GamePlayController.instance.GameOver();
                }
                else
                {
                    // Polling continues only while BarrelCloneGenerated is false; once it is true
                    // the chain ends, and a cleared stage also ends it with no game over.
                    if (!VariableManager.instance.BarrelCloneGenerated)
                    {
                        StartCoroutine(CheckForBarrelRB());
                    }
                }
            }
        }
        else
        {
            StartCoroutine(CheckForBarrelRB());
        }
    }
    #endregion
}
#endregion
