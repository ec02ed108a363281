/*
 * Drives the screens outside the stages through the host. It checks scene changes, analytics
 * messages, banner and web view state, and the stage select buttons built from the saved
 * clearStage.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IgaworksUnityAOS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The screens outside the stages: Splash, Title, Opening, Ending, SelectScene.
public class ScreenTests : HostTest
{
    [Fact]
    public void SplashFadesInThenOutThenLoadsTitle()
    {
        Host.Start("Splash");
        Image logo = Find<Image>("Logo");
        List<float> alphas = new List<float>();
        // Samples the logo alpha once per frame until the scene changes.
        while (Scene == "Splash")
        {
            alphas.Add(logo.color.a);
            Engine.RunFrame();
        }
        // The brightest sample must be fully opaque and come after more than five frames, and the
        // last one before Title must be below 0.1. For example, a peak at index 6 passes and one
        // at index 5 fails.
        int peak = alphas.IndexOf(alphas.Max());
        Assert.Equal(1f, alphas[peak]);
        Assert.True(peak > 5 && alphas.Last() < 0.1f, "the logo fades in, then out");
        Assert.Equal("Title", Scene);
    }

    [Fact]
    public void SplashSkipGoesToTitleAtOnce()
    {
        Host.Start("Splash");
        Host.Tap("BtnSkip");
        Assert.Equal("Title", Scene);
        // Less than 0.2 seconds of engine time shows that the skip did not wait for the fade.
        Assert.True(Engine.time < 0.2f);
    }

    [Fact]
    public void TitleStartGoesToOpeningOrTheNextStageAndPlaysTitleBgm()
    {
        Host.Start("Title");
        Assert.True(SoundMgr.Instance.audioBGM.isPlaying);
        Assert.Equal("bgm_title", SoundMgr.Instance.audioBGM.clip.name);

        Host.Tap("BtnStart");
        Assert.Equal("Opening", Scene);
        Assert.Contains("firstTimeExperience Opening", IgaworksUnityPluginAOS.lSent);

        Host.Tap("BtnTitle");
        // Start goes to the stage after the last cleared one. clearStage 2 gives Scene3, while 5
        // gives Scene5, not a sixth stage.
        PlayerPrefs.SetInt("clearStage", 2);
        Host.Tap("BtnStart");
        Assert.Equal("Scene3", Scene);

        Engine.LoadScene("Title");
        PlayerPrefs.SetInt("clearStage", 5);
        Host.Tap("BtnStart");
        Assert.Equal("Scene5", Scene);

        Engine.LoadScene("Title");
        Host.Tap("BtnSelectStage");
        Assert.Equal("SelectScene", Scene);
        Assert.Equal("firstTimeExperience SelectScene", IgaworksUnityPluginAOS.lSent.Last(s => s.StartsWith("first")));
    }

    [Fact]
    public void OpeningShowsItsTextAndRecommendSwapsBannerForTheWebView()
    {
        Host.Start("Title");
        Host.Tap("BtnStart");
        Assert.Equal(File.ReadAllText("Resources/OpeningText.txt"), Find<Text>("Text").text);
        Assert.Equal("firstTimeExperience Opening", LastSent);

        NendUnityPlugin.AD.NendAdBanner banner = Find<NendUnityPlugin.AD.NendAdBanner>("NendAdMgr");
        Host.Tap("BtnRecommend");
        Assert.False(banner.bShown);
        WebViewObject web = Find<WebViewObject>("WebViewObject");
        Assert.Equal("https://apps.example/escGames/other_title/android/index.html", web.sUrl);
        Assert.Equal(new[] { 84, 388, 84, 371 }, web.aMargins);
        Assert.True(web.bVisible);

        Host.Tap("RecommendPopup/Window/BtnClose");
        Assert.True(banner.bShown);
        Assert.Null(GameObject.Find("RecommendPopup/Window"));

        Host.Tap("BtnNext");
        Assert.Equal("Scene1", Scene);
    }

    [Fact]
    public void StageSelectListsClearedStagesAndTheEnding()
    {
        Host.Start("Title");
        PlayerPrefs.SetInt("clearStage", 2);
        Host.Tap("BtnSelectStage");
        // clearStage 2 gives three buttons: the two cleared stages and the next one.
        Assert.Equal(new[] { "btn_stage_1_new", "btn_stage_2_new", "btn_stage_3" }, StageButtons());
        Host.Tap("BtnStage(Clone) 2");
        Assert.Equal("Scene2", Scene);

        Engine.LoadScene("SelectScene");
        PlayerPrefs.SetInt("clearStage", 5);
        // The list is built when the scene loads, so the scene is loaded again after the new
        // clearStage is saved. A value of 5 adds a sixth button, the ending.
        Engine.LoadScene("SelectScene");
        Assert.Equal("btn_ending_new", StageButtons().Last());
        Assert.Equal(6, StageButtons().Length);
        Host.Tap("BtnStage(Clone) 6");
        Assert.Equal("Ending", Scene);
        Assert.StartsWith("5つの人形", Find<Text>("Text").text);

        PlayerPrefs.SetInt("clearStage", 0);
        // With nothing cleared, only stage 1 is listed.
        Engine.LoadScene("SelectScene");
        Assert.Equal(new[] { "btn_stage_1" }, StageButtons());
    }

    /// <summary>
    /// The sprite names of the Scenes children, in child order.
    /// </summary>
    static string[] StageButtons()
    {
        return GameObject.Find("Scenes").transform.Cast<Transform>().Select(t => t.GetComponent<Image>().sprite.name).ToArray();
    }

    [Fact]
    public void GoingToTheBackgroundEndsTheAnalyticsSessionAndComingBackStartsOne()
    {
        Host.Start("Title");
        Host.Command("pause");
        Assert.Equal("endSession", LastSent);
        Host.Command("resume");
        Assert.Equal("startSession", LastSent);
    }
}
