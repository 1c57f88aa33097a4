// The viewer scenes main and sub.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ViewerTests
{
    [Fact]
    public void ChosenMotionDancesWithItsModelAndMusic()
    {
        // FromMenu taps the title first, so the commands run in the top menu.
        using var s = Session.FromMenu("OnClickItemList", "OnClickItemTab 1", "tap ItemMotionNode 2");
        string shown = s.Do("click BtnFromItemDetailMotionToPlay");
        // Only a motion was chosen, yet model 2 is selected: the model follows the motion's
        // number.
        Assert.Equal(2, s.Gs.selectedItem.sModel.ModelId);
        GameObject model = s.Obj("RotTransObj/modelTop/model_pref");
        Animator animator = model.GetComponent<Animator>();
        Assert.Equal("Motions/motion2/model2", EngineHost.PathOf(animator.runtimeAnimatorController));
        Assert.Equal("model2", animator.runtimeAnimatorController.name);
        Assert.Equal(1f, animator.speed);
        MMD4MecanimModel.Anim face = model.GetComponent<MMD4MecanimModel>().animList[0];
        // The first animation entry on the model points at the motion's clip and its Base Layer
        // state.
        Assert.Equal(("Motions/motion2/motion2.anim", "Base Layer.motion2"), (EngineHost.PathOf(face.animFile), face.animatorStateName));
        // The music for motion 2 starts from time 0.00.
        Assert.Contains("[music] play Sounds/sound2/sound at 0.00", shown);
        Assert.True(s.Sound.isPlaying);
        Assert.False(s.Shown("MarkerContainer"));
        Assert.True(s.Shown("CenterContainer"));
        // No background was chosen, so the background sprite stays empty.
        Assert.Null(s.Get<SpriteRenderer>("backgroundTop").sprite);
    }

    [Theory]
    [InlineData(3, 3, "OnClickItemList", "OnClickItemTab 0", "tap ItemModelNode 3", "click BtnFromItemDetailModelToPlay")]
    [InlineData(1, 1, "OnClickMainNomal")]
    public void MissingHalfOfThePairIsFilledIn(int model, int motion, params string[] commands)
    {
        using var s = Session.FromMenu(commands);
        Assert.Equal((model, motion), (s.Gs.selectedItem.sModel.ModelId, s.Gs.selectedItem.sMotion.MotionId));
        // The animator controller and the music clip are both named after the motion number.
        Assert.Equal("model" + motion, s.Get<Animator>("model_pref").runtimeAnimatorController.name);
        Assert.Equal("Sounds/sound" + motion + "/sound", EngineHost.PathOf(s.Sound.clip));
    }

    [Fact]
    public void BackgroundShowsInMainOnlyAndSubPlaysWithoutIt()
    {
        using var s = Session.FromMenu("OnClickItemList", "OnClickItemTab 2", "tap ItemBackgroundNode 3", "click BtnFromItemDetailBackgroundToPlay");
        Assert.Equal("Images/ItemBackground/background_03", EngineHost.PathOf(s.Get<SpriteRenderer>("backgroundTop").sprite));
        Assert.Contains("[music] play Sounds/sound1/sound", s.Do("OnClickMainCamera"));
        Assert.Equal("sub", Application.loadedLevelName);
        // The sub scene has no backgroundTop object at all. The chosen background only exists in
        // main.
        Assert.Equal(0, s.Count("backgroundTop"));
        Assert.Equal("model1", s.Get<Animator>("RotTransObj/modelTop/model_pref").runtimeAnimatorController.name);
    }

    [Fact]
    public void SwitchPauseStopsAndResumesWhereItWas()
    {
        using var s = new Session("main");
        Animator animator = s.Get<Animator>("model_pref");
        s.Do("SwitchPause");
        Assert.False(s.Sound.isPlaying);
        // Pausing stops the music and sets the animator speed to 0.
        Assert.Equal(0f, animator.speed);
        Assert.True(s.Shown("BtnPause"));
        float time = s.Sound.time, clock = animator.clock;
        s.Do("wait 1");
        // Neither the music time nor the animator clock moves during a second of pause.
        Assert.Equal((time, clock), (s.Sound.time, animator.clock));
        s.Do("SwitchPause");
        Assert.True(s.Sound.isPlaying);
        Assert.Equal(1f, animator.speed);
        Assert.True(s.Shown("BtnPlay"));
        Assert.False(s.Shown("BtnPause"));
        // Right after resuming, the music time is expected about one second past where it was
        // paused, roughly the length of the paused wait.
        Assert.InRange(s.Sound.time, time + 0.9f, time + 1.1f);
        foreach (string opener in new[] { "OnClickItemList", "OnClickOption" })
        {
            s.Do(opener);
            // Opening the list or the options panel stops the music. A SwitchPause after closing
            // is what starts it again.
            Assert.False(s.Sound.isPlaying);
            s.Do("OnClickClose", "SwitchPause");
            Assert.True(s.Sound.isPlaying);
        }
    }

    [Fact]
    public void MainListsChooseOnlyTheLastViewedItemAndLoadOnce()
    {
        using var s = new Session("main");
        // The second detail view, for motion 3, replaces the first as the interested item.
        s.Do("OnClickItemList", "OnClickItemTab 1", "tap ItemMotionNode 1", "OnClickItemTab 1", "tap ItemMotionNode 3");
        Assert.Equal(3, s.Gs.interestedItem.sMotion.MotionId);
        string shown = s.Do("click BtnFromItemDetailMotionToPlay");
        Assert.Equal(1, Session.Times(shown, "[scene] main"));
        Assert.Equal(3, s.Gs.selectedItem.sMotion.MotionId);
        // The newly chosen motion's music starts again from time 0.00.
        Assert.Contains("[music] play Sounds/sound3/sound at 0.00", shown);
        // In main, help prints [url] and opens outside the app, unlike the top menu's in-app web
        // view.
        Assert.Contains("[url] http://arviewer.example//ar_app/help/c_help/help", s.Do("OnClickHelp"));
    }

    [Fact]
    public void OptionSlidersSetVolumeAndLightAtOnce()
    {
        using var s = new Session("main");
        s.Do("OnClickOption", "slider SliderVolume 1");
        // Slider 1 gives volume 0 and also mutes the sound.
        Assert.Equal(0f, s.Sound.volume);
        Assert.True(s.Sound.mute);
        s.Do("slider SliderVolume 4");
        // Slider 4 gives volume 0.6 and unmutes.
        Assert.Equal(0.6f, s.Sound.volume, 4);
        Assert.False(s.Sound.mute);
        s.Do("slider SliderLight 5");
        // Light 5 sets the directional light's intensity to 1 and stores 5 in PlayerPrefs.
        Assert.Equal(1f, s.Get<Light>("Directional Light").intensity, 4);
        Assert.Equal(5f, PlayerPrefs.GetFloat("SettingLight"));
    }

    [Fact]
    public void MarkerFrameStartsOnBoardAndSwitches()
    {
        using var s = new Session("main");
        string[] parts = { "ImgFocusFloor", "ImgFocusBoard", "BtnFloorOff", "BtnBoardOff" };
        // Frame reads activeSelf, not activeInHierarchy, so the pattern reflects each part's own
        // switch even when a parent is hidden.
        bool[] Frame() => parts.Select(p => s.Obj(p).activeSelf).ToArray();
        // The pattern starts on the board: board focus shown, floor-off button shown.
        Assert.Equal(new[] { false, true, true, false }, Frame());
        Assert.Equal(GameSystemController.MarkerFrame.BOARD, s.Gs.markerFrame);
        s.Do("OnClickFloor");
        Assert.Equal(new[] { true, false, false, true }, Frame());
        Assert.Equal(GameSystemController.MarkerFrame.FLOOR, s.Gs.markerFrame);
        // Clicking BtnBoardOff restores the board pattern, the same result as at start.
        s.Do("click BtnBoardOff");
        Assert.Equal(new[] { false, true, true, false }, Frame());
    }

    [Fact]
    public void GesturesTurnZoomAndLiftTheModel()
    {
        using var s = new Session("main");
        Transform model = s.Obj("RotTransObj/modelTop").transform, camera = s.Obj("Main Camera").transform;
        // A one-finger drag of 60 pixels to the right turns the model to a yaw between 270 and 350
        // degrees.
        s.Do("touch 100 100", "touch 160 100", "release");
        float turned = model.rotation.eulerAngles.y;
        Assert.InRange(turned, 270f, 350f);
        s.Do("wait 1");
        // After release the turn drifts less than half a degree over a second.
        Assert.InRange(turned - model.rotation.eulerAngles.y, 0f, 0.5f);
        s.Do("touch 100 100 200 100", "touch 50 100 250 100", "release");
        // Spreading two fingers from 100 to 200 pixels apart moves the camera to between -2 and
        // -1.2 on z.
        Assert.InRange(camera.localPosition.z, -2f, -1.2f);
        s.Do("touch 100 100 200 100", "touch 0 100 3000 100", "release");
        // A much wider spread stops at z = -5, so the zoom has a limit there.
        Assert.Equal(-5f, camera.localPosition.z, 3);
        s.Do("scroll 10");
        // Scroll 10 sets z to -0.1.
        Assert.Equal(-0.1f, camera.localPosition.z, 3);
        s.Do("touch 100 100 200 100", "touch 100 300 200 300", "release");
        // A two-finger drag of 200 pixels lifts the model by 200 / 60 × 0.1, about 0.333.
        Assert.Equal(200 / 60f * 0.1f, model.localPosition.y, 3);
        Assert.Equal("000.000", s.Text("model_Xput"));
    }

    [Fact]
    public void CaptureHidesTheCanvasWritesToTheFirstDcimFolderAndScansIt()
    {
        using var s = new Session("main");
        Directory.CreateDirectory(Path.Combine(s.Storage, "DCIM/Camera"));
        Directory.CreateDirectory(Path.Combine(s.Storage, "DCIM/100ANDRO"));
        s.Get<captureCtrl>("captureCtrl").CaptureScreen();
        // With two DCIM folders present, the screenshot lands in 100ANDRO as a single numbered
        // png.
        string png = Directory.GetFiles(Path.Combine(s.Storage, "DCIM/100ANDRO")).Single();
        Assert.Matches(@"screenshot\d+\.png$", png);
        Assert.DoesNotContain("[scan]", s.Do("wait 0.5"));
        Assert.Equal(0f, s.Get<CanvasGroup>("CanvasMainAR").alpha);
        // The media scan only follows after 0.5 to 1 second. Until then the canvas stays hidden at
        // alpha 0, and it shows again afterwards.
        Assert.Contains("[scan] " + png, s.Do("wait 0.5"));
        Assert.Equal(1f, s.Get<CanvasGroup>("CanvasMainAR").alpha);
        Directory.Delete(Path.Combine(s.Storage, "DCIM/100ANDRO"), true);
        // Once 100ANDRO is removed, captures go to the Camera folder.
        Assert.Contains("[scan] " + s.Storage + "/DCIM/Camera/screenshot", s.Do("CaptureScreen"));
        Directory.Delete(Path.Combine(s.Storage, "DCIM/Camera"), true);
        string shown = s.Do("CaptureScreen");
        // With neither folder left, a new folder is created under DCIM and receives the file.
        Assert.Contains("[scan] " + Directory.GetFiles(Path.Combine(s.Storage, "DCIM/RentetecAR")).Single(), shown);
    }

    [Fact]
    public void SmallScriptsShowFramesPositionScrollAndTurn()
    {
        using var title = new Session();
        float logo = title.Obj("Logo").transform.rotation.eulerAngles.y;
        title.Do("wait 1");
        // The logo turns 30 degrees per second.
        Assert.Equal((logo + 30) % 360, title.Obj("Logo").transform.rotation.eulerAngles.y, 1);
        using var s = title.Restart("main");
        Assert.Equal("60fps", s.Text("FPS"));
        Assert.Equal("000.000", s.Text("model_Xput"));
        Material backdrop = s.Get<Renderer>("Backdrop").material;
        for (int i = 0; i < 4; i++)
        {
            float before = backdrop.GetTextureOffset("_MainTex").x;
            s.Do("wait 0.5");
            float now = backdrop.GetTextureOffset("_MainTex").x;
            Assert.InRange(now, -1f, 0f);
            // The backdrop offset drops 0.3 per half second and wraps into the range -1 to 0. For
            // example, -0.9 becomes -1.2, which wraps to -0.2; now exceeds before, so 1 is added
            // to the expected value.
            Assert.Equal(before - 0.3f + (now > before ? 1 : 0), now, 3);
        }
    }

    [Fact]
    public void SubShowsTouchPhasesAndFocusesTwice()
    {
        using var s = new Session("main");
        string shown = s.Do("OnClickMainCamera", "wait 1");
        int trigger = shown.IndexOf("[focus] FOCUS_MODE_TRIGGERAUTO");
        // Trigger-auto focus is printed after the sub scene loads and before continuous-auto
        // focus.
        Assert.InRange(trigger, shown.IndexOf("[scene] sub"), shown.IndexOf("[focus] FOCUS_MODE_CONTINUOUSAUTO"));
        s.Do("touch 10 10");
        // The captureTest text shows the current touch phase: began, then move, then end.
        Assert.Equal("began", s.Text("captureTest"));
        s.Do("touch 20 10");
        Assert.Equal("move", s.Text("captureTest"));
        s.Do("release");
        Assert.Equal("end", s.Text("captureTest"));
    }

    [Fact]
    public void SampleLoaderJumpsToSubAndSubArAndBack()
    {
        using var s = new Session("main");
        s.Get<mainCtrl>("mainCtrl").sub1Jump();
        s.Do("wait 0.05");
        // Shortly after sub1Jump, the mainCtrl text shows 0.5 as loading progress.
        Assert.Equal("0.5", s.Text("mainCtrl"));
        string shown = s.Do("wait 1");
        // Once sub has loaded, the indicator is turned off.
        Assert.Contains("[indicator] off", shown.Substring(shown.IndexOf("[scene] sub")));
        Assert.Contains("[scene] main", s.Do("mainRet"));
        // sub2Jump turns the indicator on and ends in sub_ar.
        Assert.Contains("[indicator] on", s.Do("sub2Jump"));
        Assert.Equal("sub_ar", Application.loadedLevelName);
    }
}
