using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class UITopMenuController : MonoBehaviour {

	#region members
	/// <summary>コントローラ</summary>
	private static GameSystemController gsCtrl;
	/// <summary>HOME</summary>
	public GameObject HomeContainer;
	/// <summary>アイテムリスト</summary>
	public GameObject ItemListContainer;
	/// <summary>モデル詳細</summary>
	public GameObject ItemDetailModelContainer;
	/// <summary>モーション詳細</summary>
	public GameObject ItemDetailMotionContainer;
	/// <summary>背景詳細</summary>
	public GameObject ItemDetailBackgroundContainer;
	/// <summary>オプション設定</summary>
	public GameObject OptionContainer;
	/// <summary>お知らせリスト</summary>
	public GameObject InfoListContainer;
	/// <summary>お知らせ詳細</summary>
	public GameObject InfoDetailContainer;
	/// <summary>プレゼントキャンペーン</summary>
	public GameObject PresentContainer;
	/// <summary>WebView</summary>
	public GameObject WebViewContainer;
	/// <summary>ショートカットメニュー</summary>
	public GameObject ShortCutMenuContainer;
	/// <summary>ポップアップ</summary>
	public GameObject PopUpContainer;
	/// <summary>モデルタブOFF</summary>
	public GameObject BtnModelOff;
	/// <summary>モーションタブOFF</summary>
	public GameObject BtnMotionOff;
	/// <summary>背景タブOFF</summary>
	public GameObject BtnBackgroundOff;
	/// <summary>モデルリスト</summary>
	public GameObject ItemModelListContainer;
	/// <summary>モーションリスト</summary>
	public GameObject ItemMotionListContainer;
	/// <summary>背景リスト</summary>
	public GameObject ItemBackgroundListContainer;
	/// <summary>モデルリスト</summary>
	public GameObject ItemModelListContent;
	/// <summary>モーションリスト</summary>
	public GameObject ItemMotionListContent;
	/// <summary>背景リスト</summary>
	public GameObject ItemBackgroundListContent;
	/// <summary>モデル決定ボタン</summary>
	public GameObject BtnFromItemDetailModelToPlay;
	/// <summary>モーション決定ボタン</summary>
	public GameObject BtnFromItemDetailMotionToPlay;
	/// <summary>背景決定ボタン</summary>
	public GameObject BtnFromItemDetailBackgroundToPlay;
	/// <summary>音量スライダー</summary>
    public Slider SliderVolume;
	/// <summary>タイミングスライダー</summary>
    public Slider SliderTiming;
	/// <summary>明るさスライダー</summary>
    public Slider SliderLight;
	/// <summary>セットアップ完了フラグ</summary>
	private bool isSetup = false;
	/// <summary>WAIT終了フラグ</summary>
	private bool LoadEndFlg = false;
	#endregion

	#region methods
    /// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		GameObject gameSystemControllerObj = GameObject.Find("GameSystemController");
		if (gameSystemControllerObj != null) {
			gsCtrl = gameSystemControllerObj.GetComponent<GameSystemController>();
		} else {
	    	if (Debug.isDebugBuild) Debug.Log("Instantiate GameSystemController for Develop");
			gameSystemControllerObj = Instantiate(Resources.Load("Prefabs/GameSystemController")) as GameObject;
			gameSystemControllerObj.name = "GameSystemController";
			gsCtrl = gameSystemControllerObj.GetComponent<GameSystemController>();
		}
		CloseAllContainer();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
    void Update() {
		//処理終了時、画面を更新する
		if (LoadEndFlg) {
			Handheld.StopActivityIndicator();
			LoadEndFlg = false;
			int fromTitle = PlayerPrefs.GetInt("FromTitle");
			if (fromTitle == 1) {
				PlayerPrefs.SetInt("FromTitle", 0);
			}
		}
		if (!isSetup) {
			initialize();		
			LoadEndFlg = isSetup;
		}
	}

	private void initialize() {
		//setup処理
		if (!isSetup && gsCtrl != null && gsCtrl.isSetup) {
			//モデルリスト取得
			if (gsCtrl.MyModelList != null) {
				isSetup = true;
				foreach (DataItemModel sModel in gsCtrl.MyModelList) {
					if (Debug.isDebugBuild) Debug.Log("Instantiate ItemModelNode:" + sModel.ModelName);
					GameObject itemModelNodeObj = Instantiate(Resources.Load("Prefabs/ItemModelNode")) as GameObject;
					itemModelNodeObj.name = "ItemModelNode";
					itemModelNodeObj
						.transform.Find("ItemNodeLeftContainer")
						.gameObject.transform.Find("ItemImg")
						.GetComponent<Image>().sprite = Resources.Load<Sprite>(sModel.ModelImgThumbnailPath);
					itemModelNodeObj
						.transform.Find("ItemNodeCenterContainer")
						.gameObject.transform.Find("ItemText")
						.gameObject.transform.Find("Text")
						.GetComponent<Text>().text = sModel.ModelName;
					itemModelNodeObj
						.transform.Find("ItemNodeCenterContainer")
						.gameObject.transform.Find("ItemArtist")
						.gameObject.transform.Find("Text")
						.GetComponent<Text>().text = "制作:" + sModel.ModelArtist;



					DataItemModel selectedModel = sModel;
					//ItemModelNode
					EventTrigger trigger = itemModelNodeObj.AddComponent<EventTrigger>();
	        		trigger.triggers = new List<EventTrigger.Entry>();
	        		EventTrigger.Entry entry = new EventTrigger.Entry();
	        		entry.eventID = EventTriggerType.PointerClick;
	        		entry.callback.AddListener((x) => OnClickItemDetailModel(selectedModel));
	        		trigger.triggers.Add(entry);
					RectTransform itemModelNodeRect = itemModelNodeObj.GetComponent<RectTransform>();
					RectTransform itemModelListContentRect = ItemModelListContent.GetComponent<RectTransform>();
					itemModelNodeRect.SetParent( itemModelListContentRect, false);
				}
			}
			//モーションリスト取得
			if (gsCtrl.MyMotionList != null) {
				isSetup = true;
				foreach (DataItemMotion sMotion in gsCtrl.MyMotionList) {
					if (Debug.isDebugBuild) Debug.Log("Instantiate ItemMotionNode:" + sMotion.MotionId);
					GameObject itemMotionNodeObj = Instantiate(Resources.Load("Prefabs/ItemMotionNode")) as GameObject;
					itemMotionNodeObj.name = "ItemMotionNode";
					itemMotionNodeObj
						.transform.Find("ItemNodeLeftContainer")
						.gameObject.transform.Find("ItemImg")
						.GetComponent<Image>().sprite = Resources.Load<Sprite>(sMotion.MotionImgThumbnailPath);
					itemMotionNodeObj
						.transform.Find("ItemNodeCenterContainer")
						.gameObject.transform.Find("ItemText")
						.gameObject.transform.Find("Text")
						.GetComponent<Text>().text = sMotion.MotionName;
					itemMotionNodeObj
						.transform.Find("ItemNodeCenterContainer")
						.gameObject.transform.Find("ItemArtist")
						.gameObject.transform.Find("Text")
						.GetComponent<Text>().text = "制作:" + sMotion.MotionArtist;
					itemMotionNodeObj
						.transform.Find("ItemNodeCenterContainer")
						.gameObject.transform.Find("ItemDancer")
						.gameObject.transform.Find("Text")
						.GetComponent<Text>().text = "振り付け:" + sMotion.MotionDancer;



					DataItemMotion selectedMotion = sMotion;
					//ItemMotionNode
					EventTrigger trigger = itemMotionNodeObj.AddComponent<EventTrigger>();
	        		trigger.triggers = new List<EventTrigger.Entry>();
	        		EventTrigger.Entry entry = new EventTrigger.Entry();
	        		entry.eventID = EventTriggerType.PointerClick;
	        		entry.callback.AddListener((x) => OnClickItemDetailMotion(selectedMotion));
	        		trigger.triggers.Add(entry);
					RectTransform itemMotionNodeRect = itemMotionNodeObj.GetComponent<RectTransform>();
					RectTransform itemMotionListContentRect = ItemMotionListContent.GetComponent<RectTransform>();
					itemMotionNodeRect.SetParent( itemMotionListContentRect, false);
				}
			}
			//背景リスト取得
			if (gsCtrl.MyBackgroundList != null) {
				isSetup = true;
				foreach (DataItemBackground sBg in gsCtrl.MyBackgroundList) {
					if (Debug.isDebugBuild) Debug.Log("Instantiate ItemBackgroundNode:" + sBg.BgName);
					GameObject itemBackgroundNodeObj = Instantiate(Resources.Load("Prefabs/ItemBackgroundNode")) as GameObject;
					itemBackgroundNodeObj.name = "ItemBackgroundNode";
					itemBackgroundNodeObj
						.transform.Find("ItemNodeLeftContainer")
						.gameObject.transform.Find("ItemImg")
						.GetComponent<Image>().sprite = Resources.Load<Sprite>(sBg.BgImgPath);
					itemBackgroundNodeObj
						.transform.Find("ItemNodeCenterContainer")
						.gameObject.transform.Find("ItemText")
						.gameObject.transform.Find("Text")
						.GetComponent<Text>().text = sBg.BgName;
					itemBackgroundNodeObj
						.transform.Find("ItemNodeCenterContainer")
						.gameObject.transform.Find("ItemArtist")
						.gameObject.transform.Find("Text")
						.GetComponent<Text>().text = "制作:" + sBg.BgArtist;



					DataItemBackground selectedBg = sBg;
					//ItemBackgroundNode
					EventTrigger trigger = itemBackgroundNodeObj.AddComponent<EventTrigger>();
	        		trigger.triggers = new List<EventTrigger.Entry>();
	        		EventTrigger.Entry entry = new EventTrigger.Entry();
	        		entry.eventID = EventTriggerType.PointerClick;
	        		entry.callback.AddListener((x) => OnClickItemDetailBackground(selectedBg));
	        		trigger.triggers.Add(entry);
					itemBackgroundNodeObj.name = "ItemBackgroundNode";
					RectTransform itemBackgroundNodeRect = itemBackgroundNodeObj.GetComponent<RectTransform>();
					RectTransform itemBackgroundListContentRect = ItemBackgroundListContent.GetComponent<RectTransform>();
					itemBackgroundNodeRect.SetParent( itemBackgroundListContentRect, false);
				}
			}
		}
	}

	#region HomeContainer ボタンイベント
	/// <summary>
	/// Ons the click home.
	/// </summary>
	public void OnClickHome() {
		gsCtrl.ChangeScene("TopMenu");
	}
	/// <summary>
	/// Ons the click main nomal.
	/// </summary>
	public void OnClickMainNomal() {
		gsCtrl.ChangeScene("main");
	}
	/// <summary>
	/// Ons the click main nomal.
	/// </summary>
	/// <param name="sModel">S model.</param>
	private void OnClickMainNomal(DataItemModel sModel) {
		if (Debug.isDebugBuild) Debug.Log("Selected:" + sModel.ModelName);
		gsCtrl.selectedItem.sModel = sModel;
		gsCtrl.ChangeScene("main");
	}
	/// <summary>
	/// Ons the click main nomal.
	/// </summary>
	/// <param name="sMotion">S motion.</param>
	private void OnClickMainNomal(DataItemMotion sMotion) {
		if (Debug.isDebugBuild) Debug.Log("Selected:" + sMotion.MotionName);
		gsCtrl.selectedItem.sMotion = sMotion;
		gsCtrl.ChangeScene("main");
	}
	/// <summary>
	/// Ons the click main nomal.
	/// </summary>
	/// <param name="sBg">S background.</param>
	private void OnClickMainNomal(DataItemBackground sBg) {
		if (Debug.isDebugBuild) Debug.Log("Selected:" + sBg.BgName);
		gsCtrl.selectedItem.sBackground = sBg;
		gsCtrl.ChangeScene("main");
	}

	/// <summary>
	/// Ons the click main camera.
	/// </summary>
	public void OnClickMainCamera() {
		gsCtrl.ChangeScene("sub");
	}
	/// <summary>
	/// Ons the click main ar.
	/// </summary>
	public void OnClickMainAR() {
		gsCtrl.ChangeScene("sub_ar");
	}

	/// <summary>
	/// Ons the click shop.
	/// </summary>
	public void OnClickShop() {
		CloseAllContainer();
	}
	/// <summary>
	/// Ons the click present.
	/// </summary>
	public void OnClickPresent() {
		CloseAllContainer();
		SwitchActiveContainer(PresentContainer, true);
		OpenWebView("http://arapp.example//ar_app/present/c_present/present_list", PresentContainer);
	}


	/// <summary>
	/// Bridges the web view.
	/// </summary>
	/// <param name="webUrl">Web URL.</param>
	private void BridgeWebView(string webUrl) {
		CloseAllContainer();
		SwitchActiveContainer(WebViewContainer, true);
		OpenWebView(webUrl, WebViewContainer);
	}
	#endregion

	#region ItemListContainer ボタンイベント
	/// <summary>
	/// Ons the click item list.
	/// </summary>
	public void OnClickItemList() {
		CloseAllContainer();
		SwitchActiveContainer(ItemListContainer, true);
		CloseAllItemTab();
		int lastTabNo = PlayerPrefs.GetInt("lastTabNo");
		SwitchActiveItemTab(lastTabNo, true);
	}
	/// <summary>
	/// Ons the click info list.
	/// </summary>
	public void OnClickInfoList() {
		CloseAllContainer();
		SwitchActiveContainer(InfoListContainer, true);
		OpenWebView("http://arapp.example//ar_app/notice/c_notice/notice_list", InfoListContainer);
	}
	#endregion

	#region ItemTab ボタンイベント
	/// <summary>
	/// Ons the item tab.
	/// </summary>
	/// <param name="tabNo">Tab no.</param>
	public void OnClickItemTab(int tabNo) {
		CloseAllItemTab();
		PlayerPrefs.SetInt("lastTabNo", tabNo);
		SwitchActiveItemTab(tabNo, true);
	}
	/// <summary>
	/// Closes all item tab.
	/// </summary>
	private void CloseAllItemTab() {
		if (BtnModelOff != null) BtnModelOff.gameObject.SetActive(true);
		if (BtnMotionOff != null) BtnMotionOff.gameObject.SetActive(true);
		if (BtnBackgroundOff != null) BtnBackgroundOff.gameObject.SetActive(true);

		if (ItemModelListContainer != null) ItemModelListContainer.gameObject.SetActive(false);
		if (ItemMotionListContainer != null) ItemMotionListContainer.gameObject.SetActive(false);
		if (ItemBackgroundListContainer != null) ItemBackgroundListContainer.gameObject.SetActive(false);

		if (ItemDetailModelContainer != null) ItemDetailModelContainer.gameObject.SetActive(false);
		if (ItemDetailMotionContainer != null) ItemDetailMotionContainer.gameObject.SetActive(false);
		if (ItemDetailBackgroundContainer != null) ItemDetailBackgroundContainer.gameObject.SetActive(false);
	}
	/// <summary>
	/// Switchs the active item tab.
	/// </summary>
	/// <param name="tabNo">Tab no.</param>
	/// <param name="activeFlg">If set to <c>true</c> active flg.</param>
	private void SwitchActiveItemTab(int tabNo, bool activeFlg) {
		if (tabNo == 0) {
			//モデルタブを開く
			if (BtnModelOff != null) BtnModelOff.gameObject.SetActive(!activeFlg);
			if (ItemModelListContainer != null) ItemModelListContainer.gameObject.SetActive(activeFlg);
		} else if (tabNo == 1) {
			//モーションタブを開く
			if (BtnMotionOff != null) BtnMotionOff.gameObject.SetActive(!activeFlg);
			if (ItemMotionListContainer != null) ItemMotionListContainer.gameObject.SetActive(activeFlg);
		} else if (tabNo == 2) {
			//背景タブを開く
			if (BtnBackgroundOff != null) BtnBackgroundOff.gameObject.SetActive(!activeFlg);
			if (ItemBackgroundListContainer != null) ItemBackgroundListContainer.gameObject.SetActive(activeFlg);
		}
	}

	/// <summary>
	/// Ons the click item detail model.
	/// </summary>
	/// <param name="sModel">S model.</param>
	private void OnClickItemDetailModel(DataItemModel sModel) {
		if (Debug.isDebugBuild) Debug.Log("modelId:" + sModel.ModelId);
		gsCtrl.interestedItem.sModel = sModel;
		ItemDetailModelContainer.transform.Find("ItemInfoContainer").transform
			.Find("ItemTitleContainer").transform
			.Find("Text").GetComponent<Text>().text = sModel.ModelName;
		ItemDetailModelContainer.transform.Find("ItemInfoContainer").transform
			.Find("ItemArtistContainer").transform
			.Find("Text").GetComponent<Text>().text = "制作:" + sModel.ModelArtist;
		ItemDetailModelContainer.transform.Find("ImgItem")
			.GetComponent<Image>().sprite = Resources.Load<Sprite>(sModel.ModelImgPath);
		BtnFromItemDetailModelToPlay.GetComponent<Button>().onClick.RemoveAllListeners();
		BtnFromItemDetailModelToPlay.GetComponent<Button>().onClick.AddListener(() => {this.OnClickMainNomal(sModel ); }); 
		ItemDetailModelContainer.SetActive(true);
		ItemModelListContainer.SetActive(false);
	}
	/// <summary>
	/// Ons the click item detail motion.
	/// </summary>
	/// <param name="sMotion">S motion.</param>
	private void OnClickItemDetailMotion(DataItemMotion sMotion) {
		if (Debug.isDebugBuild) Debug.Log("motionId:" + sMotion.MotionId);
		gsCtrl.interestedItem.sMotion = sMotion;
		ItemDetailMotionContainer.transform.Find("ItemInfoContainer").transform
			.Find("ItemTitleContainer").transform
			.Find("Text").GetComponent<Text>().text = sMotion.MotionName;
		ItemDetailMotionContainer.transform.Find("ItemInfoContainer").transform
			.Find("ItemArtistContainer").transform
			.Find("Text").GetComponent<Text>().text = "制作:" + sMotion.MotionArtist;
		ItemDetailMotionContainer.transform.Find("ItemInfoContainer").transform
			.Find("ItemDancerContainer").transform
			.Find("Text").GetComponent<Text>().text = "振り付け:" + sMotion.MotionDancer;
		ItemDetailMotionContainer.transform.Find("ItemInfoContainer").transform
			.Find("ItemMusicContainer").transform
			.Find("Text").GetComponent<Text>().text = "楽曲:" + sMotion.MusicName;
		ItemDetailMotionContainer.transform.Find("ItemInfoContainer").transform
			.Find("ItemMusicArtistContainer").transform
			.Find("Text").GetComponent<Text>().text = "作詞/作曲:" + sMotion.MusicArtist;
		ItemDetailMotionContainer.transform.Find("ImgItem")
			.GetComponent<Image>().sprite = Resources.Load<Sprite>(sMotion.MotionImgPath);
		BtnFromItemDetailMotionToPlay.GetComponent<Button>().onClick.RemoveAllListeners();
		BtnFromItemDetailMotionToPlay.GetComponent<Button>().onClick.AddListener(() => {this.OnClickMainNomal(sMotion ); }); 
		ItemDetailMotionContainer.SetActive(true);
		ItemMotionListContainer.SetActive(false);
	}
	/// <summary>
	/// Ons the click item detail background.
	/// </summary>
	/// <param name="sBg">S background.</param>
	private void OnClickItemDetailBackground(DataItemBackground sBg) {
		if (Debug.isDebugBuild) Debug.Log("BgId:" + sBg.BgId);
		gsCtrl.interestedItem.sBackground = sBg;
		ItemDetailBackgroundContainer.transform.Find("ItemInfoContainer").transform
			.Find("ItemTitleContainer").transform
			.Find("Text").GetComponent<Text>().text = sBg.BgName;
		ItemDetailBackgroundContainer.transform.Find("ItemInfoContainer").transform
			.Find("ItemArtistContainer").transform
			.Find("Text").GetComponent<Text>().text = "制作:" + sBg.BgArtist;
		ItemDetailBackgroundContainer.transform.Find("ImgItem")
			.GetComponent<Image>().sprite = Resources.Load<Sprite>(sBg.BgImgPath);
		BtnFromItemDetailBackgroundToPlay.GetComponent<Button>().onClick.RemoveAllListeners();
		BtnFromItemDetailBackgroundToPlay.GetComponent<Button>().onClick.AddListener(() => {this.OnClickMainNomal(sBg ); }); 
		ItemDetailBackgroundContainer.SetActive(true);
		ItemBackgroundListContainer.SetActive(false);
	}
	#endregion

	#region OptionContainer ボタンイベント
	/// <summary>
	/// Ons the click option.
	/// </summary>
	public void OnClickOption() {
		CloseAllContainer();
		SwitchActiveContainer(OptionContainer, true);
		SetUIVolume();
		SetUITiming();
		SetUILight();
	}
	/// <summary>
	/// Sets the UI volume.
	/// </summary>
	private void SetUIVolume() {
        SliderVolume.value = gsCtrl.SettingVolume;
	}
	/// <summary>
	/// Sets the UI timing.
	/// </summary>
	private void SetUITiming() {
        SliderTiming.value = gsCtrl.SettingTiming;
	}
	/// <summary>
	/// Sets the light of the UI.
	/// </summary>
	private void SetUILight() {
        SliderLight.value = gsCtrl.SettingLight;
    }
	/// <summary>
	/// Ons the swipe volume.
	/// </summary>
	public void OnSwipeVolume() {
		gsCtrl.SettingVolume = SliderVolume.value;
		PlayerPrefs.SetFloat("SettingVolume", SliderVolume.value);
	}
	/// <summary>
	/// Ons the swipe timing.
	/// </summary>
	public void OnSwipeTiming() {
		gsCtrl.SettingTiming = SliderTiming.value;
		PlayerPrefs.SetFloat("SettingTiming", SliderTiming.value);
	}
	/// <summary>
	/// Ons the swipe light.
	/// </summary>
	public void OnSwipeLight() {
		gsCtrl.SettingLight = SliderLight.value;
		PlayerPrefs.SetFloat("SettingLight", SliderLight.value);
	}
	#endregion

	#region ShortCutMenuContainer ボタンイベント
	/// <summary>
	/// Ons the click close menu.
	/// </summary>
	public void OnClickCloseMenu() {
		if (ShortCutMenuContainer != null) ShortCutMenuContainer.gameObject.SetActive(false);
		if (HomeContainer != null) {
			HomeContainer.gameObject.SetActive(true);
			SwitchActiveButton(HomeContainer, true);
		}
	}
	/// <summary>
	/// Ons the click banner.
	/// </summary>
	public void OnClickBanner() {
		CloseAllContainer();
	}
	/// <summary>
	/// Ons the click agreement.
	/// </summary>
	public void OnClickAgreement() {
		BridgeWebView("http://arapp.example//ar_app/policy/c_policy/policy");
	}
	/// <summary>
	/// Ons the click policy.
	/// </summary>
	public void OnClickPolicy() {
		BridgeWebView("http://arapp.example//ar_app/policy/c_policy/policy");
	}
	/// <summary>
	/// Ons the click law.
	/// </summary>
	public void OnClickLaw() {
		BridgeWebView("http://arapp.example//ar_app/tokusho/c_tokusho/tokusho");
	}
	/// <summary>
	/// Ons the click help.
	/// </summary>
	public void OnClickHelp() {
		BridgeWebView("http://arapp.example//ar_app/help/c_help/help");
	}
	/// <summary>
	/// Ons the click banner sky town.
	/// </summary>
	public void OnClickBannerSkyTown() {
		#if UNITY_EDITOR
		#else
		Application.OpenURL("http://event.example/skytown/");
		#endif
	}
	/// <summary>
	/// Ons the click banner snow rentetec.
	/// </summary>
	public void OnClickBannerSnowRentetec() {
		#if UNITY_EDITOR
		#else
		Application.OpenURL("http://event.example/2016/");
		#endif
    }
	#endregion

	#region WebView
	/// <summary>
	/// Opens the web view.
	/// </summary>
	private void OpenWebView(string targetUrl, GameObject targetContainer) {
		WebViewObject webViewObject = targetContainer.GetComponentInChildren<WebViewObject>();
		if (webViewObject == null){
			GameObject webViewObjectObj = Instantiate(Resources.Load("Prefabs/WebViewObject")) as GameObject;
			webViewObjectObj.name = "WebViewObject";
			Transform webViewObjectTransform = webViewObjectObj.GetComponent<Transform>();
			Transform targetContainerTransform = targetContainer.GetComponent<Transform>();
			webViewObjectTransform.SetParent(  targetContainerTransform, false);
			webViewObject = webViewObjectObj.GetComponent<WebViewObject>();
		}
    	webViewObject.Init((msg) => {
        	Debug.Log(msg);
    	});
		// margines for native buttons
    	webViewObject.SetMargins(25, 200, 25, 25);
		webViewObject.LoadURL(targetUrl);
		webViewObject.SetVisibility(true);		
	}
	#endregion

	#region SHARED
	/// <summary>
	/// Ons the click menu.
	/// </summary>
	public void OnClickMenu() {
		SwitchActiveContainer(ShortCutMenuContainer, true);
	}
	/// <summary>
	/// Ons the click back.
	/// </summary>
	public void OnClickBack() {
        SwitchActiveContainer(PopUpContainer, true);
	}
	/// <summary>
	/// Ons the click close.
	/// </summary>
	public void OnClickClose() {
		PlayerPrefs.Save();
		CloseAllContainer();
	}


	/// <summary>
	/// Closes all container.
	/// </summary>
	private void CloseAllContainer() {
		if (HomeContainer != null) {
			HomeContainer.gameObject.SetActive(true);
			SwitchActiveButton(HomeContainer, true);
		}
		if (ItemListContainer != null) ItemListContainer.gameObject.SetActive(false);
		if (ItemDetailModelContainer != null) ItemDetailModelContainer.gameObject.SetActive(false);
		if (ItemDetailMotionContainer != null) ItemDetailMotionContainer.gameObject.SetActive(false);
		if (ItemDetailBackgroundContainer != null) ItemDetailBackgroundContainer.gameObject.SetActive(false);
		if (OptionContainer != null) OptionContainer.gameObject.SetActive(false);

		if (InfoListContainer != null) {
			WebViewObject webViewObject = InfoListContainer.gameObject.GetComponentInChildren<WebViewObject>();
			if (webViewObject != null){
       			webViewObject.SetVisibility(false);
				webViewObject.gameObject.SetActive(false);
				Destroy(webViewObject.gameObject);
  				System.GC.Collect();  
  				Resources.UnloadUnusedAssets ();
			}
			InfoListContainer.gameObject.SetActive(false);
		}
		if (InfoDetailContainer != null) InfoDetailContainer.gameObject.SetActive(false);

		if (PresentContainer != null) {
			WebViewObject webViewObject = PresentContainer.gameObject.GetComponentInChildren<WebViewObject>();
			if (webViewObject != null){
       			webViewObject.SetVisibility(false);
				webViewObject.gameObject.SetActive(false);
				Destroy(webViewObject.gameObject);
  				System.GC.Collect();  
  				Resources.UnloadUnusedAssets ();
			}
			PresentContainer.gameObject.SetActive(false);
		}
		if (WebViewContainer != null) {
			WebViewObject webViewObject = WebViewContainer.gameObject.GetComponentInChildren<WebViewObject>();
			if (webViewObject != null){
       			webViewObject.SetVisibility(false);
				webViewObject.gameObject.SetActive(false);
				Destroy(webViewObject.gameObject);
  				System.GC.Collect();  
  				Resources.UnloadUnusedAssets ();
			}
			WebViewContainer.gameObject.SetActive(false);
		}
		if (ShortCutMenuContainer != null) ShortCutMenuContainer.gameObject.SetActive(false);
		if (PopUpContainer != null) PopUpContainer.gameObject.SetActive(false);
	}
	/// <summary>
	/// Switchs the active container.
	/// </summary>
	/// <param name="targetObj">Target object.</param>
	/// <param name="activeFlg">If set to <c>true</c> active flg.</param>
	private void SwitchActiveContainer(GameObject targetObj, bool activeFlg) {
        if (targetObj != null) targetObj.gameObject.SetActive(activeFlg);
        if (targetObj != HomeContainer) {
			SwitchActiveButton(HomeContainer, false);
		}
	}
	/// <summary>
	/// Switchs the active button.
	/// </summary>
	/// <param name="targetContainer">Target container.</param>
	/// <param name="activeFlg">If set to <c>true</c> active flg.</param>
	private void SwitchActiveButton(GameObject targetContainer, bool activeFlg) {
		Button[] buttons = targetContainer.GetComponentsInChildren<Button>();
		for (int i = 0; i < buttons.Length; i++) {
			buttons[i].interactable = activeFlg;
		}		
	}
	#endregion
	#endregion
}
