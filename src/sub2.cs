using UnityEngine;

public class sub2 : MonoBehaviour {


	bool LoadEndFlg;


	// Use this for initialization
	void Start () {
		LoadEndFlg = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Stops the indicator started by mainCtrl.Load, only on the first frame.
		if(LoadEndFlg)
		{
			Handheld.StopActivityIndicator();
			LoadEndFlg = false;
		}
	}

	public void mainRet(){

		Application.LoadLevel("main");
	}
}
