// The title screen and the top menu.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TitleTapSavesFromTitleFadesOutThenTopMenuClearsIt()
    {
        // Session defaults to the Title scene on a new temporary storage folder, so PlayerPrefs
        // start empty and Restart can later reopen the same folder.
        using var s = new Session();
        var title = s.Get<UITitleController>("UITitleController");
        title.OnClick();
        s.Do("wait 0.05");
        // The fade's alpha is read shortly after the first tap. It must fall between 0.4 and 0.6,
        // so the fade has to be under way but not finished.
        float half = s.Get<Image>("Canvas/Fade").color.a;
        // A second tap during the fade must not start another load: the printed output below has
        // to name TopMenu exactly once.
        title.OnClick();
        // Do returns everything printed since its own start, so both waits and the scene load land
        // in one string.
        string shown = s.Do("wait 0.05", "wait 1");
        Assert.InRange(half, 0.4f, 0.6f);
        Assert.Equal(1, Session.Times(shown, "[scene] TopMenu"));
        // Searching only the text after the scene marker means an indicator-off printed before the
        // load would not satisfy this check.
        Assert.Contains("[indicator] off", shown.Substring(shown.IndexOf("[scene] TopMenu")));
        // The flag reads 0 once the top menu is up and 1 again after restarting on the title with
        // the same storage.
        Assert.Equal(0, PlayerPrefs.GetInt("FromTitle"));
        using var again = s.Restart();
        Assert.Equal(1, PlayerPrefs.GetInt("FromTitle"));
    }

    [Fact]
    public void CatalogueOutlivesScenesAndSettingsDefaultToThree()
    {
        using var s = new Session();
        GameSystemController gs = s.Gs;
        s.Do("OnClick", "OnClickMainNomal", "OnClickHome");
        // Gs is looked up afresh each time. Assert.Same shows that one GameSystemController
        // instance outlives the three scene changes.
        Assert.Same(gs, s.Gs);
        Assert.Equal((3, 3, 4), (gs.MyModelList.Count, gs.MyMotionList.Count, gs.MyBackgroundList.Count));
        // Fresh storage gives every setting the value 3.
        Assert.Equal((3f, 3f, 3f), (gs.SettingVolume, gs.SettingTiming, gs.SettingLight));
        PlayerPrefs.SetFloat("SettingVolume", 5);
        PlayerPrefs.SetFloat("SettingTiming", 0.5f);
        PlayerPrefs.Save();
        using var again = s.Restart();
        // After the restart, volume 5 is read back as written, but timing stored as 0.5 is
        // expected to come back as 3. So not every stored value is taken as it is.
        Assert.Equal((5f, 3f, 3f), (again.Gs.SettingVolume, again.Gs.SettingTiming, again.Gs.SettingLight));
    }

    [Fact]
    public void ItemListsHoldEveryItemAndReopenTheSavedTab()
    {
        using var s = new Session();
        // The tap on the title leads to the top menu, where the lists are built.
        s.Do("OnClick");
        Assert.Equal((3, 3, 4), (s.Obj("ItemModelListContent").transform.childCount,
            s.Obj("ItemMotionListContent").transform.childCount, s.Obj("ItemBackgroundListContent").transform.childCount));
        // Counting nodes by name across the whole scene proves the list holds no extra copies
        // beyond its content children.
        Assert.Equal((3, 3, 4), (s.Count("ItemModelNode"), s.Count("ItemMotionNode"), s.Count("ItemBackgroundNode")));
        // Index 2 is the third motion node in list order.
        Transform motion = s.Obj("ItemMotionListContent").transform.GetChild(2);
        Assert.Equal("SNOW RENTETEC 2011", motion.Find("ItemNodeCenterContainer/ItemText/Text").GetComponent<Text>().text);
        Assert.Equal("制作:Author03", motion.Find("ItemNodeCenterContainer/ItemArtist/Text").GetComponent<Text>().text);
        Assert.Equal("振り付け:Author05", motion.Find("ItemNodeCenterContainer/ItemDancer/Text").GetComponent<Text>().text);
        Assert.Equal("Images/ItemMotion/motion_list", EngineHost.PathOf(motion.Find("ItemNodeLeftContainer/ItemImg").GetComponent<Image>().sprite));

        // On fresh storage the list opens on the model tab, with BtnModelOff hidden.
        s.Do("OnClickItemList");
        Assert.True(s.Shown("ItemModelListContainer"));
        Assert.False(s.Shown("BtnModelOff"));
        // Tab indexes 0, 1 and 2 are model, motion and background. Each tab hides the containers
        // of the others.
        s.Do("OnClickItemTab 2");
        Assert.True(s.Shown("ItemBackgroundListContainer"));
        Assert.False(s.Shown("ItemModelListContainer"));
        // Index 7 has no tab, so no list container stays shown.
        s.Do("OnClickItemTab 7");
        Assert.DoesNotContain(new[] { "Model", "Motion", "Background" }, k => s.Shown("Item" + k + "ListContainer"));
        s.Do("OnClickItemTab 2", "OnClickClose");
        // Tab 2 was the last one chosen before closing. After restarting on the same storage, the
        // list reopens on the background tab.
        using var again = s.Restart("TopMenu");
        again.Do("OnClickItemList");
        Assert.True(again.Shown("ItemBackgroundListContainer"));
    }

    [Fact]
    public void MotionDetailThenPlayLoadsMainWithIt()
    {
        using var s = new Session();
        s.Do("OnClick", "OnClickItemList", "OnClickItemTab 1", "tap ItemMotionNode 2");
        // Tapping a node only marks the motion as interested; selectedItem keeps motion 0 until
        // Play is pressed.
        Assert.Equal(2, s.Gs.interestedItem.sMotion.MotionId);
        Assert.Equal(0, s.Gs.selectedItem.sMotion.MotionId);
        string[] lines = { "マジカルミライ2015", "制作:Author03", "振り付け:Author04", "楽曲:Hand in Hand", "作詞/作曲:kz(livetune)" };
        // The detail texts are compared in child order, so their order in the hierarchy matters as
        // much as their content.
        Assert.Equal(lines, s.Obj("ItemDetailMotionContainer/ItemInfoContainer").GetComponentsInChildren<Text>().Select(t => t.text));
        Assert.Equal("Images/ItemMotion/motion_big", EngineHost.PathOf(s.Get<Image>("ItemDetailMotionContainer/ImgItem").sprite));
        // Opening the detail view hides the list behind it.
        Assert.False(s.Shown("ItemMotionListContainer"));
        string shown = s.Do("click BtnFromItemDetailMotionToPlay");
        Assert.Equal(2, s.Gs.selectedItem.sMotion.MotionId);
        // The loading indicator is printed before the main scene loads.
        Assert.True(shown.IndexOf("[indicator] on") < shown.IndexOf("[scene] main"));
        Assert.Equal("0.75", s.Text("GameSystemController/progTex"));
    }

    [Fact]
    public void SecondViewedModelIsTheOnlyOneChosen()
    {
        using var s = new Session();
        // The model tab is reopened between the two taps. The second detail view, for model 3,
        // replaces the first.
        s.Do("OnClick", "OnClickItemList", "OnClickItemTab 0", "tap ItemModelNode 1", "OnClickItemTab 0", "tap ItemModelNode 3");
        Assert.Equal("制作:Author02", s.Text("ItemDetailModelContainer/ItemInfoContainer/ItemArtistContainer/Text"));
        string shown = s.Do("click BtnFromItemDetailModelToPlay");
        // Play loads main exactly once, even though two models were viewed.
        Assert.Equal(1, Session.Times(shown, "[scene] main"));
        Assert.Equal(3, s.Gs.selectedItem.sModel.ModelId);
    }

    [Fact]
    public void OptionsShowSettingsAndKeepSliderMoves()
    {
        using var s = new Session("TopMenu");
        s.Do("OnClickOption");
        // With no stored value, the timing slider opens at 3.
        Assert.Equal(3f, s.Get<Slider>("SliderTiming").value);
        // Each slider move updates GameSystemController and PlayerPrefs at once, before the panel
        // is closed.
        s.Do("slider SliderVolume 5", "slider SliderTiming 2", "slider SliderLight 4");
        Assert.Equal((5f, 2f, 4f), (s.Gs.SettingVolume, s.Gs.SettingTiming, s.Gs.SettingLight));
        Assert.Equal(5f, PlayerPrefs.GetFloat("SettingVolume"));
        s.Do("OnClickClose");
        // Restarting on the same storage shows the three moved values again in the sliders.
        using var again = s.Restart("TopMenu");
        again.Do("OnClickOption");
        Assert.Equal((5f, 2f, 4f), (again.Get<Slider>("SliderVolume").value, again.Get<Slider>("SliderTiming").value, again.Get<Slider>("SliderLight").value));
    }

    [Theory]
    [InlineData("OnClickInfoList", "InfoListContainer", "notice/c_notice/notice_list")]
    [InlineData("OnClickPresent", "PresentContainer", "present/c_present/present_list")]
    [InlineData("OnClickAgreement", "WebViewContainer", "policy/c_policy/policy")]
    [InlineData("OnClickPolicy", "WebViewContainer", "policy/c_policy/policy")]
    [InlineData("OnClickLaw", "WebViewContainer", "tokusho/c_tokusho/tokusho")]
    [InlineData("OnClickHelp", "WebViewContainer", "help/c_help/help")]
    public void WebPagesOpenInTheirContainerAndCloseAgain(string button, string container, string page)
    {
        using var s = new Session("TopMenu");
        string url = "http://arapp.example//ar_app/" + page;
        // Every page opens with the same fixed margins.
        Assert.Contains("[web] show " + url + " margins 25,200,25,25", s.Do(button));
        Assert.Equal(url, s.Obj(container).GetComponentInChildren<WebViewObject>().url);
        // A second click on the same button keeps the same page loaded.
        s.Do(button);
        Assert.Equal(url, s.Obj(container).GetComponentInChildren<WebViewObject>().url);
        // Opening the other panel hides the current page. The other button is chosen so it always
        // differs from the one under test.
        Assert.Contains("[web] hide " + url, s.Do(button == "OnClickInfoList" ? "OnClickPresent" : "OnClickInfoList"));
        s.Do("OnClickClose");
        // Passing true also finds inactive objects, so Close has to remove the web view, not just
        // hide it.
        Assert.Empty(s.Obj(container).GetComponentsInChildren<WebViewObject>(true));
    }

    [Fact]
    public void BannersOpenOutsideTheApp()
    {
        using var s = new Session("TopMenu");
        // Banners print [url] rather than [web], so they open outside the app, not in an embedded
        // view.
        Assert.Contains("[url] http://event.example/skytown/", s.Do("OnClickBannerSkyTown"));
        Assert.Contains("[url] http://event.example/2016/", s.Do("OnClickBannerSnowRentetec"));
    }

    [Fact]
    public void MenuAndPopupTurnHomeButtonsOffAndCloseLeavesHomeAlone()
    {
        using var s = new Session("TopMenu");
        s.Do("OnClickMenu");
        Assert.True(s.Shown("ShortCutMenuContainer"));
        // While the shortcut menu is open, the option button refuses the click and its panel stays
        // closed.
        Assert.Contains("not interactable", s.Do("click BtnOption"));
        Assert.False(s.Shown("OptionContainer"));
        s.Do("OnClickCloseMenu");
        Assert.False(s.Shown("ShortCutMenuContainer"));
        s.Do("click BtnOption");
        Assert.True(s.Shown("OptionContainer"));
        s.Do("OnClickBack");
        // Back on the top menu opens a popup rather than leaving.
        Assert.True(s.Shown("PopUpContainer"));
        foreach (string close in new[] { "OnClickShop", "OnClickBanner", "OnClickClose" })
        {
            s.Do("OnClickBack", "OnClickItemList", close);
            // GetComponentsInChildren skips inactive objects by default. So this checks that
            // HomeContainer is the only direct child of Canvas still showing after each way of
            // closing.
            Assert.Equal(new[] { "HomeContainer" }, s.Obj("Canvas").GetComponentsInChildren<Transform>().Where(t => t.parent == s.Obj("Canvas").transform).Select(t => t.gameObject.name));
            Assert.True(s.Get<Button>("BtnItemList").interactable);
        }
    }

    [Theory]
    [InlineData("TopMenu")]
    [InlineData("main")]
    public void SceneButtonsLoadTheirScenes(string from)
    {
        using var s = new Session(from);
        foreach (var (button, scene) in new[] { ("OnClickHome", "TopMenu"), ("OnClickMainNomal", "main"), ("OnClickMainCamera", "sub"), ("OnClickMainAR", "sub_ar") })
        {
            // Each round first returns to the scene the test started from, so every button is
            // tried from the same place.
            s.Do(from == "TopMenu" ? "OnClickHome" : "OnClickMainNomal");
            Assert.Contains("[scene] " + scene, s.Do(button));
            Assert.Equal(scene, Application.loadedLevelName);
        }
    }
}
