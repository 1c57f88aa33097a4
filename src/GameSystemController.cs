/*
 * Holds app-wide state that survives scene loads: the user read from PlayerPrefs, fixed catalogues
 * of models, motions and backgrounds, three settings, two selection sets, and flags that
 * RotTransController polls. Start fills everything and sets isSetup last, so readers wait on that
 * flag before touching the lists or selections. ChangeScene clears the pause flag and last tracked
 * marker, then switches scene, either asynchronously with progress text or directly to the top
 * menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameSystemController : MonoBehaviour
{
	public enum MarkerFrame {
		FLOOR,
		BOARD
	}
	/// <summary>
	/// The item set that RotTransController loads and plays; an entry whose id is 0 is treated
	/// there as not chosen.
	/// </summary>
	public struct SelectedItem {
		public DataItemModel    sModel;
		public DataItemMotion   sMotion;
		public DataItemBackground sBackground;
	}
	/// <summary>
	/// A second item set of the same shape as SelectedItem, kept separately; Start gives both sets
	/// fresh default entries.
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
	/// <summary>
	/// Number of the marker whose content last started playing; 0 means none, and
	/// RotTransController compares it with its own marker number when tracking resumes.
	/// </summary>
	public int lastTrackingFoundNo { get; set; }
	/// <summary>
	/// Each RotTransController polls this in Update and pauses or resumes to match it.
	/// </summary>
	public bool isForcePause { get; set; }
	
	public Text progTex;

	void Awake ()
	{
		// Keeps this object alive across scene loads so the lists, settings and selections
		// persist; RotTransController finds it by the name GameSystemController.
		GameObject.DontDestroyOnLoad(gameObject);
	}
	
	// Use this for initialization
	void Start ()
	{
		// GetString returns an empty string for a missing key, so a first run gets a user with an
		// empty id and name.
		string selUserId = PlayerPrefs.GetString("UserId");
		string selUserName = PlayerPrefs.GetString("UserName");
		MyUser = new DataUser(selUserId, selUserName);
		
		MyModelList = new List<DataItemModel>();
		int modelId = 0;
		string modelName = null;
		string modelArtist = null;
		string modelPath = null;
		string modelImgPath = null;
		string modelImgThumbnailPath = null;
		// The model catalogue is fixed in code; each entry's related motion id names the motion of
		// the same id built below, and RotTransController uses that link to fill a missing half of
		// the selection.
		int modelRelatedMotionId = 0;
		
		modelId = 1;
		modelName = "SNOW RENTETEC 2016";
		modelArtist = "Author01";
		modelPath = "Models/model1/model_pref";
		modelImgPath = "Images/ItemModel/snow_big";
		modelImgThumbnailPath = "Images/ItemModel/snow_list";
		modelRelatedMotionId = 1;
		MyModelList.Add(new DataItemModel(
			modelId,
			modelName, modelArtist,
			modelPath, modelImgPath, modelImgThumbnailPath,
			modelRelatedMotionId));

		modelId = 2;
		modelName = "マジカルミライ2015";
		modelArtist = "Author01";
		modelPath = "Models/model2/model_pref";
		modelImgPath = "Images/ItemModel/magical_big";
		modelImgThumbnailPath = "Images/ItemModel/magical_list";
		modelRelatedMotionId = 2;
		MyModelList.Add(new DataItemModel(
			modelId,
			modelName, modelArtist,
			modelPath, modelImgPath, modelImgThumbnailPath,
			modelRelatedMotionId));

		modelId = 3;
		modelName = "SNOW RENTETEC 2011";
		modelArtist = "Author02";
		modelPath = "Models/model3/model_pref";
		modelImgPath = "Images/ItemModel/sky_big";
		modelImgThumbnailPath = "Images/ItemModel/sky_list";
		modelRelatedMotionId = 3;
		MyModelList.Add(new DataItemModel(
			modelId,
			modelName, modelArtist,
			modelPath, modelImgPath, modelImgThumbnailPath,
			modelRelatedMotionId));

		MyMotionList = new List<DataItemMotion>();
		int motionId = 0;
		string motionName = null;
		string motionArtist = null;
		string motionDancer = null;
		string motionPath = null;
		string motionStateName = null;
		string motionFacePath = null;
		string motionImgPath = null;
		string motionImgThumbnailPath = null;
		// Each motion carries its animator controller path, face animation file, state name and
		// music path; its related model id points back at the model of the same number.
		int motionRelatedModelId = 0;
		string musicName = null;
		string musicArtist = null;
		string musicPath = null;
		
		motionId = 1;
		motionName = "SNOW RENTETEC 2016";
		motionArtist = "Author03";
		motionDancer = "Author04";
		motionPath = "Motions/motion1/model1";
		motionStateName = "Base Layer.motion1";
		motionFacePath = "Motions/motion1/motion1.anim";
		motionImgPath = "Images/ItemMotion/motion_big";
		motionImgThumbnailPath = "Images/ItemMotion/motion_list";
		motionRelatedModelId = 1;
		musicName = "雪がとける前に";
		musicArtist = "doriko";
		musicPath = "Sounds/sound1/sound";
		MyMotionList.Add(new DataItemMotion(
			motionId,
			motionName, motionArtist,
			motionDancer, motionPath, motionFacePath, motionStateName,
			motionImgPath, motionImgThumbnailPath,
			motionRelatedModelId, musicName, musicArtist, musicPath));

		motionId = 2;
		motionName = "マジカルミライ2015";
		motionArtist = "Author03";
		motionDancer = "Author04";
		motionPath = "Motions/motion2/model2";
		motionStateName = "Base Layer.motion2";
		motionFacePath = "Motions/motion2/motion2.anim";
		motionImgPath = "Images/ItemMotion/motion_big";
		motionImgThumbnailPath = "Images/ItemMotion/motion_list";
		motionRelatedModelId = 2;
		musicName = "Hand in Hand";
		musicArtist = "kz(livetune)";
		musicPath = "Sounds/sound2/sound";
		MyMotionList.Add(new DataItemMotion(
			motionId,
			motionName, motionArtist,
			motionDancer, motionPath, motionFacePath, motionStateName,
			motionImgPath, motionImgThumbnailPath,
			motionRelatedModelId, musicName, musicArtist, musicPath));
		
		motionId = 3;
		motionName = "SNOW RENTETEC 2011";
		motionArtist = "Author03";
		motionDancer = "Author05";
		motionPath = "Motions/motion3/model3";
		motionStateName = "Base Layer.motion3";
		motionFacePath = "Motions/motion3/motion3.anim";
		motionImgPath = "Images/ItemMotion/motion_big";
		motionImgThumbnailPath = "Images/ItemMotion/motion_list";
		motionRelatedModelId = 3;
		musicName = "ステラ";
		musicArtist = "骨盤P";
		musicPath = "Sounds/sound3/sound";
		MyMotionList.Add(new DataItemMotion(
			motionId,
			motionName, motionArtist,
			motionDancer, motionPath, motionFacePath, motionStateName,
			motionImgPath, motionImgThumbnailPath,
			motionRelatedModelId, musicName, musicArtist, musicPath));


		// RotTransController loads a background's sprite in the main scene only when the selected
		// background has a nonzero id.
		MyBackgroundList = new List<DataItemBackground>();
		int bgId = 0;
		string bgName = null;
		string bgArtist = null;
		string bgImgPath = null;
		
		bgId = 1;
		bgName = "とうもろこし畑";
		bgArtist = "Author06";
		bgImgPath = "Images/ItemBackground/background_01";
		MyBackgroundList.Add(new DataItemBackground(
			bgId, bgName, bgArtist,
			bgImgPath));

		bgId = 2;
		bgName = "海上の風景";
		bgArtist = "Author06";
		bgImgPath = "Images/ItemBackground/background_02";
		MyBackgroundList.Add(new DataItemBackground(
			bgId, bgName, bgArtist,
			bgImgPath));
		
		bgId = 3;
		bgName = "空への階段";
		bgArtist = "Author06";
		bgImgPath = "Images/ItemBackground/background_03";
		MyBackgroundList.Add(new DataItemBackground(
			bgId, bgName, bgArtist,
			bgImgPath));
		
		bgId = 4;
		bgName = "新緑";
		bgArtist = "Author06";
		bgImgPath = "Images/ItemBackground/background_04";
		MyBackgroundList.Add(new DataItemBackground(
			bgId, bgName, bgArtist,
			bgImgPath));


		// GetFloat returns 0 for a missing key, and any value below 1 counts as unset: 0 or 0.5
		// become the default 3.0, while a stored 2.0 stays 2.0.
		float TmpVolume = PlayerPrefs.GetFloat("SettingVolume");
		SettingVolume = (TmpVolume < 1.0f) ? 3.0f : TmpVolume;
		float TmpTiming = PlayerPrefs.GetFloat("SettingTiming");
		SettingTiming = (TmpTiming < 1.0f) ? 3.0f : TmpTiming;
		float TmpLight = PlayerPrefs.GetFloat("SettingLight");
		SettingLight = (TmpLight < 1.0f) ? 3.0f : TmpLight;
		
		// Both selection sets start from parameterless entries, which RotTransController reads as
		// nothing chosen when their ids are 0.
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
		// Set last so that a RotTransController polling this flag never sees half-filled lists or
		// selections.
		isSetup = true;
	}

	/// <summary>
	/// Clears the pause request and the last tracked marker first, so the next scene's players
	/// start unpaused and treat every marker as new.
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

		// Loads the top menu synchronously, with no spinner or progress text.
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
				// With activation held back, Unity reports progress only up to 0.9, so this text
				// climbs from 0 toward 0.9, which is why the loop stops there.
				progTex.text = ao.progress.ToString();
			}

			yield return new WaitForEndOfFrame();
		}
 
		// Start the level when we're ready
		ao.allowSceneActivation = true;

		// Once the new scene may activate, assets no longer referenced are released and a garbage
		// collection is forced to free memory between scenes.
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();

		yield return null;
	}

}
