using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Persists across scene loads and holds the catalogue, the current selection and the user settings
/// that the AR scenes read by finding this object by name.
/// </summary>
public class GameSystemController : MonoBehaviour
{
	public enum MarkerFrame {
		FLOOR,
		BOARD
	}
	/// <summary>
	/// SelectedItem drives what gets instantiated; an entry whose id is 0 means nothing chosen yet.
	/// </summary>
	public struct SelectedItem {
		public DataItemModel    sModel;
		public DataItemMotion   sMotion;
		public DataItemBackground sBackground;
	}
	/// <summary>
	/// InterestedItem has the same shape as SelectedItem but is kept separately.
	/// </summary>
	public struct InterestedItem {
		public DataItemModel    sModel;
		public DataItemMotion   sMotion;
		public DataItemBackground sBackground;
	}
	public SelectedItem     selectedItem;
	public InterestedItem   interestedItem;
	public MarkerFrame  markerFrame;
	
	public DataUser MyUser { get; set; }
	public List<DataItemModel> MyModelList { get; set; }
	public List<DataItemMotion> MyMotionList { get; set; }
	public List<DataItemBackground> MyBackgroundList { get; set; }
	
	public float SettingVolume { get; set; }
	public float SettingTiming { get; set; }
	public float SettingLight { get; set; }

	public bool isSetup { get; set; }	
	public int lastTrackingFoundNo { get; set; }
	public bool isForcePause { get; set; }
	
	public Text progTex;

	void Awake ()
	{
		GameObject.DontDestroyOnLoad(gameObject);
	}
	
	// Use this for initialization
	void Start ()
	{
		// GetString returns an empty string when the key was never saved.
		string selUserId = PlayerPrefs.GetString("UserId");
		string selUserName = PlayerPrefs.GetString("UserName");
		MyUser = new DataUser(selUserId, selUserName);
		
		MyModelList = new List<DataItemModel>();
		int ItemModelIdItemModel = 0;
		string ItemModelNameItemModel = null;
		string ItemModelAuthorItemModel = null;
		string ModelModelPathItemModel = null;
		string ModelPreviewImgPathItemModel = null;
		string ModelPreviewImgPathListItemModel = null;
		int ModelRelatedMotionIdItemModel = 0;
		
		ItemModelIdItemModel = 1;
		ItemModelNameItemModel = "SNOW RENTETEC 2016";
		ItemModelAuthorItemModel = "Author01";
		ModelModelPathItemModel = "Models/model1/model_pref";
		ModelPreviewImgPathItemModel = "Images/ItemModel/snow_big";
		ModelPreviewImgPathListItemModel = "Images/ItemModel/snow_list";
		// Each model names the motion loaded with it when only one of the pair is chosen; the ids
		// must match an entry in MyMotionList.
		ModelRelatedMotionIdItemModel = 1;
		MyModelList.Add(new DataItemModel(
			ItemModelIdItemModel,
			ItemModelNameItemModel, ItemModelAuthorItemModel,
			ModelModelPathItemModel, ModelPreviewImgPathItemModel, ModelPreviewImgPathListItemModel,
			ModelRelatedMotionIdItemModel));

		ItemModelIdItemModel = 2;
		ItemModelNameItemModel = "マジカルミライ2015";
		ItemModelAuthorItemModel = "Author01";
		ModelModelPathItemModel = "Models/model2/model_pref";
		ModelPreviewImgPathItemModel = "Images/ItemModel/magical_big";
		ModelPreviewImgPathListItemModel = "Images/ItemModel/magical_list";
		ModelRelatedMotionIdItemModel = 2;
		MyModelList.Add(new DataItemModel(
			ItemModelIdItemModel,
			ItemModelNameItemModel, ItemModelAuthorItemModel,
			ModelModelPathItemModel, ModelPreviewImgPathItemModel, ModelPreviewImgPathListItemModel,
			ModelRelatedMotionIdItemModel));

		ItemModelIdItemModel = 3;
		ItemModelNameItemModel = "SNOW RENTETEC 2011";
		ItemModelAuthorItemModel = "Author02";
		ModelModelPathItemModel = "Models/model3/model_pref";
		ModelPreviewImgPathItemModel = "Images/ItemModel/sky_big";
		ModelPreviewImgPathListItemModel = "Images/ItemModel/sky_list";
		ModelRelatedMotionIdItemModel = 3;
		MyModelList.Add(new DataItemModel(
			ItemModelIdItemModel,
			ItemModelNameItemModel, ItemModelAuthorItemModel,
			ModelModelPathItemModel, ModelPreviewImgPathItemModel, ModelPreviewImgPathListItemModel,
			ModelRelatedMotionIdItemModel));

		MyMotionList = new List<DataItemMotion>();
		int ItemMotionIdItemMotion = 0;
		string ItemMotionNameItemMotion = null;
		string ItemMotionAuthorItemMotion = null;
		string MotionCharaNameItemMotion = null;
		string MotionPathItemMotion = null;
		string MotionAnimationStateItemMotion = null;
		string MotionFacePathItemMotion = null;
		string MotionPreviewImgPathItemMotion = null;
		string MotionPreviewImgPathListItemMotion = null;
		int MotionRelatedModelIdItemMotion = 0;
		string MusicMusicNameItemMotion = null;
		string MusicAuthorItemMotion = null;
		string MusicPathItemMotion = null;
		
		ItemMotionIdItemMotion = 1;
		ItemMotionNameItemMotion = "SNOW RENTETEC 2016";
		ItemMotionAuthorItemMotion = "Author03";
		MotionCharaNameItemMotion = "Author04";
		MotionPathItemMotion = "Motions/motion1/model1";
		// Must match a state name in the animator controller loaded from MotionPath.
		MotionAnimationStateItemMotion = "Base Layer.motion1";
		MotionFacePathItemMotion = "Motions/motion1/motion1.anim";
		MotionPreviewImgPathItemMotion = "Images/ItemMotion/motion_big";
		MotionPreviewImgPathListItemMotion = "Images/ItemMotion/motion_list";
		// Motion points back to its model id so a model can be filled in from a motion pick.
		MotionRelatedModelIdItemMotion = 1;
		MusicMusicNameItemMotion = "雪がとける前に";
		MusicAuthorItemMotion = "doriko";
		MusicPathItemMotion = "Sounds/sound1/sound";
		MyMotionList.Add(new DataItemMotion(
			ItemMotionIdItemMotion,
			ItemMotionNameItemMotion, ItemMotionAuthorItemMotion,
			MotionCharaNameItemMotion, MotionPathItemMotion, MotionFacePathItemMotion, MotionAnimationStateItemMotion,
			MotionPreviewImgPathItemMotion, MotionPreviewImgPathListItemMotion,
			MotionRelatedModelIdItemMotion, MusicMusicNameItemMotion, MusicAuthorItemMotion, MusicPathItemMotion));

		ItemMotionIdItemMotion = 2;
		ItemMotionNameItemMotion = "マジカルミライ2015";
		ItemMotionAuthorItemMotion = "Author03";
		MotionCharaNameItemMotion = "Author04";
		MotionPathItemMotion = "Motions/motion2/model2";
		MotionAnimationStateItemMotion = "Base Layer.motion2";
		MotionFacePathItemMotion = "Motions/motion2/motion2.anim";
		MotionPreviewImgPathItemMotion = "Images/ItemMotion/motion_big";
		MotionPreviewImgPathListItemMotion = "Images/ItemMotion/motion_list";
		MotionRelatedModelIdItemMotion = 2;
		MusicMusicNameItemMotion = "Hand in Hand";
		MusicAuthorItemMotion = "kz(livetune)";
		MusicPathItemMotion = "Sounds/sound2/sound";
		MyMotionList.Add(new DataItemMotion(
			ItemMotionIdItemMotion,
			ItemMotionNameItemMotion, ItemMotionAuthorItemMotion,
			MotionCharaNameItemMotion, MotionPathItemMotion, MotionFacePathItemMotion, MotionAnimationStateItemMotion,
			MotionPreviewImgPathItemMotion, MotionPreviewImgPathListItemMotion,
			MotionRelatedModelIdItemMotion, MusicMusicNameItemMotion, MusicAuthorItemMotion, MusicPathItemMotion));
		
		ItemMotionIdItemMotion = 3;
		ItemMotionNameItemMotion = "SNOW RENTETEC 2011";
		ItemMotionAuthorItemMotion = "Author03";
		MotionCharaNameItemMotion = "Author05";
		MotionPathItemMotion = "Motions/motion3/model3";
		MotionAnimationStateItemMotion = "Base Layer.motion3";
		MotionFacePathItemMotion = "Motions/motion3/motion3.anim";
		MotionPreviewImgPathItemMotion = "Images/ItemMotion/motion_big";
		MotionPreviewImgPathListItemMotion = "Images/ItemMotion/motion_list";
		MotionRelatedModelIdItemMotion = 3;
		MusicMusicNameItemMotion = "ステラ";
		MusicAuthorItemMotion = "骨盤P";
		MusicPathItemMotion = "Sounds/sound3/sound";
		MyMotionList.Add(new DataItemMotion(
			ItemMotionIdItemMotion,
			ItemMotionNameItemMotion, ItemMotionAuthorItemMotion,
			MotionCharaNameItemMotion, MotionPathItemMotion, MotionFacePathItemMotion, MotionAnimationStateItemMotion,
			MotionPreviewImgPathItemMotion, MotionPreviewImgPathListItemMotion,
			MotionRelatedModelIdItemMotion, MusicMusicNameItemMotion, MusicAuthorItemMotion, MusicPathItemMotion));


		MyBackgroundList = new List<DataItemBackground>();
		int ItemBackgroundIdItemBackground = 0;
		string ItemBackgroundNameItemBackground = null;
		string ItemBackgroundAuthorItemBackground = null;
		string BgPreviewImgPathItemBackground = null;
		
		ItemBackgroundIdItemBackground = 1;
		ItemBackgroundNameItemBackground = "とうもろこし畑";
		ItemBackgroundAuthorItemBackground = "Author06";
		BgPreviewImgPathItemBackground = "Images/ItemBackground/background_01";
		MyBackgroundList.Add(new DataItemBackground(
			ItemBackgroundIdItemBackground, ItemBackgroundNameItemBackground, ItemBackgroundAuthorItemBackground,
			BgPreviewImgPathItemBackground));

		ItemBackgroundIdItemBackground = 2;
		ItemBackgroundNameItemBackground = "海上の風景";
		ItemBackgroundAuthorItemBackground = "Author06";
		BgPreviewImgPathItemBackground = "Images/ItemBackground/background_02";
		MyBackgroundList.Add(new DataItemBackground(
			ItemBackgroundIdItemBackground, ItemBackgroundNameItemBackground, ItemBackgroundAuthorItemBackground,
			BgPreviewImgPathItemBackground));
		
		ItemBackgroundIdItemBackground = 3;
		ItemBackgroundNameItemBackground = "空への階段";
		ItemBackgroundAuthorItemBackground = "Author06";
		BgPreviewImgPathItemBackground = "Images/ItemBackground/background_03";
		MyBackgroundList.Add(new DataItemBackground(
			ItemBackgroundIdItemBackground, ItemBackgroundNameItemBackground, ItemBackgroundAuthorItemBackground,
			BgPreviewImgPathItemBackground));
		
		ItemBackgroundIdItemBackground = 4;
		ItemBackgroundNameItemBackground = "新緑";
		ItemBackgroundAuthorItemBackground = "Author06";
		BgPreviewImgPathItemBackground = "Images/ItemBackground/background_04";
		MyBackgroundList.Add(new DataItemBackground(
			ItemBackgroundIdItemBackground, ItemBackgroundNameItemBackground, ItemBackgroundAuthorItemBackground,
			BgPreviewImgPathItemBackground));


		// GetFloat returns 0 for a missing key, so any stored value below 1 is treated as unset
		// and replaced by the default 3.
		float TmpVolume = PlayerPrefs.GetFloat("SettingVolume");
		SettingVolume = (TmpVolume < 1.0f) ? 3.0f : TmpVolume;
		float TmpTiming = PlayerPrefs.GetFloat("SettingTiming");
		SettingTiming = (TmpTiming < 1.0f) ? 3.0f : TmpTiming;
		float TmpLight = PlayerPrefs.GetFloat("SettingLight");
		SettingLight = (TmpLight < 1.0f) ? 3.0f : TmpLight;
		
		// Ids default to 0 here, which RotTransController reads as no selection.
		selectedItem.sModel = new DataItemModel();
		selectedItem.sMotion = new DataItemMotion();
		selectedItem.sBackground = new DataItemBackground();
		interestedItem.sModel = new DataItemModel();
		interestedItem.sMotion = new DataItemMotion();
		interestedItem.sBackground = new DataItemBackground();
		
		lastTrackingFoundNo = 0;

		if(this.progTex != null) {
			progTex.text = "0.0";
		}
		
		isForcePause = false;
		// RotTransController waits for this flag before building the scene, so it must be set
		// last.
		isSetup = true;
	}

	/// <summary>
	/// Resets pause and the last found marker so the next scene starts from a clean tracking state.
	/// </summary>
	public void ChangeScene(string SceneName)
	{
		isForcePause = false;
		lastTrackingFoundNo = 0;

		StartCoroutine(LoadScene(SceneName));
	}

	public void ChangeScene()
	{
		isForcePause = false;
		lastTrackingFoundNo = 0;

		Application.LoadLevel("TopMenu");
	}

	IEnumerator LoadScene(string SceneName)
	{
		Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Small);
		Handheld.StartActivityIndicator();		

		// Start loading the level
		AsyncOperation ao = Application.LoadLevelAsync(SceneName);
		// Don't allow it to start until we say so
		ao.allowSceneActivation = false;
		
		// Do stuff whilst we're loading
		while (ao.progress < 0.9f)
		{
			// Update your progress bar etc.

			if(this.progTex != null) {
				progTex.text = ao.progress.ToString();
			}

			yield return new WaitForEndOfFrame();
		}
 
		// Start the level when we're ready
		ao.allowSceneActivation = true;

		// Frees assets the previous scene held once the new scene is released.
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();

		yield return null;
	}

}
