// The AR scene sub_ar: markers start, pause, swap and resume their dances.
using System.Linq;
using UnityEngine;
using Xunit;

public class ArTests
{
    /// <summary>
    /// Opens the AR scene from the menu: the given menu commands run first, then OnClickMainAR is
    /// appended.
    /// </summary>
    static Session Ar(params string[] before) => Session.FromMenu(before.Append("OnClickMainAR").ToArray());

    /// <summary>
    /// Each marker n has its own tree under ImageTarget n; the dancer is the first child of
    /// modelTop, and only after the marker has been found.
    /// </summary>
    static RotTransController Controller(Session s, int n) => s.Get<RotTransController>("ImageTarget" + n + "/markTop/RotTransObj");
    static Transform ModelTop(Session s, int n) => s.Obj("ImageTarget" + n + "/markTop/RotTransObj/modelTop").transform;
    static Animator Dancer(Session s, int n) => ModelTop(s, n).GetChild(0).GetComponent<Animator>();
    /// <summary>
    /// Gathers the enabled flags of every Renderer and Collider under the target, inactive ones
    /// included. Distinct collapses them, so {true} means all are on, {false} all are off, and a
    /// mixed state gives two entries and fails the check.
    /// </summary>
    static bool[] Visible(Session s, int n) =>
        s.Obj("ImageTarget" + n).GetComponentsInChildren<Renderer>(true).Select(r => r.enabled)
            .Concat(s.Obj("ImageTarget" + n).GetComponentsInChildren<Collider>(true).Select(c => c.enabled)).Distinct().ToArray();

    [Fact]
    public void BeforeAnyMarkerNothingShowsOrPlays()
    {
        using var s = Ar();
        foreach (int n in new[] { 1, 2, 3 })
        {
            Assert.Equal(new[] { false }, Visible(s, n));
            Assert.False(Controller(s, n).enabled);
            Assert.Equal(0, ModelTop(s, n).childCount);
        }
        Assert.Null(s.Sound.clip);
        Assert.True(s.Shown("MarkerContainer"));
    }

    [Fact]
    public void FoundMarkerPlaysItsOwnPairWhateverTheMenuChose()
    {
        // The menu picks model 3 and asks to play it, yet marker 2 must still bring model2 and
        // sound2, and the selection is switched to model 2.
        using var s = Ar("OnClickItemList", "OnClickItemTab 0", "tap ItemModelNode 3", "click BtnFromItemDetailModelToPlay");
        string shown = s.Do("marker 2 found");
        Assert.Equal(new[] { true }, Visible(s, 2));
        Assert.True(Controller(s, 2).enabled);
        Assert.Equal("model2", Dancer(s, 2).runtimeAnimatorController.name);
        Assert.Equal(2, s.Gs.selectedItem.sModel.ModelId);
        Assert.Contains("[music] play Sounds/sound2/sound at 0.00", shown);
        Assert.True(s.Sound.isPlaying);
        Assert.False(s.Shown("MarkerContainer"));
        Assert.Equal(2, s.Gs.lastTrackingFoundNo);
    }

    [Fact]
    public void LostMarkerPausesAndFoundAgainGoesOn()
    {
        using var s = Ar();
        s.Do("marker 2 found", "marker 2 lost");
        Animator dancer = Dancer(s, 2);
        Assert.False(s.Sound.isPlaying);
        Assert.Equal(0f, dancer.speed);
        Assert.Equal(new[] { false }, Visible(s, 2));
        Assert.True(s.Shown("MarkerContainer"));
        float time = s.Sound.time, clock = dancer.clock;
        s.Do("marker 2 found");
        Assert.Same(dancer, Dancer(s, 2));
        Assert.True(s.Sound.isPlaying);
        // Both must sit about one second past the values held while paused, showing playback
        // resumed where it stopped rather than at 0.
        Assert.InRange(s.Sound.time, time + 0.9f, time + 1.1f);
        Assert.InRange(dancer.clock, clock + 0.9f, clock + 1.1f);
        Assert.False(s.Shown("MarkerContainer"));
    }

    [Fact]
    public void AnotherMarkerTearsDownThePlayingOne()
    {
        using var s = Ar();
        s.Do("marker 2 found");
        GameObject first = Dancer(s, 2).gameObject;
        // Finding marker 1 while marker 2 plays must start sound1 from 0, empty marker 2's
        // modelTop and disable its controller.
        Assert.Contains("[music] play Sounds/sound1/sound at 0.00", s.Do("marker 1 found"));
        Assert.Equal("model1", Dancer(s, 1).runtimeAnimatorController.name);
        Assert.Equal(0, ModelTop(s, 2).childCount);
        Assert.False(Controller(s, 2).enabled);
        Assert.Contains("[music] play Sounds/sound2/sound at 0.00", s.Do("marker 2 found"));
        // Coming back to marker 2 builds a fresh dancer, not the one torn down.
        Assert.NotSame(first, Dancer(s, 2).gameObject);
        Assert.Equal(0, ModelTop(s, 1).childCount);
        Assert.False(Controller(s, 1).enabled);
    }

    [Fact]
    public void MarkerFoundAgainAfterAnotherRestartsItsMusicAndMotion()
    {
        using var s = Ar();
        s.Do("marker 1 found", "marker 1 lost", "marker 2 found");
        Assert.Equal("Sounds/sound2/sound", EngineHost.PathOf(s.Sound.clip));
        string shown = s.Do("marker 1 found");
        Assert.Contains("[music] play Sounds/sound1/sound at 0.00", shown);
        Assert.Equal("Sounds/sound1/sound", EngineHost.PathOf(s.Sound.clip));
        // The log shows the restart at 0.00; the one-second range shows it then ran on from there
        // rather than from sound2's old position.
        Assert.InRange(s.Sound.time, 0.9f, 1.1f);
        Assert.InRange(Dancer(s, 1).clock, 0.9f, 1.1f);
        Assert.Equal(1, s.Gs.lastTrackingFoundNo);
    }

    [Fact]
    public void MarkerTopsTurnOnBoardAndLieFlatOnFloor()
    {
        using var s = Ar();
        // Reads the world x angle of each markTop: 90 while on the board, 0 when lying on the
        // floor.
        float[] Tilt() => new[] { 1, 2, 3 }.Select(n => s.Obj("ImageTarget" + n + "/markTop").transform.rotation.eulerAngles.x).ToArray();
        Assert.Equal(new[] { 90f, 90f, 90f }, Tilt());
        s.Do("OnClickFloor");
        Assert.Equal(new[] { 0f, 0f, 0f }, Tilt());
        s.Do("OnClickBoard");
        Assert.Equal(new[] { 90f, 90f, 90f }, Tilt());
    }

    [Fact]
    public void SwitchPauseHoldsThePlayingMarkerAndLeavesTheGuide()
    {
        using var s = Ar();
        s.Do("marker 2 found", "SwitchPause");
        Assert.False(s.Sound.isPlaying);
        Assert.Equal(0f, Dancer(s, 2).speed);
        Assert.True(Controller(s, 2).isPausing);
        Assert.False(s.Shown("MarkerContainer"));
        s.Do("SwitchPause");
        Assert.True(s.Sound.isPlaying);
        Assert.Equal(1f, Dancer(s, 2).speed);
    }

    [Fact]
    public void FocusGesturesCaptureUnseenMarkerAndReturn()
    {
        using var s = new Session();
        s.Do("OnClick");
        string shown = s.Do("OnClickMainAR", "wait 1");
        // Trigger-auto focus must be logged before continuous-auto.
        Assert.True(shown.IndexOf("[focus] FOCUS_MODE_TRIGGERAUTO") < shown.IndexOf("[focus] FOCUS_MODE_CONTINUOUSAUTO"));
        // A 150-pixel one-finger drag sideways must turn the model off 0 about y; precision 1
        // ignores tiny drift.
        s.Do("marker 2 found", "touch 100 100", "touch 250 100", "release");
        Assert.NotEqual(0f, ModelTop(s, 2).rotation.eulerAngles.y, 1);
        s.Do("touch 100 100", "touch 100 160", "release");
        Assert.NotEqual(90f, ModelTop(s, 2).rotation.eulerAngles.x, 0);
        float camera = s.Obj("ARCamera").transform.localPosition.z;
        // Two fingers spreading from 100 to 300 pixels apart must move the camera more than 0.5
        // nearer along z.
        s.Do("touch 100 100 200 100", "touch 0 100 300 100", "release");
        Assert.True(s.Obj("ARCamera").transform.localPosition.z < camera - 0.5f);
        Assert.Contains("[scan] " + s.Storage + "/DCIM/RentetecAR/screenshot", s.Do("CaptureScreen"));
        // Losing marker 3, which was never found, must leave no trace of it and keep marker 2's
        // music playing.
        Assert.DoesNotContain("marker3", s.Do("marker 3 lost"));
        Assert.False(Controller(s, 3).enabled);
        Assert.True(s.Sound.isPlaying);
        Assert.Contains("[scene] main", s.Do("mainRet"));
    }
}
