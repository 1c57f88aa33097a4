using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the phase of the first touch; Stationary and Canceled leave the text unchanged.
/// </summary>
public class captureTest : MonoBehaviour {

	public Text ttex;

	// Use this for initialization
	void Start () {
		
			}
	
	// Update is called once per frame
	void Update () {

		// touch
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch (0);
			if (touch.phase == TouchPhase.Began) {
				ttex.text = "began";
			} else if (touch.phase == TouchPhase.Moved) {
				ttex.text = "move";
			} else if (touch.phase == TouchPhase.Ended) {
				ttex.text = "end";
			}
		}

	}
}
