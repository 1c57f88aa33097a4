/*
 * Loads and plays one model-and-music performance under the child modelTop, driven by flags that
 * Update checks each frame: initialize resolves the selection on the shared GameSystemController
 * and builds the objects, then DoPlay and DoPlayAndroid start animation and sound, and ForcePause
 * and ForcePlay follow isForcePause. In the sub_ar scene tracking enables and disables this
 * component, so OnDisable pauses, OnEnable resumes, and DoReset tears the performance down when
 * another image starts playing.
 */
using UnityEngine;
using System.Collections;

public class RotTransController : MonoBehaviour {

	/// <summary>
	/// Static, so every instance shares the controller found by the most recent Start.
	/// </summary>
	private static GameSystemController gsCtrl;
	public UIMainController uiCtrl;
	private bool isSetupWaiting;
	private bool isSetup;
	private bool isPlaying;
	public bool isPausing;
	private AudioSource targetSoundObj;
	private GameObject targetMotionObj;
	public int targetImageNo;
	/// <summary>
	/// Model and motion ids this instance plays in the sub_ar scene, overriding any earlier
	/// selection.
	/// </summary>
	public int relatedModelId;
	public int relatedMotionId;

	void Start () {
		GameObject GameSystemControllerObj = GameObject.Find("GameSystemController");
		if(GameSystemControllerObj != null) {
			gsCtrl = GameSystemControllerObj.GetComponent<GameSystemController>();
		}
		isPausing = false;
		isPlaying = false;
		isSetup = false;
		isSetupWaiting = false;
	}
	
	// Update is called once per frame
	void Update () {
		// While neither waiting nor set up, a new initialize coroutine starts each frame until the
		// controller is ready; while waiting but not yet set up, DoPlay starts but its own guard
		// makes it do nothing.
		if(isSetupWaiting == false && isSetup == false) {
			StartCoroutine(initialize());
		}
		else if(isPlaying == false) {
			StartCoroutine(DoPlay());
		}
		else {
			// Once playing, follow the controller's pause request; isPausing keeps each call from
			// repeating.
			if(gsCtrl != null && gsCtrl.isForcePause == true && isPausing == false) {
				ForcePause();
			}
			if(gsCtrl != null && gsCtrl.isForcePause == false && isPausing == true) {
				ForcePlay();
			}
		}
	}
	
	IEnumerator initialize() {
		// Nothing happens until the controller's Start has finished; isSetupWaiting is raised at
		// once so later frames start no second build.
		if(isSetupWaiting == false && isSetup == false  && gsCtrl != null && gsCtrl.isSetup == true) {
			isSetupWaiting = true;
			
			// Completes a half-empty selection: with neither chosen, model 1 is used; the motion
			// then comes from the model's related motion id, or, if only a motion was chosen, the
			// model from its related model id. Model 2 thus picks motion 2.
			if(gsCtrl.selectedItem.sModel.ModelId == 0 || gsCtrl.selectedItem.sMotion.MotionId == 0) {
				if(gsCtrl.selectedItem.sModel.ModelId == 0 && gsCtrl.selectedItem.sMotion.MotionId == 0) {
					foreach (DataItemModel diModel in gsCtrl.MyModelList) {
						if (diModel.ModelId == 1) {
							gsCtrl.selectedItem.sModel = diModel;
							break;
						}
					}
				}
				
				if(gsCtrl.selectedItem.sModel.ModelId != 0) {
					foreach (DataItemMotion diMotion in gsCtrl.MyMotionList) {
						if(diMotion.MotionId == gsCtrl.selectedItem.sModel.ModelRelatedMotionId) {
							gsCtrl.selectedItem.sMotion = diMotion;
						}
					}
				}
				else if(gsCtrl.selectedItem.sMotion.MotionId != 0) {
					foreach (DataItemModel diModel in gsCtrl.MyModelList) {
						if(diModel.ModelId == gsCtrl.selectedItem.sMotion.MotionRelatedModelId) {
							gsCtrl.selectedItem.sModel = diModel;
						}
					}
				}
			}
			
			// In sub_ar the selection follows this instance's own ids, whatever was chosen before.
			if(Application.loadedLevelName == "sub_ar") {
				foreach (DataItemModel diModel in gsCtrl.MyModelList) {
					if (diModel.ModelId == relatedModelId) {
						gsCtrl.selectedItem.sModel = diModel;
						break;
					}
				}
				foreach (DataItemMotion diMotion in gsCtrl.MyMotionList) {
					if (diMotion.MotionId == relatedMotionId) {
						gsCtrl.selectedItem.sMotion = diMotion;
						break;
					}
				}
			}


			if(Application.loadedLevelName == "main" && gsCtrl.selectedItem.sBackground.BgId != 0) {
				SpriteRenderer bgTop = GameObject.Find("backgroundTop").GetComponent<SpriteRenderer>();
				bgTop.sprite = Resources.Load(gsCtrl.selectedItem.sBackground.BgImgPath, typeof(Sprite)) as Sprite;
			}

			if(gsCtrl.selectedItem.sModel.ModelId != 0 && gsCtrl.selectedItem.sMotion.MotionId != 0) {
				AudioSource soundTop = GameObject.Find("soundTop").GetComponent<AudioSource>();
				AudioClip aClip = Resources.Load(gsCtrl.selectedItem.sMotion.MusicPath) as AudioClip;
				aClip.name = "sound";
				soundTop.clip = aClip;
				
				GameObject itemNode = Instantiate(Resources.Load(gsCtrl.selectedItem.sModel.ModelPath)) as GameObject;
				itemNode.name = "model_pref";
				RuntimeAnimatorController aCtrl = Resources.Load(gsCtrl.selectedItem.sMotion.MotionPath) as RuntimeAnimatorController;
				aCtrl.name = "model" + gsCtrl.selectedItem.sMotion.MotionId;
				itemNode.transform.GetComponent<Animator>().runtimeAnimatorController = aCtrl;
				
				TextAsset aFile = Resources.Load(gsCtrl.selectedItem.sMotion.MotionFacePath) as TextAsset;
				// The face animation file and animator state go into the first entry of the
				// MMD4Mecanim model's animation list.
				itemNode.gameObject.GetComponent<MMD4MecanimModel>().animList[0].animFile = aFile;
				itemNode.gameObject.GetComponent<MMD4MecanimModel>().animList[0].animatorStateName = gsCtrl.selectedItem.sMotion.MotionStateName;
				
				Transform itemNodeTransform = itemNode.GetComponent<Transform>();
				Transform modelTopTransform = this.gameObject.transform.Find("modelTop").GetComponent<Transform>();
				// Passing false keeps the prefab's local position, rotation and scale relative to
				// modelTop instead of its world placement.
				itemNodeTransform.SetParent(modelTopTransform, false);

				targetSoundObj = soundTop;
				targetMotionObj = itemNode;
				// isSetup is raised one frame later, and the next Update then starts DoPlay.
				yield return new WaitForEndOfFrame();
				isSetup = true;
			}
		}
	}
	
	IEnumerator DoPlay() {
		if(isSetup == true && targetSoundObj != null && targetMotionObj != null) {
			// Set before yielding so Update starts no second DoPlay while this one waits.
			isPlaying = true;
			if(Application.loadedLevelName == "sub_ar") {
				// Only one image's performance plays at a time: every other enabled instance with
				// a different image number is torn down.
				GameObject[] rotTransObjs = GameObject.FindGameObjectsWithTag("RotTransObj");
				foreach(GameObject rtObj in rotTransObjs) {
					RotTransController rtCtrl = rtObj.GetComponent<RotTransController>();
					if(rtCtrl != null && rtCtrl.enabled && rtCtrl.targetImageNo != targetImageNo) {
						rtCtrl.DoReset();
					}
				}
			}
			yield return new WaitForEndOfFrame();
			StartCoroutine(DoPlayAndroid());
		}
	}
	
	IEnumerator DoPlayAndroid() {
		// Toggling the model inactive and active restarts its animator, and the slow speed and
		// rewound sound hold it near the first pose until both start together on the next frame.
		targetMotionObj.GetComponent<Animator>().speed = 0.1f;
		targetMotionObj.SetActive(false);
		targetMotionObj.SetActive(true);
		targetSoundObj.time = 0f;
		yield return new WaitForEndOfFrame();
		targetMotionObj.GetComponent<Animator>().speed = 1f;
		targetSoundObj.Play();
		// Records this image as the last one played, which OnEnable checks when tracking resumes.
		gsCtrl.lastTrackingFoundNo = targetImageNo;

		if(this.uiCtrl != null) {
			uiCtrl.HideMarker();
		}
	}
	
	public void DoReset() {
		if(Application.loadedLevelName == "sub_ar") {
			Debug.Log("DoReset-1");
			// Flags are cleared before this component is disabled, so the OnDisable that follows
			// finds isSetup false and skips pausing, and the next enable rebuilds through
			// initialize.
			if(isSetup) {
				Debug.Log("DoReset-2");
				if(targetMotionObj != null) {			
					targetMotionObj.SetActive(false);
				}
				
				Transform modelTop = this.gameObject.transform.Find("modelTop");
				foreach (Transform modelObj  in modelTop.transform) {
					Debug.Log("DoReset-3");
					Destroy(modelObj.gameObject);
				}
				
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
				
				isPausing = false;
				isPlaying = false;
				isSetup = false;
				isSetupWaiting = false;

				this.enabled = false;
			}
		}
	}
	
	void OnEnable() {
		if(Application.loadedLevelName == "sub_ar") {
			Debug.Log("OnEnable-1");
			if(isSetup && isPlaying && isPausing) {
				Debug.Log("OnEnable-2");
				if(targetSoundObj != null && targetMotionObj != null) {
					Debug.Log("OnEnable-3");
					isPausing = false;
					if(gsCtrl != null) {
						// If another image played since, this instance's selection is restored,
						// its music reloaded into the object named soundTop, and model and sound
						// restarted; otherwise playback continues where it stopped.
						if(gsCtrl.lastTrackingFoundNo != 0 && gsCtrl.lastTrackingFoundNo != targetImageNo) {
							foreach (DataItemModel diModel in gsCtrl.MyModelList) {
								if(diModel.ModelId == relatedModelId) {
									gsCtrl.selectedItem.sModel = diModel;
									break;
								}
							}
							foreach (DataItemMotion diMotion in gsCtrl.MyMotionList) {
								if(diMotion.MotionId == relatedMotionId) {
									gsCtrl.selectedItem.sMotion = diMotion;
									break;
								}
							}
							AudioSource soundTop = GameObject.Find("soundTop").GetComponent<AudioSource>();
							AudioClip aClip = Resources.Load(gsCtrl.selectedItem.sMotion.MusicPath) as AudioClip;
							aClip.name = "sound";
							soundTop.clip = aClip;

							targetMotionObj.SetActive(false);
							targetMotionObj.SetActive(true);
							targetSoundObj.time = 0f;
						}
						targetMotionObj.GetComponent<Animator>().speed = 1f;
						targetSoundObj.Play();
						gsCtrl.lastTrackingFoundNo = targetImageNo;
						if(this.uiCtrl != null) {
							uiCtrl.HideMarker();
						}
					}
				}
			}
		}
	}
	
	void OnDisable() {
		if(Application.loadedLevelName == "sub_ar") {
			Debug.Log("OnDisable-1");
			if(isSetup && isPlaying && !isPausing) {
				Debug.Log("OnDisable-2");
				if(targetSoundObj != null && targetMotionObj != null) {
					Debug.Log("OnDisable-3");
					// Tracking loss pauses rather than stops: the sound keeps its position,
					// animator speed 0 freezes the pose, and the marker prompt shows again.
					isPausing = true;
					targetSoundObj.Pause();
					targetMotionObj.GetComponent<Animator>().speed = 0f;
					if(this.uiCtrl != null) {
						uiCtrl.ShowMarker();
					}
				}
			}
		}
	}

	void ForcePause() {
		if(gsCtrl != null && gsCtrl.isForcePause == true) {
			// Shares isPausing with OnDisable and OnEnable, so a performance already paused is
			// left as it is.
			if(isSetup && isPlaying && !isPausing) {
				if(targetSoundObj != null && targetMotionObj != null) {
					isPausing = true;

					targetSoundObj.Pause();
					targetMotionObj.GetComponent<Animator>().speed = 0f;
					
				}
			}

		}
	}
	
	void ForcePlay() {
		if(gsCtrl != null && gsCtrl.isForcePause == false) {
			if(isSetup && isPlaying && isPausing) {
				if(targetSoundObj != null && targetMotionObj != null) {
					isPausing = false;
					targetMotionObj.GetComponent<Animator>().speed = 1f;
					targetSoundObj.Play();
				}
			}
		}
	}
}
