/*
 * Runs a timed splash: it fades the logo in at 0.5 s, starts fading it out at 3 s and loads the
 * Intro scene at 4.5 s, all measured from Start.
 */
using UnityEngine;

public class SplashLogoController : MonoBehaviour {

    private float timeBeforeFadeIn = 0.5f;
    private float timeBeforeFadeOut = 3.0f;
    private float timeBeforeScreenChange = 4.5f;

	void Start () 
    {
        Invoke("FadeInLogo", timeBeforeFadeIn);
        // FadeIn and FadeOut must be on this same object. A fully lit logo darkens by one unit per
        // second, so it is black by about 4 s, before the scene change.
        Invoke("FadeOutLogo", timeBeforeFadeOut);
        Invoke("SwitchScreen", timeBeforeScreenChange);
	}

    private void FadeInLogo()
    {
        GetComponent<FadeIn>().StartFading();
    }

    private void FadeOutLogo()
    {
        GetComponent<FadeOut>().StartFading();
    }

    private void SwitchScreen()
    {
        Application.LoadLevel("Intro");
    }
}
