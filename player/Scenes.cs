// The scenes, prefabs and blank placeholder art that the Unity editor would have held, built in code with
// the names and paths that src/ looks up. Public fields are wired as a scene's inspector would.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// Register must run before any scene loads, because it adds every asset path and scene builder
/// that loading and Resources.Load look up; Program.Start calls it right after EngineHost.Reset and
/// before the first LoadScene.
/// </summary>
static class Scenes
{
    public static void Register()
    {
        // Each of the four images gets a _big and a _list sprite, e.g. Images/ItemModel/snow_big
        // and Images/ItemModel/snow_list, so eight sprites in all.
        foreach (string image in new[] { "ItemModel/snow", "ItemModel/magical", "ItemModel/sky", "ItemMotion/motion" })
            foreach (string size in new[] { "_big", "_list" }) Art<Sprite>("Images/" + image + size);
        // n runs 1 to 4 after a literal 0 in the path, giving background_01 to background_04.
        for (int n = 1; n <= 4; n++) Art<Sprite>("Images/ItemBackground/background_0" + n);
        // Sounds, animator controllers, motion files and model prefabs come in three numbered
        // sets, the same count as the image targets SubAR builds.
        for (int n = 1; n <= 3; n++)
        {
            Art<AudioClip>("Sounds/sound" + n + "/sound");
            Art<RuntimeAnimatorController>("Motions/motion" + n + "/model" + n);
            Art<TextAsset>("Motions/motion" + n + "/motion" + n + ".anim");
            // The prefab root is named model_pref for every n, so only the registered path tells
            // the three models apart.
            GameObject model = Prefab("Models/model" + n + "/model_pref", typeof(Animator), typeof(MMD4MecanimModel), typeof(Renderer), typeof(Collider));
            // animList gets one Anim whose animFile and animatorStateName are still null, in place
            // of the empty default array.
            model.GetComponent<MMD4MecanimModel>().animList = new[] { new MMD4MecanimModel.Anim() };
        }
        // The prefab gets the same progTex child and wiring as the controller Title builds in its
        // own scene.
        GameSystemControllerObject(Prefab("Prefabs/GameSystemController"));
        foreach (string kind in new[] { "Model", "Motion", "Background" })
        {
            // Every node prefab gets the same child layout, e.g.
            // ItemMotionNode/ItemNodeCenterContainer/ItemDancer/Text.
            GameObject node = Prefab("Prefabs/Item" + kind + "Node");
            Obj(Obj(node, "ItemNodeLeftContainer"), "ItemImg", typeof(Image));
            GameObject center = Obj(node, "ItemNodeCenterContainer");
            foreach (string part in new[] { "ItemText", "ItemArtist", "ItemDancer" }) Obj(Obj(center, part), "Text", typeof(Text));
        }
        Prefab("Prefabs/WebViewObject", typeof(WebViewObject));

        // main and sub share one builder, Viewer, told apart only by the scene name passed to it.
        EngineHost.RegisterScene("Title", Title);
        EngineHost.RegisterScene("TopMenu", TopMenu);
        EngineHost.RegisterScene("main", () => Viewer("main"));
        EngineHost.RegisterScene("sub", () => Viewer("sub"));
        EngineHost.RegisterScene("sub_ar", SubAR);
    }

    /// <summary>
    /// The asset's name is the last path segment, e.g. Images/ItemBackground/background_01 gives
    /// background_01; Show prints this name in parentheses for clips and controllers.
    /// </summary>
    static void Art<T>(string path) where T : UnityEngine.Object, new() =>
        EngineHost.RegisterAsset(path, new T { name = path.Split('/').Last() });

    /// <summary>
    /// Components are added after the root is registered, and only onto the root; callers add
    /// children with Obj.
    /// </summary>
    static GameObject Prefab(string path, params Type[] components)
    {
        GameObject root = Obj(null, path.Split('/').Last());
        EngineHost.RegisterAsset(path, root);
        foreach (Type t in components) root.AddComponent(t);
        return root;
    }

    /// <summary>A new object under parent; components are added once it is in place.</summary>
    static GameObject Obj(GameObject parent, string name, params Type[] components)
    {
        // Every object built here, UI or not, is given a RectTransform.
        var g = new GameObject(name, typeof(RectTransform));
        // With worldPositionStays false the child keeps its local position and rotation rather
        // than its world ones.
        if (parent != null) g.transform.SetParent(parent.transform, false);
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    /// <summary>Sets each public field named like an object under root to that object, or its component.</summary>
    static T Wire<T>(T c, GameObject root) where T : Component
    {
        // Only public instance fields are matched, by exact name, so a field with no object of
        // that name under root keeps whatever value it had.
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Passing true includes inactive objects, and root itself is searched too; when two
            // objects share a name, the first one returned wins.
            GameObject g = root.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).FirstOrDefault(o => o.name == f.Name);
            if (g == null) continue;
            // A GameObject field takes the object; a Component field takes the object's first
            // component assignable to its type, or null if there is none; fields of any other type
            // are skipped.
            if (f.FieldType == typeof(GameObject)) f.SetValue(c, g);
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
                f.SetValue(c, g.GetComponents<Component>().FirstOrDefault(f.FieldType.IsInstanceOfType));
        }
        return c;
    }

    /// <summary>
    /// The method is looked up by name on each click and called with no arguments, so a misspelled,
    /// non-public or parameterised method fails only when the button is clicked, not while the
    /// scene is built.
    /// </summary>
    static void Button(GameObject parent, string name, object target, string method) =>
        Obj(parent, name, typeof(Button)).GetComponent<Button>().onClick.AddListener(() => target.GetType().GetMethod(method).Invoke(target, null));

    static GameObject GameSystemControllerObject(GameObject g)
    {
        // The Text child is made before Wire runs, so a public field named progTex on the
        // controller would receive it.
        Obj(g, "progTex", typeof(Text));
        return Wire(g.AddComponent<GameSystemController>(), g).gameObject;
    }

    static void Title()
    {
        // Title builds its own controller object the same way as the prefab, not by loading the
        // prefab.
        GameSystemControllerObject(Obj(null, "GameSystemController"));
        // Fade sits under a Canvas object and carries its Image and FadeCtrl on the same object.
        Obj(Obj(null, "Canvas"), "Fade", typeof(Image), typeof(FadeCtrl));
        Obj(null, "UITitleController", typeof(UITitleController));
        Obj(null, "Logo", typeof(rot));
    }

    /// <summary>The item list with its three tabs, lists and detail panels, and the options with their sliders.</summary>
    static void Menus(GameObject canvas, MonoBehaviour controller)
    {
        GameObject list = Obj(canvas, "ItemListContainer");
        foreach (string kind in new[] { "Model", "Motion", "Background" })
        {
            // Unlike the home buttons, these tab buttons get no listener here.
            Obj(list, "Btn" + kind + "Off", typeof(Button));
            Obj(Obj(list, "Item" + kind + "ListContainer"), "Item" + kind + "ListContent");
            GameObject detail = Obj(list, "ItemDetail" + kind + "Container");
            GameObject info = Obj(detail, "ItemInfoContainer");
            // Motion details have five text fields; Model and Background details have only Title
            // and Artist.
            string[] parts = kind == "Motion" ? new[] { "Title", "Artist", "Dancer", "Music", "MusicArtist" } : new[] { "Title", "Artist" };
            // Every field's Text object is named Text and told apart only by its container, e.g.
            // ItemListContainer/ItemDetailMotionContainer/ItemInfoContainer/ItemMusicContainer/Text.
            foreach (string part in parts) Obj(Obj(info, "Item" + part + "Container"), "Text", typeof(Text));
            Obj(detail, "ImgItem", typeof(Image));
            Obj(detail, "BtnFromItemDetail" + kind + "ToPlay", typeof(Button));
        }
        GameObject options = Obj(canvas, "OptionContainer");
        foreach (string setting in new[] { "Volume", "Timing", "Light" })
        {
            Slider slider = Obj(options, "Slider" + setting, typeof(Slider)).GetComponent<Slider>();
            // Every slider runs from 1 to 6.
            slider.minValue = 1;
            slider.maxValue = 6;
            // The handler is looked up once, as OnSwipeVolume, OnSwipeTiming or OnSwipeLight; it
            // is called with no arguments, so the new value v is not passed on, and a missing
            // method fails only when the listener runs.
            MethodInfo swipe = controller.GetType().GetMethod("OnSwipe" + setting);
            slider.onValueChanged.AddListener(v => swipe.Invoke(controller, null));
        }
    }

    static void TopMenu()
    {
        GameObject canvas = Obj(null, "Canvas");
        // The controller sits on the Canvas object itself; Wire runs last, so every child, menus
        // included, exists when fields are matched.
        var ui = canvas.AddComponent<UITopMenuController>();
        GameObject home = Obj(canvas, "HomeContainer");
        Button(home, "BtnItemList", ui, "OnClickItemList");
        Button(home, "BtnOption", ui, "OnClickOption");
        Button(home, "BtnInfoList", ui, "OnClickInfoList");
        Button(home, "BtnMenu", ui, "OnClickMenu");
        Button(home, "BtnMainAR", ui, "OnClickMainAR");
        Menus(canvas, ui);
        // These containers get no children or components here.
        foreach (string name in new[] { "InfoListContainer", "InfoDetailContainer", "PresentContainer", "WebViewContainer", "ShortCutMenuContainer", "PopUpContainer" })
            Obj(canvas, name);
        Wire(ui, canvas);
    }

    /// <summary>CanvasMainAR with its controller, marker guide, play and pause buttons, lists and options.</summary>
    static UIMainController MainCanvas()
    {
        // The CanvasGroup on the root gives the canvas an alpha, which show prints.
        GameObject canvas = Obj(null, "CanvasMainAR", typeof(CanvasGroup));
        var ui = canvas.AddComponent<UIMainController>();
        GameObject home = Obj(canvas, "HomeContainer");
        GameObject marker = Obj(home, "MarkerContainer");
        Obj(marker, "ImgFocusFloor", typeof(Image));
        Obj(marker, "ImgFocusBoard", typeof(Image));
        Button(marker, "BtnFloorOff", ui, "OnClickFloor");
        Button(marker, "BtnBoardOff", ui, "OnClickBoard");
        Obj(home, "CenterContainer");
        // The pause and play buttons both call SwitchPause.
        Button(home, "BtnPause", ui, "SwitchPause");
        Button(home, "BtnPlay", ui, "SwitchPause");
        Button(home, "BtnItemList", ui, "OnClickItemList");
        Button(home, "BtnOption", ui, "OnClickOption");
        Menus(canvas, ui);
        return Wire(ui, canvas);
    }

    static void Sound()
    {
        Obj(null, "soundTop", typeof(AudioSource), typeof(volumeCtrl));
        Obj(null, "Directional Light", typeof(Light), typeof(lightCtrl));
        Obj(null, "IT_Gesture", typeof(IT_Gesture));
        // captureCtrl's target is found by name, so Sound must run after MainCanvas has built
        // CanvasMainAR; Viewer and SubAR both keep that order.
        Obj(null, "captureCtrl", typeof(captureCtrl)).GetComponent<captureCtrl>().targetCanvas = GameObject.Find("CanvasMainAR");
    }

    static GameObject ARCamera() =>
        Obj(null, "ARCamera", typeof(FocusMode), typeof(BackgroundPlaneBehaviour), typeof(HideExcessAreaBehaviour));

    /// <summary>main, and sub: the same without backgroundTop, with the AR camera and the sample scripts.</summary>
    static void Viewer(string scene)
    {
        UIMainController ui = MainCanvas();
        GameObject rotTrans = Obj(null, "RotTransObj", typeof(RotTransController));
        // Both layouts tag their rotation objects RotTransObj: here one at the root, in SubAR
        // three under the image targets.
        rotTrans.tag = "RotTransObj";
        rotTrans.GetComponent<RotTransController>().uiCtrl = ui;
        GameObject modelTop = Obj(rotTrans, "modelTop");
        // Only main gets backgroundTop and a plain Main Camera; sub gets the AR camera instead.
        if (scene == "main") Obj(null, "backgroundTop", typeof(SpriteRenderer));
        Sound();
        GameObject camera = scene == "main" ? Obj(null, "Main Camera") : ARCamera();
        // In main and sub a single touchCtrl turns the one RotTransObj; in SubAR each image target
        // has its own.
        var touch = Obj(null, "touchCtrl", typeof(touchCtrl)).GetComponent<touchCtrl>();
        touch.modelTop = modelTop;
        touch.markRot = rotTrans;
        touch.camtra = camera.transform;
        // Each component with a text field is pointed at the Text on its own object, as with
        // model_Xput, mainCtrl and captureTest below.
        var fps = Obj(null, "FPS", typeof(Text), typeof(FPS)).GetComponent<FPS>();
        fps.text = fps.GetComponent<Text>();
        var xput = Obj(null, "model_Xput", typeof(Text), typeof(model_Xput)).GetComponent<model_Xput>();
        xput.putmodel = modelTop;
        xput.xtext = xput.GetComponent<Text>();
        Obj(null, "Backdrop", typeof(Renderer), typeof(uvScr));
        var main = Obj(null, "mainCtrl", typeof(Text), typeof(mainCtrl)).GetComponent<mainCtrl>();
        main.progTex = main.GetComponent<Text>();
        // This component gets the canvas directly from MainCanvas, while captureCtrl in Sound
        // finds it by name.
        Obj(null, "iosCaptureScreenshot", typeof(iosCaptureScreenshot)).GetComponent<iosCaptureScreenshot>().targetCanvas = ui.gameObject;
        if (scene == "sub")
        {
            Obj(null, "sub1", typeof(sub1));
            var capture = Obj(null, "captureTest", typeof(Text), typeof(captureTest)).GetComponent<captureTest>();
            capture.ttex = capture.GetComponent<Text>();
            Obj(null, "cameraTest", typeof(cameraTest));
        }
    }

    static void SubAR()
    {
        UIMainController ui = MainCanvas();
        GameObject camera = ARCamera();
        camera.AddComponent<CloudRecoBehaviour>();
        for (int n = 1; n <= 3; n++)
        {
            // The targets are ImageTarget1 to ImageTarget3; the player's marker n command finds
            // ImageTarget n by this name.
            GameObject target = Obj(null, "ImageTarget" + n, typeof(ImageTargetBehaviour), typeof(RentetecTrackableEventHandler), typeof(Renderer), typeof(Collider));
            target.GetComponent<ImageTargetBehaviour>().TrackableName = "marker" + n;
            GameObject markTop = Obj(target, "markTop");
            GameObject rotTrans = Obj(markTop, "RotTransObj");
            rotTrans.tag = "RotTransObj";
            var rt = rotTrans.AddComponent<RotTransController>();
            rt.uiCtrl = ui;
            // Target n shows model n with motion n: for n = 2, targetImageNo, relatedModelId and
            // relatedMotionId are all 2.
            rt.targetImageNo = rt.relatedModelId = rt.relatedMotionId = n;
            var touch = target.AddComponent<touchCtrl>();
            touch.modelTop = Obj(rotTrans, "modelTop");
            // markRot is markTop, a child of the target, rather than the RotTransObj that Viewer
            // uses.
            touch.markRot = markTop;
            touch.camtra = camera.transform;
        }
        Sound();
        Obj(null, "sub2", typeof(sub2));
    }
}
