/*
 * Builds the CanvasUI prefab with its popups, stage-clear sequence and menu, the shared stage
 * skeleton, and Scene1. RegisterStages ties prefab paths and scene names to builders. BuildStage
 * creates the scene manager's item panels, walls and hidden popup parent. It hands back a Stage
 * whose arrays are the same arrays assigned to the manager. Each scene builder fills those arrays
 * through Part and PopupChild, and small helpers build the register, keypads and chests that
 * several stages repeat.
 */
using UnityEngine;
using UnityEngine.UI;

// The canvas prefab every stage instantiates, the parts all stages share, and the stage scenes.
public static partial class Host
{
    static void RegisterStages()
    {
        Engine.RegisterPrefab("Prefabs/CanvasUI", BuildCanvasUI);
        // GetItemImage is registered under the same path that GetItemImagePrefab passes to
        // Resources.Load.
        Engine.RegisterPrefab("Prefabs/GetItemImage", () => Img("GetItemImage", null).gameObject);
        Engine.RegisterScene("Scene1", BuildScene1);
        Engine.RegisterScene("Scene2", BuildScene2);
        Engine.RegisterScene("Scene3", BuildScene3);
        Engine.RegisterScene("Scene4", BuildScene4);
        Engine.RegisterScene("Scene5", BuildScene5);
    }

    static GameObject GetItemImagePrefab() { return (GameObject)Resources.Load("Prefabs/GetItemImage"); }

    //========================================
    // Prefabs/CanvasUI
    //========================================
    static GameObject BuildCanvasUI()
    {
        CanvasUIMgr canvas = Add<CanvasUIMgr>("CanvasUI");
        GameObject root = canvas.gameObject;
        // The manager's CanvasUI field points back at its own root object.
        canvas.CanvasUI = root;
        canvas.gGetItemImagePrefab = GetItemImagePrefab();

        GameObject popups = Obj("PopupCanvas", root);
        Popup("EventPopupPanel", popups);
        PopupMgr item = Popup("ItemPopupPanel", popups);
        // FindChild relies on Popup having already created the Body child under the window.
        Img("PopupInImg", item.gWindow.transform.FindChild("Body").gameObject);

        // The stage-clear and menu objects become siblings under the canvas root, after the popup
        // canvas.
        BuildStageClear(root);
        BuildMenu(root);
        return root;
    }

    static void BuildStageClear(GameObject root)
    {
        StageClearMgr clear = Add<StageClearMgr>("StageClear", root);
        GameObject go = clear.gameObject;
        // The stage-clear steps hand over through tween ends: the mask fade calls OnMaskFinish,
        // the key scale calls OnKeyFinished_DispDoor, the door scale calls
        // OnDoorFinished_OpenDoor, and the open-door button calls ClearPopup. All four objects
        // start hidden.
        clear.gClearMask = Img("ClearMask", go, null, false).gameObject;
        Tween<uTools.TweenAlpha>(clear.gClearMask, 0.5f, clear.OnMaskFinish);
        clear.gRagDollParent = Obj("RagDollParent", go);
        clear.gKey = Img("Key", go, "StageClearKey", false).gameObject;
        Tween<uTools.TweenScale>(clear.gKey, 0.5f, clear.OnKeyFinished_DispDoor);
        clear.gDoor = Img("Door", go, "StageClearDoor", false).gameObject;
        Tween<uTools.TweenScale>(clear.gDoor, 0.5f, clear.OnDoorFinished_OpenDoor);
        clear.gDoorOpen = Btn("DoorOpen", go, clear.ClearPopup, "StageClearDoorOpen", false).gameObject;
        Popup("StageClearPopup", go);
        // The clear window starts inactive; its mask, title image and next button are active
        // children and appear once the window is activated.
        clear.gStageClearWindow = Obj("StageClearWindow", go, false);
        clear.gStageClearMask = Img("StageClearMask", clear.gStageClearWindow).gameObject;
        clear.imgTitle = Img("TitleImage", clear.gStageClearWindow);
        clear.gNextButton = Btn("BtnNext", clear.gStageClearWindow, clear.OnPlayMovieReward).gameObject;
    }

    static T Tween<T>(GameObject go, float duration, UnityEngine.Events.UnityAction onFinished) where T : uTools.Tweener
    {
        // Works with any uTools.Tweener, so one setup serves both alpha and scale tweens.
        T tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.onFinished.AddListener(onFinished);
        return tween;
    }

    static void BuildMenu(GameObject root)
    {
        MenuMgr menu = Add<MenuMgr>("Menu", root);
        GameObject go = menu.gameObject;
        menu.webviewM = Add<WebViewMgr>("WebViewMgr", go);
        Btn("BtnMenu", go, menu.OnMenuButton);

        menu.MenuPopupM = Popup("MenuPopup", go);
        // The menu panel field and the popup's window are the same object.
        menu.gMenuPanel = menu.MenuPopupM.gWindow;
        GameObject window = menu.MenuPopupM.gWindow;
        Btn("BtnTitle", window, menu.OnTitle);
        Btn("BtnStageSelect", window, menu.OnStageSelect);
        Btn("BtnHint", window, menu.OnHint);
        Btn("BtnHelp", window, menu.OnHelp);
        Btn("BtnReview", window, menu.OnReview);
        Btn("BtnOther", window, menu.OnOther);
        Btn("BtnStageClear", window, menu.OnStageClear);
        menu.toggleSound = Add<Toggle>("ToggleSound", window);
        // The listener ignores the new value and calls OnSoundSet with no argument.
        menu.toggleSound.onValueChanged.AddListener(on => menu.OnSoundSet());

        menu.HintPopupM = Popup("HintPopup", go);
        menu.HintText = Txt("Question", menu.HintPopupM.gWindow);
        menu.HelpPopupM = Popup("HelpPopup", go);
        Txt("Help", menu.HelpPopupM.gWindow, "部屋の物をタップして調べよう。持ち物は同じ枠を2回タップすると使えるよ。");
        menu.OtherPopupM = Popup("OtherPopup", go);

        // HintMgr on its own object, so a hint movie's reports never reach StageClearMgr.
        HintMgr hint = Add<HintMgr>("HintMgr", root);
        // HintMgr reuses the hint popup built for the menu, so both managers refer to the same
        // popup, mask, window and question text.
        hint.gHintPopupM = menu.HintPopupM;
        hint.gHintPMask = menu.HintPopupM.gMask;
        hint.gHintPWindow = menu.HintPopupM.gWindow;
        hint.textHintPExpl = menu.HintText;
        Btn("BtnWatch", menu.HintPopupM.gWindow, hint.OnDispMovie);
        // HintMgr also gets its own hidden mask and window, apart from the hint popup, holding the
        // hint text and a close button.
        hint.gMask = Img("HintMask", hint.gameObject, null, false).gameObject;
        hint.gWindow = Obj("HintWindow", hint.gameObject, false);
        hint.textHint = Txt("Hint", hint.gWindow);
        Btn("BtnClose", hint.gWindow, hint.OnClose);
    }

    //========================================
    // What every stage scene has
    //========================================
    class Stage
    {
        /// <summary>
        /// Index 0 is never filled; walls are numbered 1 to 4.
        /// </summary>
        public GameObject[] aWalls = new GameObject[5];
        public GameObject gReturn;
        /// <summary>
        /// BuildStage sizes these arrays and shares them with the stage manager.
        /// </summary>
        public GameObject[] gPopupChild, gDestroy, gDropItem;

        // A child of a popup object: an Image, and a Button when a handler is given.
        public GameObject Part(string name, GameObject parent, string sprite, UnityEngine.Events.UnityAction onClick = null, bool active = true)
        {
            // The Image is created either way; only a handler adds the Button.
            return onClick == null ? Img(name, parent, sprite, active).gameObject : Btn(name, parent, onClick, sprite, active).gameObject;
        }

        // The object shown in the event popup at index i, kept hidden under the return parent.
        public GameObject PopupChild(int i, string name) { return gPopupChild[i] = Obj(name, gReturn, false); }
    }

    // The stage manager first (its Start instantiates the canvas), then the item panels, the popup
    // helper, the banner, the four wall panels and the parent that popup objects return to.
    static Stage BuildStage<TMatch>(dynamic mgr, int popupCount, int destroyCount, int dropCount) where TMatch : ItemMatchEventMgr
    {
        Stage stage = new Stage();
        ItemPanelMgr panel = Add<ItemPanelMgr>("ItemPanelMgr");
        // TMatch is chosen per scene; its component sits on the item panel object and is given the
        // scene manager.
        dynamic match = panel.gameObject.AddComponent<TMatch>();
        // mgr and match are dynamic, so each member set here is bound at run time, and a wrong
        // member name fails only when the scene builds.
        match.SceneMgr = mgr;
        panel.ItemMatchEventMgr = match;
        mgr.itemPanelMgr = panel;
        mgr.popupInItemMgr = Add<PopupInItemMgr>("PopupInItemMgr");
        mgr.gGetItemImagePrefab = GetItemImagePrefab();
        NendAd();
        Btn("BtnTitleScene", null, () => mgr.OnTitleScene());

        GameObject top = Img("ItemPanelsTop", null).gameObject;
        GameObject bottom = Obj("ItemPanels");
        // The top and bottom rows each have five frames named ImgFrame1 to ImgFrame5. Only the
        // bottom ones are buttons, so a path such as "ItemPanels/ImgFrame2 1" picks the bottom
        // frame for Tap.
        panel.gTopItemFrames = new GameObject[5];
        panel.imgItemTop = new Image[5];
        for (int i = 0; i < 5; i++)
        {
            GameObject frame = Obj("ImgFrame" + (i + 1), top);
            Img("bg", frame, "RagDollFrame_" + (i + 1));
            panel.imgItemTop[i] = Img("imgItem", frame);
            panel.imgItemTop[i].enabled = false;
            panel.gTopItemFrames[i] = frame;
            Btn("ImgFrame" + (i + 1), bottom, null, "ItemFrame");
            // Btn returns the Button, so the frame is found again by name to give it a hidden
            // imgItem child.
            Img("imgItem", bottom.transform.FindChild("ImgFrame" + (i + 1)).gameObject).enabled = false;
        }

        // Each wall is an image under its own root: for n = 3, PanelWalls3 holds ImageWall with
        // sprite Wall3. aWalls keeps the image, so wall parts become children of the image.
        for (int n = 1; n <= 4; n++) stage.aWalls[n] = Img("ImageWall", Obj("PanelWalls" + n), "Wall" + n).gameObject;
        // The return parent starts inactive, so every popup object stays hidden while it sits
        // under it.
        stage.gReturn = Obj("PopupObjects", null, false);
        mgr.gPopupObjRetnParent = stage.gReturn;
        // The manager and the Stage hold the same array instances, so entries a scene builder
        // writes through the Stage are seen by the manager.
        mgr.gPopupChild = stage.gPopupChild = new GameObject[popupCount];
        mgr.gDestroy = stage.gDestroy = new GameObject[destroyCount];
        mgr.gDropItem = stage.gDropItem = new GameObject[dropCount];
        return stage;
    }

    // The register's display "int (0)" to "int (7)" and its keypad.
    static GameObject Register(GameObject parent, System.Action<int> digit, UnityEngine.Events.UnityAction enter)
    {
        GameObject display = Obj("InputResPanel", parent);
        // Eight digit slots start with their images disabled; the keypad goes under the same
        // parent, not under the display.
        for (int i = 0; i < 8; i++) Img("int (" + i + ")", display).enabled = false;
        Keypad(parent, "BtnInt", digit, enter);
        return display;
    }

    // Buttons prefix0 to prefix9 and prefixEnter.
    static Button[] Keypad(GameObject parent, string prefix, System.Action<int> push, UnityEngine.Events.UnityAction enter)
    {
        Button[] buttons = new Button[10];
        for (int i = 0; i < 10; i++)
        {
            // A copy per pass gives each lambda its own digit: BtnInt3 pushes 3, where capturing i
            // would make every button push 10.
            int d = i;
            buttons[i] = Btn(prefix + i, parent, () => push(d));
        }
        Btn(prefix + "Enter", parent, enter);
        // Only the ten digit buttons are returned; Enter is not in the array.
        return buttons;
    }

    // The pink and brown drawers and the shelf: each on a wall, and in its popup at the given index.
    static void Chests(Stage s, dynamic m, int pinkWall, int pink, int brownWall, int brown, int shelfWall, int shelf)
    {
        // On the wall each chest calls its handler with 0. In its popup the drawers pass 1 and up:
        // two for pink, three for brown, two for the shelf.
        s.Part("DrawerPink", s.aWalls[pinkWall], "Drawer_P_0", () => m.OnDrawerPink(0));
        Drawers(s.PopupChild(pink, "DrawerPinkPopup"), "Drawer", "Drawer_P_0", 2, i => m.OnDrawerPink(i));
        s.Part("DrawerBrown", s.aWalls[brownWall], "Drawer_B_0", () => m.OnDrawerBrown(0));
        Drawers(s.PopupChild(brown, "DrawerBrownPopup"), "Drawer", "Drawer_B_0", 3, i => m.OnDrawerBrown(i));
        s.Part("Shelf", s.aWalls[shelfWall], "Shelf0", () => m.OnShelf(0));
        Drawers(s.PopupChild(shelf, "ShelfPopup"), "Shelf", "Shelf0", 2, i => m.OnShelf(i));
    }

    /// <summary>
    /// The result keeps the order of the names.
    /// </summary>
    static Sprite[] Sprites(params string[] names) { return System.Array.ConvertAll(names, Sprite); }

    //========================================
    // Scene1
    //========================================
    static void BuildScene1()
    {
        Scene1Mgr m = Add<Scene1Mgr>("Scene1Mgr");
        // The OBJ_PRF values used below index the popup and drop arrays sized here.
        Stage s = BuildStage<ItemMatchEventMgrS1>(m, 10, 8, 10);
        GameObject[] w = s.aWalls;
        ColorMatchingS1 color = Add<ColorMatchingS1>("ColorMatchingS1");
        color.sceneMgr = m;

        // The dolls lying about; doll 2 is seen on two walls.
        s.gDestroy[0] = s.Part("RagDoll5", w[1], "RagDoll_5_1", () => m.OnRagDoll(0));
        s.gDestroy[1] = s.Part("RagDoll2", w[3], "RagDoll_2_0", () => m.OnRagDoll(1));
        // Both views of doll 2 call OnRagDoll(1) but sit in separate gDestroy slots.
        s.gDestroy[7] = s.Part("RagDoll2", w[4], "RagDoll_2_0", () => m.OnRagDoll(1));
        s.gDestroy[2] = s.Part("ClockworkToyKey", w[2], "ClockworkToyKey", () => m.OnSpringToyKey(0));
        s.gDestroy[3] = s.Part("ClockworkToyKey", w[3], "ClockworkToyKey", () => m.OnSpringToyKey(0));
        foreach (int n in new[] { 1, 2 })
        {
            // Each wall catcher holds a doll image that has no handler.
            GameObject ufo = s.Part("UFOChatcher", w[n], "UFOCatcher0", () => m.OnUFOCatcher(0));
            s.Part("RagDoll", ufo, "RagDoll_3_0");
        }
        s.Part("Bottle", w[2], "Bottle0", () => m.OnBottle(0));
        s.Part("WallPict", w[4], "WallPict_S1_0", m.OnWallPict);

        s.Part("CashRegister", w[1], "CashRegister0", () => m.OnCashRegister(0));
        GameObject register = s.PopupChild((int)OBJ_PRF.CASHREGISTER, "RegisterPopup");
        s.Part("CashRegister", register, "CashRegister0");
        color.gImputResPanel = Register(register, color.PushIntButton, color.PushEnterButton);
        // The coin starts hidden in the register popup and answers OnCashRegister(2).
        s.gDropItem[(int)OBJ_PRF.CASHREGISTER] = s.Part("Coin", register, "Coin", () => m.OnCashRegister(2), false);

        s.Part("Hat", w[1], "Hat_0", () => m.OnHat(0));
        GameObject hat = s.PopupChild((int)OBJ_PRF.HAT, "HatPopup");
        s.Part("Hat", hat, "Hat_0", () => m.OnHat(1));
        // The hat's button starts hidden.
        s.Part("Button", hat, "HatButton", () => m.OnHat(2), false);

        s.Part("ClockworkToy", w[2], "ClockworkToy0", () => m.OnSpringToy(0));
        GameObject toy = s.PopupChild((int)OBJ_PRF.CLOCKWORKTOY, "ToyPopup");
        s.Part("Toy", toy, "ClockworkToy0");
        s.gDropItem[(int)OBJ_PRF.CLOCKWORKTOY] = s.Part("Key", toy, "Key", () => m.OnSpringToy(2), false);

        s.Part("WoodBox", w[3], "WoodBox0", () => m.OnWoodBox(0));
        GameObject box = s.PopupChild((int)OBJ_PRF.WOODBOX, "WoodBoxPopup");
        s.Part("WoodBox", box, "WoodBox0");
        s.gDropItem[(int)OBJ_PRF.WOODBOX] = s.Part("Tweezers", box, "Tweezers", () => m.OnWoodBox(2), false);

        s.Part("Refrigerator", w[4], "Refrigerator0", () => m.OnRefrigerator(0));
        s.Part("Refrigerator", s.PopupChild((int)OBJ_PRF.REFRIGERATOR, "RefrigeratorPopup"), "Refrigerator0", () => m.OnRefrigerator(1));

        // The pot: two colour buttons a side; the right colours make the doll under it jump.
        s.gDestroy[4] = s.Part("Tsubomaru", w[3], "Tsubomaru0", () => m.OnTsubomaru(0));
        s.gDestroy[6] = s.Part("Tsubomaru", w[4], "Tsubomaru0", () => m.OnTsubomaru(0));
        GameObject pot = s.PopupChild((int)OBJ_PRF.TSUBOMARU, "TsuboPopup");
        s.Part("Tsubo", pot, "Tsubomaru0");
        s.gDestroy[5] = Obj("TsuboButtons", pot);
        // Only the first two sprites of each side are drawn at build time: the left buttons start
        // Red then Green, the right ones Red then Yellow.
        color.r_buttonPicture = Sprites("TsuboBtn_Red", "TsuboBtn_Yellow", "TsuboBtn_Blue", "TsuboBtn_Green");
        color.l_buttonPicture = Sprites("TsuboBtn_Red", "TsuboBtn_Green", "TsuboBtn_Blue", "TsuboBtn_Yellow");
        for (int i = 0; i < 2; i++)
        {
            int b = i;
            // Button names come from the loaded sprites' names, so a missing sprite throws here.
            color.gTsuBtn_L[i] = s.Part("TsuboBtn_L" + i, s.gDestroy[5], color.l_buttonPicture[i].name, () => color.PushTsubo_L_Button(b));
            color.gTsuBtn_R[i] = s.Part("TsuboBtn_R" + i, s.gDestroy[5], color.r_buttonPicture[i].name, () => color.PushTsubo_R_Button(b));
        }
        s.Part("TsuboBtnEnter", s.gDestroy[5], "TsuboBtnEnter", color.PushTsuboEnterButton);
        // The doll under the pot starts hidden and has no handler.
        s.gDropItem[(int)OBJ_PRF.TSUBOMARU] = s.Part("RagDoll", pot, "RagDoll_4_0", null, false);

        Chests(s, m, 2, (int)OBJ_PRF.DRAWER_PINK, 3, (int)OBJ_PRF.DRAWER_BROWN, 4, (int)OBJ_PRF.SHELF);
    }

    // A chest: its image named as the stage code reads it, and one button a drawer (1 to count).
    static GameObject Drawers(GameObject popup, string name, string sprite, int count, System.Action<int> open)
    {
        // The buttons are children of the chest image and are named from name1 up to name plus
        // count.
        GameObject chest = Img(name, popup, sprite).gameObject;
        for (int i = 1; i <= count; i++)
        {
            int d = i;
            Btn(name + i, chest, () => open(d));
        }
        return chest;
    }
}
