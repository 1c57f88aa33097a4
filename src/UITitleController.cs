using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// The title screen: the first tap starts a fade-out, and the scene changes once the fade is fully
/// opaque.
/// </summary>
public class UITitleController : MonoBehaviour {
	// ゲームシステムコントローラ
	static GameSystemController gsCtrl;

	// フェードコントローラ	
	private FadeCtrl fadeCtrl;

	// コントローラ状変
	private UIState uiStatus = UIState.INITIALIZE;
	public enum UIState{
		INITIALIZE ,END
	};


	// Use this for initialization
	void Start () {
		gsCtrl = GameObject.Find("GameSystemController").GetComponent<GameSystemController>();

		// フェードオブジェクト取得
		fadeCtrl = GameObject.Find("Canvas/Fade").GetComponent<FadeCtrl>();

	}
	
	// Update is called once per frame
	void Update () {
		// カメラ画面に遷移
		if(uiStatus == UIState.END && fadeCtrl.fadealpha >= 1f){
			gsCtrl.ChangeScene();
		}
	}
	
	/// <summary>
	/// 画面タッチ時の処理
	/// </summary>
	public void OnClick(){
		// 開始のタップの場合
		if(uiStatus == UIState.INITIALIZE){
			// Flushed at once so that the next scene can read this value.
			PlayerPrefs.SetInt("FromTitle",1);
			PlayerPrefs.Save();
			uiStatus = UIState.END;
			fadeCtrl.fadeOut();
		}
	
	}


}
