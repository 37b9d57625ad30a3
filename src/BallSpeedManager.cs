/*
 * Gives a brief slow motion: 0.1 seconds after it starts, time runs at half speed, and then it
 * returns to normal.
 */
using System.Collections;
using UnityEngine;

[DisallowMultipleComponent]
public class BallSpeedManager : MonoBehaviour {

    public static BallSpeedManager instance;

    void Awake() {
        instance = this;
    }

    public IEnumerator WaitForSlowMotion() {
        yield return new WaitForSeconds(0.1f);
        Time.timeScale = 0.5f;
        StartCoroutine(WaitForStopSlowMotion());
    }

    IEnumerator WaitForStopSlowMotion() {
        // This wait runs on scaled time, so at half speed it lasts about one real second.
        yield return new WaitForSeconds(0.5f);
        Time.timeScale = 1f;
    }
}
