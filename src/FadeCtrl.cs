/*
 * Fades the full-screen image named Fade by moving its alpha toward 0 or 1 each frame; it starts
 * opaque and fading in, and fadeOut reverses the direction.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeCtrl : MonoBehaviour {
	
	private FadeCtrl fadeinout;
	
	Image fadeImage;
	public float FadeTimeMax = 0.100f;
	public int fadeDir = -1;
	public float fadealpha = 1.0f;

	// Use this for initialization
	void Start () {
		fadeImage = GameObject.Find("Fade").GetComponent<Image>();
		fadealpha = 1.0f;
		fadeIn ();
	}
	
	// Update is called once per frame
	void Update () {
		FadeCalc();
	}

	public void fadeIn () {
		fadeDir = -1;
	}

	public void fadeOut () {
		fadeDir = 1;
	}

	private void FadeCalc() {
		// FadeTimeMax is the seconds for a full sweep: at 0.1 s and 30 fps, each frame moves alpha
		// by about 0.33.
		fadealpha += fadeDir * (1f/FadeTimeMax) * Time.deltaTime;
		fadealpha = Mathf.Clamp01(fadealpha);
		fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, fadealpha);
	}
}
