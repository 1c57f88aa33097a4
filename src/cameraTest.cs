using UnityEngine;

/// <summary>
/// Mouse button 0 also reports a first touch on mobile, since Unity maps touches to the mouse.
/// </summary>
public class cameraTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButtonDown(0)){
		
		}
	}
}
