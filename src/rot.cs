using UnityEngine;

public class rot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Half a degree per frame, so speed follows frame rate: 30°/s at 60 fps.
		transform.Rotate(new Vector3(0,0.5f,0));
	}
}
