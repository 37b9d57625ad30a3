using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SplashScript : MonoBehaviour {

    public Image SplashScrollbar;

    void FixedUpdate() {
        // Image clamps fillAmount at 1, so the exact comparison can succeed. Filling takes 500
        // fixed steps, which is 10 s at the default 0.02 s step.
        SplashScrollbar.fillAmount += 0.002f;
        if(SplashScrollbar.fillAmount == 1f) {
            StartCoroutine(WaitToLoadMenu());
            // Filling stops here, so the menu and its ad are asked for once.
            enabled = false;
        }
    }

    IEnumerator WaitToLoadMenu() {
        yield return new WaitForSeconds(0.1f);
        InterstitialAdForLoding.instance.ShowInterstitial(0);
    }
}
