/*
 * Builds the Splash, Title, Opening/Ending and SelectScene hierarchies. Each is a manager
 * component on a root object, plus buttons wired to that manager's handlers.
 */
using UnityEngine;
using UnityEngine.UI;

// The scenes outside the stages: Splash, Title, Opening, Ending and SelectScene.
public static partial class Host
{
    /// <summary>
    /// Both Opening and Ending show this text, because they share BuildOpeningOrEnding.
    /// </summary>
    const string ENDING_TEXT = "5つの人形をすべて集めて、ついに最後の扉が開いた。\n"
        + "外の光がまぶしい。やっと部屋から脱出できたのだ。\n"
        + "ぼろぼろの人形たちも、どこかうれしそうに見える……。\n"
        + "遊んでくれてありがとう！";

    static void BuildSplash()
    {
        SplashMgr splash = Add<SplashMgr>("SplashMgr");
        Image logo = Img("Logo", null, "SplashLogo");
        splash.tweenAlpha = logo.gameObject.AddComponent<uTools.TweenAlpha>();
        // The logo's fade tween reports its end to the splash manager, while BtnSkip calls
        // OnNextScene directly.
        splash.tweenAlpha.onFinished.AddListener(splash.TweenEnd);
        Btn("BtnSkip", null, splash.OnNextScene);
    }

    static void BuildTitle()
    {
        TitleMgr title = Add<TitleMgr>("TitleMgr");
        // The title manager keeps the logo object itself, not its Image.
        title.gTitle = Img("TitleLogo", null, "Title").gameObject;
        Add<AdBrixManager>("AdBrixManager");
        Btn("BtnStart", null, title.OnStart);
        Btn("BtnSelectStage", null, title.OnSelectStage);
        Btn("BtnNext", null, title.OnNext);
    }

    static void BuildOpeningOrEnding()
    {
        OpenAndEndingMgr mgr = Add<OpenAndEndingMgr>("OpenAndEndingMgr");
        mgr.gViewTextContent = Txt("Text", null, ENDING_TEXT);
        mgr.gReccomendPopup = Popup("RecommendPopup", null);
        mgr.webviewM = Add<WebViewMgr>("WebViewMgr");
        NendAd();
        Btn("BtnTitle", null, mgr.OnTitle);
        Btn("BtnNext", null, mgr.OnNext);
        Btn("BtnRecommend", null, mgr.OnRecommend);
    }

    static void BuildSelectScene()
    {
        SelectScenes select = Add<SelectScenes>("SelectScenes");
        select.gButtonsParent = Obj("Scenes", select.gameObject);
        // The stage button is made through a factory with no click listener and no parent. Every
        // copy has the name BtnStage, so a tap picks one as "BtnStage N".
        select.sceneBtnPrefab = Engine.Asset(() => Btn("BtnStage", null, null).gameObject);
        Btn("BtnOpening", null, select.OnOpening);
        Btn("BtnEnding", null, select.OnEnding);
        Btn("BtnTitle", null, select.OnTitle);
    }
}
