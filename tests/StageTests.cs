/*
 * Plays stages two to five from the title screen through to a clear, with xUnit driving taps
 * through the HostTest base. PlayToClear seeds the saved progress, enters the stage from the
 * title, replays a fixed tap sequence in order, then checks the clear. Each test only supplies its
 * stage number and that stage's tap sequence.
 */
using UnityEngine;
using Xunit;

// Scene2 to Scene5, each played by taps from its start to its clear.
public class StageTests : HostTest
{
    /// <summary>
    /// Item panel frame paths; in the sequences they are always tapped twice in a row before the
    /// next step.
    /// </summary>
    const string F1 = "ItemPanels/ImgFrame1", F2 = "ItemPanels/ImgFrame2", F3 = "ItemPanels/ImgFrame3";

    /// <summary>
    /// Shared driver: taps is the full ordered path from entering the stage to its clear, so a step
    /// out of order breaks the assertions after it.
    /// </summary>
    static void PlayToClear(int stage, params string[] taps)
    {
        // Seeding clearStage with the previous stage means BtnStart opens this stage; for stage 3
        // this stores 2 and the next assertion expects "Scene3".
        PlayerPrefs.SetInt("clearStage", stage - 1);
        Host.Start("Title");
        Host.Tap("BtnStart");
        Assert.Equal("Scene" + stage, Scene);
        // The taps are replayed in the given order.
        Taps(taps);
        // A clear is checked three ways: five rag dolls collected, clearStage raised to this
        // stage, and a DoorOpen object present, which GameObject.Find only returns when it is
        // active.
        Assert.Equal(5, Find<ItemPanelMgr>("ItemPanelMgr").RagDollGetCount);
        Assert.Equal(stage, PlayerPrefs.GetInt("clearStage"));
        Assert.NotNull(GameObject.Find("DoorOpen"));
    }

    [Fact]
    public void Scene2PlaysToItsClear()
    {
        // Scene2 ends on the Tsubomaru button combination, which must come after all five rag
        // dolls are collected for the clear checks to hold.
        PlayToClear(2,
            "PanelWalls3/ImageWall/Broom", CloseItem,
            "ImageWall/Chandelier", F1, F1, CloseItem, CloseEvent,
            "ImageWall/Case", F1, F1, CloseItem,
            "ImageWall/CashRegister", "BtnInt8", "BtnInt3", "BtnInt2", "BtnInt5", "BtnIntEnter", "RegisterPopup/Key", CloseEvent,
            "ImageWall/WoodBox", F1, F1, "WoodBoxPopup/Coin", CloseEvent,
            "PanelWalls1/ImageWall/UFOChatcher", F1, F1, CloseItem,
            "ImageWall/Trophy", "TrophyPopup/Trophy", "TrophyPopup/RagDoll", CloseItem,
            "PanelWalls1/ImageWall/RagDoll2", CloseItem, "PanelWalls3/ImageWall/RagDoll1", CloseItem,
            "PanelWalls2/ImageWall/Tsubomaru", "TsuboBtn_L0", "TsuboBtn_C1", "TsuboBtn_R0", "TsuboBtnEnter");
    }

    [Fact]
    public void Scene3PlaysToItsClear()
    {
        // Scene3's last tap is RagDoll3 with no CloseItem after it, so the clear checks run
        // straight after that pickup.
        PlayToClear(3,
            "ClockWeight", CloseItem,
            "ImageWall/WallClock", F1, F1, "ClockPopup/WallClockBird", CloseEvent,
            "ImageWall/CashRegister", "BtnInt7", "BtnInt5", "BtnInt1", "BtnInt3", "BtnIntEnter", "RegisterPopup/TsuBtnCar", CloseEvent,
            "PanelWalls3/ImageWall/Tsubomaru", F2, F2,
            "TsuboBtn1", "TsuboBtn2", "TsuboBtn3", "TsuboBtn3", "TsuboBtnEnter", CloseItem,
            "ImageWall/DrawerBrown", "DrawerBrownPopup/Drawer/Drawer3", "DrawerBrownPopup/Scoop", CloseEvent,
            "ImageWall/Plants", F2, F2, CloseItem,
            "PanelWalls1/ImageWall/UFOChatcher", F2, F2, CloseItem,
            "ImageWall/Shelf", "ShelfPopup/Shelf/Shelf4", "ShelfPopup/RagDoll", CloseItem,
            "PanelWalls1/ImageWall/RagDoll5", CloseItem, "ImageWall/RagDoll3");
    }

    [Fact]
    public void Scene4PlaysToItsClear()
    {
        // Scene4 uses two number pads: the register's BtnInt buttons and the wood box's StrBtn
        // buttons, each ended by its own enter button.
        PlayToClear(4,
            "PanelWalls1/ImageWall/Thumbtack", CloseItem, "PanelWalls2/ImageWall/Poster", F1, F1, CloseItem,
            "ImageWall/Bread", CloseItem, "ImageWall/Toaster", F1, F1, CloseItem,
            "ImageWall/CashRegister", "BtnInt8", "BtnInt2", "BtnInt5", "BtnInt4", "BtnIntEnter", "RegisterPopup/HairBrush", CloseEvent,
            "ImageWall/HairDoll", F1, F1, CloseItem, "ImageWall/Coin", CloseItem,
            "PanelWalls2/ImageWall/UFOChatcher", F1, F1, CloseItem,
            "ImageWall/WoodBox", "WoodBoxPopup/WoodBox", "StrBtn3", "StrBtn4", "StrBtn9", "StrBtn8", "StrBtnEnter",
            "WoodBoxPopup/IronBall", CloseEvent,
            "ImageWall/Tsubomaru", F1, F1, "TsuboPopup/Des2_TsuboCage",
            "TsuboBtn0", "TsuboBtn0", "TsuboBtn2", "TsuboBtn3", "TsuboBtnEnter", CloseItem,
            "PanelWalls1/ImageWall/WallPict", "WallPictPopup/Button", CloseEvent,
            "ImageWall/Cabinet", "CabinetPopup/Drawer/Drawer2", "CabinetPopup/Drawer/RagDoll", CloseItem, CloseEvent,
            "ImageWall/CabinetShelf", "CabinetPopup/Shelf/Shelf2", "CabinetPopup/Shelf/RagDoll");
    }

    [Fact]
    public void Scene5PlaysToItsClearAndTheOpenDoorLeadsToTheEnding()
    {
        // Scene5 taps CatsEye0 to CatsEye3 one after another, each with two F1 taps and a
        // CloseItem.
        PlayToClear(5,
            "PanelWalls1/ImageWall/Mask", "MaskPopup/Mask", CloseEvent,
            "PanelWalls2/ImageWall/ToyBox", CloseItem, "ImageWall/Cage", CloseItem,
            "PanelWalls3/ImageWall/Match", CloseItem, "ImageWall/Lamp", F1, F1, CloseItem,
            "PanelWalls1/ImageWall/FlashLight", CloseItem,
            "CatsEye0", F1, F1, CloseItem, "CatsEye1", F1, F1, CloseItem,
            "CatsEye2", F1, F1, CloseItem, "CatsEye3", F1, F1, CloseItem,
            "ImageWall/CashRegister", "BtnInt1", "BtnInt5", "BtnInt3", "BtnInt9", "BtnIntEnter", "RegisterPopup/Memo", CloseEvent,
            "ImageWall/WoodBox", "WoodBoxPopup/WoodBox", "StrBtn7", "StrBtn8", "StrBtn4", "StrBtn8", "StrBtn2", "StrBtnEnter",
            "WoodBoxPopup/Hairdryer", CloseEvent,
            "ImageWall/Refrigerator", "FridgePopup/Refrigerator", F3, F3, "FridgePopup/IceCube (1)", CloseEvent,
            "PanelWalls1/ImageWall/UFOChatcher", F3, F3, CloseItem,
            "ImageWall/Tsubomaru", "TsuboBtn0", "TsuboBtn1", "TsuboBtn1", "TsuboBtn2", "TsuboBtn2",
            "TsuboBtn3", "TsuboBtn3", "TsuboBtn3", "TsuboBtnEnter");
        // Index 3 of bCatsEye must be set after the full run, so the array must have at least four
        // entries.
        Assert.True(Find<Scene5Mgr>("Scene5Mgr").bCatsEye[3]);

        // Tapping the open door after the clear loads the Ending scene.
        Host.Tap("DoorOpen");
        Assert.Equal("Ending", Scene);
    }
}
