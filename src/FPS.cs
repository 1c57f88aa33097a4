/*
 * Caps the frame rate at 60 and shows a smoothed frames-per-second figure in a UI text.
 */
using UnityEngine;
using UnityEngine.UI;


public class FPS : MonoBehaviour
{
	public Text text;
	float fps = 60.0f;
	
	void Awake(){
		Application.targetFrameRate = 60;
	}
	
	void LateUpdate()
	{
		// At 1/60 s per frame, k is about 0.032.
		float k = Time.deltaTime / (0.500f + Time.deltaTime);
		float nowFps = 1.0f/Time.deltaTime;
		fps = Mathf.Lerp(fps,nowFps,k);
		text.text = Mathf.RoundToInt(fps) + "fps";
	}
}
