/*
 * Drives the main AR screen's UI. On start it finds or creates the shared GameSystemController,
 * sets the marker choice to the board frame, shows only the home container, and disposes of any
 * leftover web view object. Update then polls until the controller reports ready, and fills three
 * scrolling lists (models, motions, backgrounds) with prefab nodes. Each node opens a detail panel
 * whose play button records the item and loads the "main" scene. The other handlers switch
 * containers and tabs, toggle a force-pause flag on the controller, and copy option sliders into
 * the controller and PlayerPrefs; most of them rely on Start having set gsCtrl.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class UIMainController : MonoBehaviour {

	/// <summary>
	/// Static, so one reference is shared by every instance of this class and outlives scene loads;
	/// Start reassigns it each time the scene starts.
	/// </summary>
	static GameSystemController gsCtrl;

	public GameObject HomeContainer;
	public GameObject ItemListContainer;
	public GameObject ItemDetailModelContainer;
	public GameObject ItemDetailMotionContainer;
	public GameObject ItemDetailBackgroundContainer;
	public GameObject OptionContainer;

	public GameObject BtnModelOff;
	public GameObject BtnMotionOff;
	public GameObject BtnBackgroundOff;

	public GameObject ItemModelListContainer;
	public GameObject ItemMotionListContainer;
	public GameObject ItemBackgroundListContainer;

	public GameObject ItemModelListContent;
	public GameObject ItemMotionListContent;
	public GameObject ItemBackgroundListContent;

	public GameObject BtnFromItemDetailModelToPlay;
	public GameObject BtnFromItemDetailMotionToPlay;
	public GameObject BtnFromItemDetailBackgroundToPlay;

	/// <summary>
	/// Becomes true once initialize has seen at least one non-null item list, and from then on
	/// stops Update from calling initialize again.
	/// </summary>
	bool isSetup;

	/// <summary>
	/// Found by scene path in Start; may stay null if the hierarchy differs, which is why every use
	/// is null-checked.
	/// </summary>
	GameObject markerFloor;
	GameObject markerBoard;

	GameObject BtnFloor;
	GameObject BtnBoard;

	public GameObject MarkerContainer;
	public GameObject CenterContainer;

	/// <summary>
	/// Set for a single frame after the lists are built, so the next Update can stop the loading
	/// indicator once.
	/// </summary>
	bool LoadEndFlg;

	/// <summary>
	/// 初期化
	/// </summary>
	void Start () {
		// GameObject
		GameObject gameSystem = GameObject.Find ("GameSystemController");
		// When the scene is opened directly rather than from an earlier scene, no controller
		// exists yet, so one is created from the prefab.
		if (gameSystem != null) {
			gsCtrl = gameSystem.GetComponent<GameSystemController> ();
		} else {
			if (Debug.isDebugBuild) {
				Debug.Log ("Instantiate GameSystemController for Develop");
			}
			gameSystem = Instantiate (Resources.Load ("Prefabs/GameSystemController")) as GameObject;
			// Renamed so that later GameObject.Find("GameSystemController") calls, here and in
			// other scenes, locate this instance instead of "(Clone)".
			gameSystem.name = "GameSystemController";
			gsCtrl = gameSystem.GetComponent<GameSystemController> ();
		}

		// These paths must match the canvas hierarchy exactly; a renamed object makes Find return
		// null and the marker toggles silently do nothing.
		markerFloor = GameObject.Find ("CanvasMainAR/HomeContainer/MarkerContainer/ImgFocusFloor");
		markerBoard = GameObject.Find ("CanvasMainAR/HomeContainer/MarkerContainer/ImgFocusBoard");
		BtnFloor = GameObject.Find ("CanvasMainAR/HomeContainer/MarkerContainer/BtnFloorOff");
		BtnBoard = GameObject.Find ("CanvasMainAR/HomeContainer/MarkerContainer/BtnBoardOff");

		// Hiding the floor highlight and the board "off" button leaves the same buttons that
		// OnClickBoard produces, matching the BOARD frame set next.
		if (markerFloor != null) {
			markerFloor.SetActive (false);
		}
		if (BtnBoard != null) {
			BtnBoard.SetActive (false);
		}

		// GameSystemController
		gsCtrl.markerFrame = GameSystemController.MarkerFrame.BOARD;

		// Container
		CloseAllContainer ();

		// UI
		ShowMarker ();

		// Close WebViewObj
		GameObject webViewObjectObj = GameObject.Find ("WebViewObject");
		// Any web view left over from a previous scene is hidden before it is destroyed.
		WebViewObject webViewObj = null;
		if (webViewObjectObj != null) {
			webViewObj = webViewObjectObj.GetComponent<WebViewObject> ();
		}
		if (webViewObj != null) {
			webViewObj.SetVisibility (false);
			Destroy (webViewObj.gameObject);

			// Destroying the web view frees its objects, and the forced collection plus unloading
			// unused assets releases the memory they held right away.
			System.GC.Collect ();
			Resources.UnloadUnusedAssets ();
		}


	}

	/// <summary>
	/// フレーム単位の更新処理
	/// </summary>
	void Update () {
		// ローディング終了処理
		if(LoadEndFlg){
			// Runs on the frame after initialize succeeds, because LoadEndFlg is checked before it
			// is set in the same Update.
			Handheld.StopActivityIndicator();
			LoadEndFlg = false;
		}

		// Retried every frame until the shared controller reports isSetup; LoadEndFlg is set only
		// once the lists were built.
		if (!isSetup) {
			initialize();
			// Example: if the controller becomes ready on frame 10, isSetup and LoadEndFlg turn
			// true there, the indicator stops on frame 11, and from then on Update does nothing.
			LoadEndFlg = isSetup;
		}
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	void initialize () {
		// Requires the controller to be found and its own setup finished; until then the call is a
		// no-op and is retried next frame.
		if (!isSetup && gsCtrl != null && gsCtrl.isSetup) {
			// MODEL
			if (gsCtrl.MyModelList != null) {
				// Set as soon as any one list exists, so the lists are built once only; if all
				// three lists are null, isSetup stays false and the check repeats every frame.
				isSetup = true;
				foreach (DataItemModel sModel in gsCtrl.MyModelList) {

					if (Debug.isDebugBuild) {
						Debug.Log ("Instantiate ItemModelNode:" + sModel.ModelName);
					}
					GameObject root;
					// Each node is a fresh prefab copy, filled by child path: left container holds
					// the thumbnail, center container holds the name and artist texts.
					root = Instantiate (Resources.Load ("Prefabs/ItemModelNode")) as GameObject;
					root.name = "ItemModelNode";

					// image
					root.transform.Find("ItemNodeLeftContainer").gameObject.transform.Find("ItemImg").GetComponent<Image>().sprite = Resources.Load<Sprite>(sModel.ModelImgThumbnailPath);
				
					// text
					root.transform.Find("ItemNodeCenterContainer").gameObject.transform.Find("ItemText").gameObject.transform.Find("Text").GetComponent<Text>().text = sModel.ModelName;

					// text
					root.transform.Find("ItemNodeCenterContainer").gameObject.transform.Find("ItemArtist").gameObject.transform.Find("Text").GetComponent<Text>().text = "制作:" + sModel.ModelArtist;

					// ボタン
					DataItemModel selectedModel = sModel;
					EventTrigger trigger = root.AddComponent<EventTrigger>();
					trigger.triggers = new System.Collections.Generic.List<EventTrigger.Entry>(); 
					EventTrigger.Entry entry = new EventTrigger.Entry();
					// The detail panel opens on pointer down, not on release, because the trigger
					// listens to PointerDown.
					entry.eventID = EventTriggerType.PointerDown;
					entry.callback.AddListener ((x) => OnClickItemDetailModel(selectedModel));
					trigger.triggers.Add (entry);

					// content
					RectTransform item = root.GetComponent<RectTransform>();
					RectTransform content = ItemModelListContent.GetComponent<RectTransform>();
					// Passing false keeps the prefab's local position and scale, so the list
					// content's layout places the node instead of its world position being
					// preserved.
					item.SetParent(content,false);
				}
			}
				
			// MOTION
			if (gsCtrl.MyMotionList != null) {
				// Same flow as the model list, with an extra line for the choreography credit.
				isSetup = true;
				foreach (DataItemMotion sMotion in gsCtrl.MyMotionList) {

					if (Debug.isDebugBuild) {
						Debug.Log ("Instantiate ItemMotionNode:" + sMotion.MotionId);
					}
					GameObject root;
					root = Instantiate (Resources.Load ("Prefabs/ItemMotionNode")) as GameObject;
					root.name = "ItemMotionNode";

					// image
					root.transform.Find("ItemNodeLeftContainer").gameObject.transform.Find("ItemImg").GetComponent<Image>().sprite = Resources.Load<Sprite>(sMotion.MotionImgThumbnailPath);

					// text
					root.transform.Find("ItemNodeCenterContainer").gameObject.transform.Find("ItemText").gameObject.transform.Find("Text").GetComponent<Text>().text = sMotion.MotionName;
				
					// text
					root.transform.Find("ItemNodeCenterContainer").gameObject.transform.Find("ItemArtist").gameObject.transform.Find("Text").GetComponent<Text>().text = "制作:" + sMotion.MotionArtist;

					// text
					root.transform.Find("ItemNodeCenterContainer").gameObject.transform.Find("ItemDancer").gameObject.transform.Find("Text").GetComponent<Text>().text = "振り付け:" + sMotion.MotionDancer;

					DataItemMotion selectedMotion = sMotion;
					EventTrigger trigger = root.AddComponent<EventTrigger>();
					trigger.triggers = new System.Collections.Generic.List<EventTrigger.Entry>(); 
					EventTrigger.Entry entry = new EventTrigger.Entry();
					entry.eventID = EventTriggerType.PointerDown;
					entry.callback.AddListener ((x) => OnClickItemDetailMotion(selectedMotion));
					trigger.triggers.Add (entry);

					// content
					RectTransform item = root.GetComponent<RectTransform>();
					RectTransform content = ItemMotionListContent.GetComponent<RectTransform>();
					item.SetParent(content,false);
				}
			}

			// Background
			if (gsCtrl.MyBackgroundList != null) {
				// Background nodes use the full background image path as their thumbnail, not a
				// separate thumbnail path.
				isSetup = true;

				foreach (DataItemBackground sBg in gsCtrl.MyBackgroundList) {
					if (Debug.isDebugBuild) {
						Debug.Log ("Instantiate ItemBackgroundNode:" + sBg.BgName);
					}
					GameObject root;
					root = Instantiate (Resources.Load ("Prefabs/ItemBackgroundNode")) as GameObject;
					root.name = "ItemBackgroundNode";

					// image
					root.transform.Find("ItemNodeLeftContainer").gameObject.transform.Find("ItemImg").GetComponent<Image>().sprite = Resources.Load<Sprite>(sBg.BgImgPath);

					// text
					root.transform.Find("ItemNodeCenterContainer").gameObject.transform.Find("ItemText").gameObject.transform.Find("Text").GetComponent<Text>().text = sBg.BgName;

					// text
					root.transform.Find("ItemNodeCenterContainer").gameObject.transform.Find("ItemArtist").gameObject.transform.Find("Text").GetComponent<Text>().text = "制作:" + sBg.BgArtist;

					DataItemBackground selectedBg = sBg;
					EventTrigger trigger = root.AddComponent<EventTrigger>();
					trigger.triggers = new System.Collections.Generic.List<EventTrigger.Entry>(); 
					EventTrigger.Entry entry = new EventTrigger.Entry();
					entry.eventID = EventTriggerType.PointerDown;
					entry.callback.AddListener ((x) => OnClickItemDetailBackground(selectedBg));
					trigger.triggers.Add (entry);

					root.name = "ItemBackgroundNode";

					// content
					RectTransform item = root.GetComponent<RectTransform>();
					RectTransform content = ItemBackgroundListContent.GetComponent<RectTransform>();
					item.SetParent(content,false);
		
				}
			}

		} // if


	} // initialize





	#region「UI」メインメソッド。イベント生成してねとメインに伝えるメソッド

	/// <summary>
	/// 「HOME」画面への遷移
	/// </summary>
	public void OnClickHome() {
		// Scene switches all go through the controller, which is given the scene name as a string.
		gsCtrl.ChangeScene("TopMenu");
	}

	/// <summary>
	/// 「Normal」カメラ画面への遷移
	/// </summary>
	public void OnClickMainNomal() {
		gsCtrl.ChangeScene("main");
	}
		
	/// <summary>
	/// 「Normal」Model について
	/// </summary>
	void OnClickMainNomal(DataItemModel sModel) {
		if (Debug.isDebugBuild) {
			Debug.Log ("Selected:" + sModel.ModelName);
		}
		// Stores the chosen model in the controller's selected item before loading "main", so the
		// next scene can read it.
		gsCtrl.selectedItem.sModel = sModel;
		gsCtrl.ChangeScene("main");
	}

	/// <summary>
	/// 「Normal」Motion について
	/// </summary>
	/// <param name="sMotion">Motion情報.</param>
	void OnClickMainNomal(DataItemMotion sMotion) {
		if (Debug.isDebugBuild) {
			Debug.Log ("Selected:" + sMotion.MotionName);
		}
		gsCtrl.selectedItem.sMotion = sMotion;
		gsCtrl.ChangeScene("main");
	}

	/// <summary> 
	/// 「Normal」背景 について
	/// </summary>
	/// <param name="sBg">背景情報.</param>
	void OnClickMainNomal(DataItemBackground sBg) {
		if (Debug.isDebugBuild) {
			Debug.Log ("Selected:" + sBg.BgName);
		}
		gsCtrl.selectedItem.sBackground = sBg;
		gsCtrl.ChangeScene("main");
	}


	/// <summary>
	/// 「Normal」カメラ画面への遷移
	/// </summary>
	public void OnClickMainCamera() {
		gsCtrl.ChangeScene("sub");
	}

	/// <summary>
	/// 「AR」カメラ画面への遷移
	/// </summary>
	public void OnClickMainAR() {
		gsCtrl.ChangeScene("sub_ar");
	}

	/// <summary>
	/// Model選択について
	/// </summary>
	/// <param name="sModel">Model情報.</param>
	void OnClickSelectItem(DataItemModel sModel) {
		// Called by the detail panel's play button; interestedItem was already set when the panel
		// opened, and only this call sets selectedItem.
		gsCtrl.selectedItem.sModel = sModel;
		gsCtrl.ChangeScene ("main");
	}

	/// <summary>
	/// Motion選択について
	/// </summary>
	/// <param name="sMotion">Motion情報.</param>
	void OnClickSelectItem(DataItemMotion sMotion) {
		gsCtrl.selectedItem.sMotion = sMotion;
		gsCtrl.ChangeScene ("main");
	}

	/// <summary>
	/// 背景選択について
	/// </summary>
	/// <param name="sBg">背景情報.</param>
	void OnClickSelectItem(DataItemBackground sBg) {
		gsCtrl.selectedItem.sBackground = sBg;
		gsCtrl.ChangeScene ("main");
	}

	public void OnClickHelp() {
		// Opens the help page outside the app through Application.OpenURL.
		Application.OpenURL ("http://arviewer.example//ar_app/help/c_help/help");
	}

	#endregion


	#region「マーカー」マーカーコンテナ関連

	public void OnClickFloor() {
		// Floor and board modes are exclusive: the chosen highlight is shown, the other hidden,
		// and only the "off" button of the unchosen mode stays visible.
		gsCtrl.markerFrame = GameSystemController.MarkerFrame.FLOOR;
		if (markerFloor != null) {
			markerFloor.SetActive (true);
		}
		if (markerBoard != null) {
			markerBoard.SetActive (false);
		}
		if (BtnFloor != null) {
			BtnFloor.SetActive (false);
		}
		if (BtnBoard != null) {
			BtnBoard.SetActive (true);
		}
	}

	public void OnClickBoard() {
		// Mirror of OnClickFloor; the state it leaves is the one Start sets up.
		gsCtrl.markerFrame = GameSystemController.MarkerFrame.BOARD;
		if (markerFloor != null) {
			markerFloor.SetActive (false);
		}
		if (markerBoard != null) {
			markerBoard.SetActive (true);
		}
		if (BtnFloor != null) {
			BtnFloor.SetActive (true);
		}
		if (BtnBoard != null) {
			BtnBoard.SetActive (false);
		}
	}

	#endregion




	#region「ダンス一覧」一覧形式での画面生成管理

	public void OnClickItemList() {
		// Playback is paused before any overlay opens.
		DoForcePause ();
		// Resets to home first, then shows the list container, which makes the home buttons
		// non-interactable.
		CloseAllContainer ();
		SwitchActiveContainer (ItemListContainer, true);
		CloseAllItemTab ();
		// initialize TAB
		int tabNo = PlayerPrefs.GetInt ("lastTabNo");
		SwitchActiveItemTab (tabNo, true);
	}

	public void OnClickItemTab(int tabNo) {
		// The chosen tab number is persisted, so OnClickItemList reopens the same tab next time.
		DoForcePause ();
		CloseAllItemTab ();
		// store nowTab to DB for next initializing
		PlayerPrefs.SetInt("lastTabNo",tabNo);
		// open
		SwitchActiveItemTab (tabNo, true);
	}

	/// <summary>
	/// Shows every tab's "off" button and hides every list and detail panel, giving a clean base
	/// before SwitchActiveItemTab turns one tab on.
	/// </summary>
	private void CloseAllItemTab() {
		if (BtnModelOff != null) {
			BtnModelOff.gameObject.SetActive (true);
		}
		if (BtnMotionOff != null) {
			BtnMotionOff.gameObject.SetActive (true);
		}
		if (BtnBackgroundOff != null) {
			BtnBackgroundOff.gameObject.SetActive (true);
		}
		if (ItemModelListContainer != null) {
			ItemModelListContainer.gameObject.SetActive (false);
		}
		if (ItemMotionListContainer != null) {
			ItemMotionListContainer.gameObject.SetActive (false);
		}
		if (ItemBackgroundListContainer != null) {
			ItemBackgroundListContainer.gameObject.SetActive (false);
		}
		if (ItemDetailModelContainer != null) {
			ItemDetailModelContainer.gameObject.SetActive (false);
		}
		if (ItemDetailMotionContainer != null) {
			ItemDetailMotionContainer.gameObject.SetActive (false);
		}
		if (ItemDetailBackgroundContainer != null) {
			ItemDetailBackgroundContainer.gameObject.SetActive (false);
		}
	}


	/// <summary>
	/// Example: tabNo 1 with activeFlg true hides BtnMotionOff and shows the motion list. Any tabNo
	/// other than 0, 1 or 2 only pauses, and leaves all lists hidden.
	/// </summary>
	private void SwitchActiveItemTab(int tabNo,bool activeFlg) {
		DoForcePause ();
		if (tabNo == 0) {
			// off
			if (BtnModelOff != null) {
				BtnModelOff.gameObject.SetActive (!activeFlg);
			}
			// on
			if (ItemModelListContainer != null) {
				ItemModelListContainer.gameObject.SetActive (activeFlg);
			}
		} else if(tabNo == 1) {
			// off
			if (BtnMotionOff != null) {
				BtnMotionOff.gameObject.SetActive (!activeFlg);
			}
			// on
			if (ItemMotionListContainer != null) {
				ItemMotionListContainer.gameObject.SetActive (activeFlg);
			}
		} else if (tabNo == 2) {
			// off
			if (BtnBackgroundOff != null) {
				BtnBackgroundOff.gameObject.SetActive (!activeFlg);
			}
			// on
			if (ItemBackgroundListContainer != null) {
				ItemBackgroundListContainer.gameObject.SetActive (activeFlg);
			}
		}
	}

	void OnClickItemDetailModel(DataItemModel sModel) {
		DoForcePause ();
		if (Debug.isDebugBuild) {
			Debug.Log ("modelId:" + sModel.ModelId);
		}
		// Records the item being viewed; unlike selectedItem, it is set without leaving the scene.
		gsCtrl.interestedItem.sModel = sModel;

		// Info
		ItemDetailModelContainer.transform.Find ("ItemInfoContainer").gameObject.transform.Find ("ItemTitleContainer").gameObject.transform.Find ("Text").GetComponent<Text> ().text = sModel.ModelName;
		// The detail panel uses the full image path, while the list node used the thumbnail path.
		ItemDetailModelContainer.transform.Find ("ItemInfoContainer").gameObject.transform.Find ("ItemArtistContainer").gameObject.transform.Find ("Text").GetComponent<Text> ().text = "制作:" + sModel.ModelArtist;

		// image
		ItemDetailModelContainer.transform.Find("ImgItem").GetComponent<Image>().sprite = Resources.Load<Sprite>( sModel.ModelImgPath);

		// The listener of an item viewed before is removed, so the play button chooses only this item.
		BtnFromItemDetailModelToPlay.GetComponent<Button>().onClick.RemoveAllListeners();
		BtnFromItemDetailModelToPlay.GetComponent<Button>().onClick.AddListener(delegate() { OnClickSelectItem(sModel); });

		// switch
		ItemDetailModelContainer.SetActive (true);
		ItemModelListContainer.SetActive (false);
	}
	void OnClickItemDetailMotion(DataItemMotion sMotion) {
		DoForcePause ();
		if (Debug.isDebugBuild) {
			Debug.Log ("motionId:" + sMotion.MotionId);
		}
		// Same sequence as the model detail, with extra text lines for the choreography, music
		// title and music credits.
		gsCtrl.interestedItem.sMotion = sMotion;

		// Info
		ItemDetailMotionContainer.transform.Find ("ItemInfoContainer").gameObject.transform.Find ("ItemTitleContainer").gameObject.transform.Find ("Text").GetComponent<Text> ().text = sMotion.MotionName;
		ItemDetailMotionContainer.transform.Find ("ItemInfoContainer").gameObject.transform.Find ("ItemArtistContainer").gameObject.transform.Find ("Text").GetComponent<Text> ().text = "制作:" + sMotion.MotionArtist;
		ItemDetailMotionContainer.transform.Find ("ItemInfoContainer").gameObject.transform.Find ("ItemDancerContainer").gameObject.transform.Find ("Text").GetComponent<Text> ().text = "振り付け:" + sMotion.MotionDancer;
		ItemDetailMotionContainer.transform.Find ("ItemInfoContainer").gameObject.transform.Find ("ItemMusicContainer").gameObject.transform.Find ("Text").GetComponent<Text> ().text = "楽曲:" + sMotion.MusicName;
		ItemDetailMotionContainer.transform.Find ("ItemInfoContainer").gameObject.transform.Find ("ItemMusicArtistContainer").gameObject.transform.Find ("Text").GetComponent<Text> ().text = "作詞/作曲:" + sMotion.MusicArtist;

		// image
		ItemDetailMotionContainer.transform.Find("ImgItem").GetComponent<Image>().sprite = Resources.Load<Sprite> (sMotion.MotionImgPath);

		// Replaces the listener, just as for the model button.
		BtnFromItemDetailMotionToPlay.GetComponent<Button>().onClick.RemoveAllListeners();
		BtnFromItemDetailMotionToPlay.GetComponent<Button>().onClick.AddListener(delegate() { OnClickSelectItem(sMotion); });

		// switch
		ItemDetailMotionContainer.SetActive (true);
		ItemMotionListContainer.SetActive (false);
	}
	void OnClickItemDetailBackground(DataItemBackground sBg) {
		DoForcePause ();
		if (Debug.isDebugBuild) {
			Debug.Log ("BgId:" + sBg.BgId);
		}
		// Same sequence as the model detail, with the background's name, artist and image.
		gsCtrl.interestedItem.sBackground = sBg;

		// Info
		ItemDetailBackgroundContainer.transform.Find ("ItemInfoContainer").gameObject.transform.Find ("ItemTitleContainer").gameObject.transform.Find ("Text").GetComponent<Text> ().text = sBg.BgName;
		ItemDetailBackgroundContainer.transform.Find ("ItemInfoContainer").gameObject.transform.Find ("ItemArtistContainer").gameObject.transform.Find ("Text").GetComponent<Text> ().text = "制作:" + sBg.BgArtist;

		// image
		ItemDetailBackgroundContainer.transform.Find("ImgItem").GetComponent<Image>().sprite = Resources.Load<Sprite>( sBg.BgImgPath);

		// Replaces the listener, just as for the model button.
		BtnFromItemDetailBackgroundToPlay.GetComponent<Button>().onClick.RemoveAllListeners();
		BtnFromItemDetailBackgroundToPlay.GetComponent<Button>().onClick.AddListener(delegate() { OnClickSelectItem(sBg); });

		// switch
		ItemDetailBackgroundContainer.SetActive (true);
		ItemBackgroundListContainer.SetActive (false);
	}

	#endregion





	#region「OPTION」オプション画面の生成管理

	public void OnClickOption() {
		DoForcePause ();
		// Resets to home first; SwitchActiveContainer then shows the options and disables the home
		// buttons.
		CloseAllContainer ();
		SwitchActiveContainer (OptionContainer, true);

		// Initialize
		SetUIVolume ();
		SetUITiming ();
		SetUILight ();
	}
	public Slider SliderVolume;
	public Slider SliderTiming;
	public Slider SliderLight;

	void SetUIVolume() {
		SliderVolume.value = gsCtrl.SettingVolume;
	}
	void SetUITiming() {
		SliderTiming.value = gsCtrl.SettingTiming;
	}
	void SetUILight() {
		SliderLight.value = gsCtrl.SettingLight;
	}
	public void OnSwipeVolume() {
		// Each slider change updates the live setting on the controller and the stored preference
		// under a fixed key; the preference reaches disk when OnClickClose calls PlayerPrefs.Save.
		gsCtrl.SettingVolume = SliderVolume.value;
		PlayerPrefs.SetFloat("SettingVolume",SliderVolume.value);
	}

	public void OnSwipeTiming() {
		gsCtrl.SettingTiming = SliderTiming.value;
		PlayerPrefs.SetFloat("SettingTiming",SliderTiming.value);
	}
	public void OnSwipeLight() {
		gsCtrl.SettingLight = SliderLight.value;
		PlayerPrefs.SetFloat("SettingLight",SliderLight.value);
	}

	#endregion




	#region「UIMain」UIMain(本ファイルのオブジェクト)に紐付いているコンテナ1の生成の制御

	/// <summary>
	/// クローズボタンについて
	/// </summary>
	public void OnClickClose() {
		// Saving here writes out the slider values and the last tab number set since the previous
		// save.
		PlayerPrefs.Save ();
		CloseAllContainer ();
	}


	/// <summary>
	/// ホーム以外の全てのコンテナを非表示にします。
	/// </summary>
	void CloseAllContainer() {
		// Home is the one container left visible, and its buttons are made interactable again,
		// undoing SwitchActiveContainer.
		if (HomeContainer != null) {
			HomeContainer.gameObject.SetActive (true);
			SwitchActiveButton (HomeContainer, true);
		}
		if (ItemListContainer != null) {
			ItemListContainer.gameObject.SetActive (false);
		}
		if (ItemDetailModelContainer != null) {
			ItemDetailModelContainer.gameObject.SetActive (false);
		}
		if (ItemDetailMotionContainer != null) {
			ItemDetailMotionContainer.gameObject.SetActive (false);
		}
		if (ItemDetailBackgroundContainer != null) {
			ItemDetailBackgroundContainer.gameObject.SetActive (false);
		}
		if (OptionContainer != null) {
			OptionContainer.gameObject.SetActive (false);
		}

	}

	/// <summary>
	/// 指定コンテナの表示を切り替え、ホーム以外ならホームのボタンを非活性化します。
	/// </summary>
	/// <param name="targetObj">コンテナ1オブジェクト</param>
	/// <param name="activeFlg">コンテナの表示フラグ true:表示 false:非表示</param>
	void SwitchActiveContainer(GameObject targetObj,bool activeFlg) {
		if (targetObj != null) {
			targetObj.gameObject.SetActive (activeFlg);
		}
		// Any container other than home is treated as an overlay, so home's buttons are disabled
		// and can't be pressed while it is open; only CloseAllContainer enables them again.
		if (targetObj != HomeContainer) {
			SwitchActiveButton (HomeContainer, false);
		}
	}


	/// <summary>
	/// 指定コンテナ内のボタンの活性を切り替えます。
	/// </summary>
	/// <param name="targetContainer">コンテナ1オブジェクト</param>
	/// <param name="activeFlg">ボタンの活性フラグ true:活性化 false:非活性化</param>
	void SwitchActiveButton(GameObject targetContainer,bool activeFlg) {
		// Without includeInactive, GetComponentsInChildren skips buttons on inactive objects, so
		// those keep their old interactable state.
		Button[] btnArray = targetContainer.GetComponentsInChildren <Button> ();
		foreach (var item in btnArray) {
			item.interactable = activeFlg;
		}
	}

	/// <summary>
	/// Toggles on the controller's shared flag, not on local state, so the button state stays in
	/// step with any other code that sets isForcePause.
	/// </summary>
	public void SwitchPause() {
		if (gsCtrl != null) {
			if (gsCtrl.isForcePause) {
				DoForcePlay ();
			} else {
				DoForcePause ();
			}
		}
	}

	// Play に切り替え
	public GameObject BtnPause;
	public GameObject BtnPlay;
	/// <summary>
	/// The guard makes repeated calls harmless: the buttons and flag change only on an actual
	/// transition from paused to playing.
	/// </summary>
	private void DoForcePlay() {
		if (gsCtrl.isForcePause) {
			BtnPlay.SetActive (true);
			BtnPause.SetActive (false);
			gsCtrl.isForcePause = false;
		}
	}
	// Pause に切り替え
	private void DoForcePause() {
		// Called whenever an overlay or tab opens; while paused, BtnPause is visible and BtnPlay
		// hidden.
		if (!gsCtrl.isForcePause) {
			BtnPlay.SetActive (false);
			BtnPause.SetActive (true);
			gsCtrl.isForcePause = true;
		}
	}


	#endregion






	#region「マーカー」

	public void HideMarker() {
		// Marker and center views swap as a pair, and nothing changes unless both containers are
		// assigned.
		if (MarkerContainer != null && CenterContainer != null) {
			MarkerContainer.SetActive (false);
			CenterContainer.SetActive (true);
		}
	}
	public void ShowMarker() {
		// Called from Start so that the screen opens with the marker view showing.
		if (MarkerContainer != null && CenterContainer != null) {
			CenterContainer.SetActive (false);
			MarkerContainer.SetActive (true);
		}
	}

	#endregion

}
