using UnityEngine;

public class AndroidSetting : MonoBehaviour
{
	/* Performance control script for Android */
	void Start()
	{
		/* Frame Rate */
		Application.targetFrameRate = 300;

		QualitySettings.vSyncCount = 0;
		QualitySettings.antiAliasing = 0;
		QualitySettings.shadowCascades = 0;
		QualitySettings.shadowDistance = 20.0f;

		/*Make the game alive all the times*/
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
