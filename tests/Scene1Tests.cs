/*
 * Plays Scene1 through the host, tapping objects by path, and checks the parts every stage shares:
 * the inventory frames, the item and event popups, the register code, and stage clear with and
 * without a reward movie. It also checks the menu's sound, review, other-games and leave buttons,
 * and the hint movie. PlayToClear is the tap sequence several tests share to finish the stage.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Scene1 and the parts all stages share: inventory, stage clear, menu and hint.
public class Scene1Tests : HostTest
{
    // Taps that play Scene1 from its start to the fifth doll.
    static readonly string[] PlayToClear = {
        "Hat", "HatPopup/Hat", "HatPopup/Button", CloseItem,
        "RagDoll5", CloseItem, "RagDoll2", CloseItem,
        "ClockworkToyKey", CloseItem,
        "ClockworkToy", "ItemPanels/ImgFrame1", "ItemPanels/ImgFrame1", "ToyPopup/Key", CloseEvent,
        "WoodBox", "ItemPanels/ImgFrame1", "ItemPanels/ImgFrame1", "WoodBoxPopup/Tweezers", CloseEvent,
        "Bottle", "ItemPanels/ImgFrame1", "ItemPanels/ImgFrame1", CloseItem,
        "CashRegister", "BtnInt2", "BtnInt0", "BtnInt9", "BtnInt1", "BtnIntEnter", "RegisterPopup/Coin", CloseEvent,
        "PanelWalls1/ImageWall/UFOChatcher", "ItemPanels/ImgFrame2", "ItemPanels/ImgFrame2", CloseItem,
        "Tsubomaru", "TsuboBtn_L1", "TsuboBtn_R0", "TsuboBtn_R0", "TsuboBtn_R0", "TsuboBtnEnter",
    };

    /// <summary>
    /// Starts at Title with whatever PlayerPrefs the test has already set, so saved progress set
    /// beforehand holds in Scene1.
    /// </summary>
    static void ToScene1()
    {
        Host.Start("Title");
        Host.Tap("BtnNext");
        Assert.Equal("Scene1", Scene);
    }

    /// <summary>
    /// The image of item frame n in a panel; for example, Frame("ItemPanels", 2) reads
    /// ItemPanels/ImgFrame2/imgItem.
    /// </summary>
    static Image Frame(string panel, int n) { return Find<Image>(panel + "/ImgFrame" + n + "/imgItem"); }
    static PopupMgr.POPUP State(string popup) { return Find<PopupMgr>(popup).popupState; }

    [Fact]
    public void InventoryFillsFramesShowsItemsUsesThemAndPutsBackSavedOnes()
    {
        Host.Start("Title");
        // Saved slots may hold an empty string or null. The test expects only slot 1's Coin to
        // show, in frame 1, and the saved doll in top frame 2.
        GameDataMgr.Instance.gamedata.aItem = new[] { "", "Coin", null };
        GameDataMgr.Instance.gamedata.aDolls = new[] { "RagDoll/RagDoll_2_0" };
        Host.Tap("BtnNext");
        Assert.Equal("Coin", Frame("ItemPanels", 1).sprite.name);
        Assert.Equal("RagDoll_2_0", Frame("ItemPanelsTop", 2).sprite.name);

        Taps("ClockworkToyKey", CloseItem);
        Assert.True(Frame("ItemPanels", 2).enabled);
        Assert.Equal("ClockworkToyKey", Frame("ItemPanels", 2).sprite.name);

        // Two taps on the same frame open the item popup, while taps on two different frames open
        // nothing.
        Taps("ItemPanels/ImgFrame1", "ItemPanels/ImgFrame2");
        Assert.Equal(PopupMgr.POPUP.NONE, State("ItemPopupPanel"));
        Taps("ItemPanels/ImgFrame2", "ItemPanels/ImgFrame2");
        Assert.Equal(PopupMgr.POPUP.ITEM, State("ItemPopupPanel"));
        Assert.Equal("ClockworkToyKey", Find<Image>("PopupInImg").sprite.name);
        Host.Tap(CloseItem);

        // With the toy popup open, choosing the key twice uses it: its frame turns off and the toy
        // picture changes.
        Taps("ClockworkToy", "ItemPanels/ImgFrame2", "ItemPanels/ImgFrame2");
        Assert.False(Frame("ItemPanels", 2).enabled);
        Assert.Equal("ClockworkToy1", Find<Image>("ToyPopup/Toy").sprite.name);
        Assert.NotNull(GameObject.Find("ToyPopup/Key"));
        Host.Tap(CloseEvent);

        // Closing hands back every object in the event popup, not every other one.
        Taps("Hat", "WoodBox", CloseEvent, "CashRegister");
        Assert.Equal(new[] { "RegisterPopup" }, Find<Transform>("EventPopupPanel/Window/Body").Cast<Transform>().Select(t => t.gameObject.name));
        Host.Tap(CloseEvent);

        // The count of 2 is the doll loaded from the save plus this one.
        Host.Tap("RagDoll5");
        Assert.Equal("RagDoll_5_1", Frame("ItemPanelsTop", 5).sprite.name);
        Assert.Equal(2, Find<ItemPanelMgr>("ItemPanelMgr").RagDollGetCount);
    }

    [Fact]
    public void Scene1PlayedThroughClearsAndWithNoMovieNextGoesOn()
    {
        ToScene1();
        // A wrong code, 1 then 2, lights digit images from int (0). Enter then clears all eight,
        // int (0) to int (7), and the register keeps picture CashRegister0.
        Taps("CashRegister", "BtnInt1", "BtnInt2");
        Assert.True(Find<Image>("int (0)").enabled);
        Host.Tap("BtnIntEnter");
        Assert.DoesNotContain(Enumerable.Range(0, 8), i => Find<Image>("int (" + i + ")").enabled);
        Assert.Equal("CashRegister0", Find<Image>("RegisterPopup/CashRegister").sprite.name);
        Host.Tap(CloseEvent);

        Taps(PlayToClear);
        // Taking all five dolls sets clearStage to 1 and shows the open door.
        Assert.Equal(5, Find<ItemPanelMgr>("ItemPanelMgr").RagDollGetCount);
        Assert.Equal(1, PlayerPrefs.GetInt("clearStage"));
        Assert.NotNull(GameObject.Find("DoorOpen"));

        // With no movie to play, Next still moves on to Scene2 and no movie is counted.
        AdfurikunMovieRewardUtility.bMovieCanBeHad = false;
        Taps("DoorOpen", "StageClearWindow/BtnNext");
        Assert.Equal("Scene2", Scene);
        Assert.Equal(0, AdfurikunMovieRewardUtility.iPlayed);
    }

    [Fact]
    public void StageClearShowsKeyAndDoorThenTheMovieLeadsToTheNextStage()
    {
        PlayerPrefs.SetInt("clearStage", 3);
        ToScene1();
        Taps(PlayToClear);
        // Clearing stage 1 leaves a saved progress of 3 as it was, rather than lowering it to 1.
        Assert.Equal(3, PlayerPrefs.GetInt("clearStage"));
        Assert.Equal(PopupMgr.POPUP.NONE, State("EventPopupPanel"));
        Assert.Equal(PopupMgr.POPUP.NONE, State("ItemPopupPanel"));
        Assert.Null(GameObject.Find("RagDollParent"));
        Assert.Null(GameObject.Find("Door"));
        Assert.NotNull(GameObject.Find("StageClear/Key"));
        Assert.Null(GameObject.Find("StageClearWindow"));

        // The clear window appears only after the open door is tapped, and its title is the stage
        // 1 picture.
        Host.Tap("DoorOpen");
        Assert.Equal("StageClear_1", Find<Image>("StageClearWindow/TitleImage").sprite.name);
        Host.Tap("StageClearWindow/BtnNext");
        Assert.Equal(1, AdfurikunMovieRewardUtility.iPlayed);
        Assert.Equal("Scene2", Scene);
        Assert.True(SoundMgr.Instance.audioBGM.isPlaying);
        Assert.Equal("GAME", SoundMgr.Instance.audioBGM.clip.name);
        Assert.True(Find<NendUnityPlugin.AD.NendAdBanner>("NendAdMgr").bShown);
    }

    [Fact]
    public void MenuSetsSoundOpensOtherGamesAndLeavesTheStage()
    {
        ToScene1();
        NendUnityPlugin.AD.NendAdBanner banner = Find<NendUnityPlugin.AD.NendAdBanner>("NendAdMgr");
        Taps("BtnMenu", "ToggleSound");
        Assert.Equal(2, PlayerPrefs.GetInt("setSound"));
        Assert.False(SoundMgr.Instance.audioBGM.isPlaying);

        Host.Tap("BtnReview");
        Assert.StartsWith("https://play.google.com/store/apps/details?id=", Application.sLastURL);
        // The other-games view hides the banner while it is open, and closing it shows the banner
        // again.
        Host.Tap("BtnOther");
        Assert.False(banner.bShown);
        Assert.True(Find<WebViewObject>("WebViewObject").bVisible);
        Host.Tap("OtherPopup/Window/BtnClose");
        Assert.True(banner.bShown);

        // The sound-off setting holds after leaving for Title. Back in Scene1 the toggle shows it
        // as off, and one tap turns sound on again.
        Taps("ClockworkToyKey", "BtnTitle");
        Assert.Equal("Title", Scene);
        Assert.False(SoundMgr.Instance.audioBGM.isPlaying);

        Taps("BtnNext", "BtnMenu");
        Assert.False(Find<Toggle>("ToggleSound").isOn);
        Host.Tap("ToggleSound");
        Assert.Equal(1, PlayerPrefs.GetInt("setSound"));
        Assert.True(SoundMgr.Instance.audioBGM.isPlaying);

        Taps("ClockworkToyKey");
        // Invoking onClick directly removes the UI canvas at once, but the scene changes only
        // after the engine runs until idle.
        Find<Button>("BtnStageSelect").onClick.Invoke();
        Assert.Null(GameObject.Find("CanvasUI(Clone)"));
        Engine.RunUntilIdle();
        Assert.Equal("SelectScene", Scene);
    }

    [Fact]
    public void HintMovieShowsTheFirstStepNotDoneAndWithoutAMovieTheFailure()
    {
        ToScene1();
        NendUnityPlugin.AD.NendAdBanner banner = Find<NendUnityPlugin.AD.NendAdBanner>("NendAdMgr");
        Taps("RagDoll5", CloseItem, "BtnMenu", "BtnHint");
        Assert.StartsWith("短い動画を視聴して", Find<Text>("Question").text);

        // RagDoll5 is already taken, so watching shows the second line of
        // Resources/Hints/Scene1.txt and sends Scene1_Hint_1. The BGM and banner stay off until
        // the hint window closes.
        Host.Tap("HintPopup/Window/BtnWatch");
        Assert.Null(GameObject.Find("HintPopup/Window"));
        Assert.False(SoundMgr.Instance.audioBGM.isPlaying);
        Assert.False(banner.bShown);
        Assert.Equal(File.ReadAllLines("Resources/Hints/Scene1.txt")[1], Find<Text>("Hint").text);
        Assert.Equal("firstTimeExperience Scene1_Hint_1", LastSent);

        Host.Tap("HintWindow/BtnClose");
        Assert.Null(GameObject.Find("HintWindow"));
        Assert.True(SoundMgr.Instance.audioBGM.isPlaying);
        Assert.True(banner.bShown);

        // With no movie, the question text is swapped for a can't-watch message and no hint window
        // opens. Closing the popup puts the question back.
        AdfurikunMovieRewardUtility.bMovieCanBeHad = false;
        Taps("BtnHint", "HintPopup/Window/BtnWatch");
        Text question = Find<Text>("Question");
        Assert.StartsWith("現在、動画広告を視聴する事が出来ません。", question.text);
        Assert.Null(GameObject.Find("HintWindow"));
        Host.Tap("HintPopup/Window/BtnClose");
        Assert.StartsWith("短い動画を視聴して", question.text);
    }
}
