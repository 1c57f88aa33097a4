/*
 * Drives the "Directional Light" intensity from the GameSystemController's SettingLight value once
 * that controller appears in the scene.
 */
using UnityEngine;

public class lightCtrl : MonoBehaviour {
	
	private Light lctrl;
	GameSystemController gs;
	bool gsFlg = false;
	bool lightFlg = false;

	// Use this for initialization
	void Start () {
	gsFlg = false;
		lightFlg = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Polls by name each frame until the controller is found, then reapplies the intensity
		// every frame while lightFlg stays false.
		if(!gsFlg){
			gsCheck();
		}else if(!lightFlg){
			lightCheck();
		}
	}
	
	void gsCheck(){
		GameObject gsObj = GameObject.Find("GameSystemController");
		if (gsObj != null) gs = gsObj.GetComponent<GameSystemController>();
		
		if(gs != null){
			lctrl = GameObject.Find("Directional Light").GetComponent<Light>();
			gsFlg = true;
		}
	}

	void lightCheck(){

		if(!lightFlg){
			// Example: SettingLight 5 gives 0.2 + 0.8 = 1.0.
			lctrl.intensity = 0.2f + 0.16f * gs.SettingLight;
		}

		   
	}


}
