/*
 * Applies the GameSystemController's SettingVolume to the "soundTop" AudioSource, muting it when
 * the resulting volume is below 0.1.
 */
using UnityEngine;

public class volumeCtrl : MonoBehaviour {
	
	private AudioSource vctrl;
	GameSystemController gs;
	bool gsFlg = false;
	bool volumeFlg = false;
	
	// Use this for initialization
	void Start () {
	gsFlg = false;
		volumeFlg = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!gsFlg){
			gsCheck();
		}else if(!volumeFlg){
			volumeCheck();
		}
	}
	
	/// <summary>
	/// The AudioSource is looked up only after the controller has been found.
	/// </summary>
	void gsCheck(){
		GameObject gsObj = GameObject.Find("GameSystemController");
		if (gsObj != null) gs = gsObj.GetComponent<GameSystemController>();
		
		if(gs != null){
			vctrl = GameObject.Find("soundTop").GetComponent<AudioSource>();
			gsFlg = true;
		}
	}
	
	void volumeCheck(){
		
		if(!volumeFlg){
			// SettingVolume 1 gives 0 and mutes; 6 gives 1.0.
			vctrl.volume = 0f + 0.2f * (gs.SettingVolume - 1);
			if (vctrl.volume < 0.1f) {
				vctrl.mute = true;
			} else {
				vctrl.mute = false;
			}

		}
	}
}
