/*
 * Builds Scene2 to Scene5 on the skeleton from BuildStage, each with its own scene manager,
 * item-match type and ColorMatching component that holds the puzzle buttons. Wall parts call the
 * manager's handlers with 0 and popup parts with 1 or more. Objects that appear or vanish are
 * stored in the Stage's gDestroy and gDropItem slots, and hidden pieces start inactive or with a
 * disabled image. RegisterPopup wraps the register popup that each of these stages repeats.
 */
using UnityEngine;
using UnityEngine.UI;

// The stage scenes Scene2 to Scene5.
public static partial class Host
{
    // The register popup at index i: its picture, display, digit and enter buttons.
    static GameObject RegisterPopup(Stage s, int i, System.Action<int> digit, UnityEngine.Events.UnityAction enter, out GameObject display)
    {
        // Returns the popup object and hands the digit display back through the out parameter,
        // which callers aim straight at their ColorMatching field.
        GameObject register = s.PopupChild(i, "RegisterPopup");
        s.Part("CashRegister", register, "CashRegister0");
        display = Register(register, digit, enter);
        return register;
    }

    //========================================
    // Scene2
    //========================================
    static void BuildScene2()
    {
        Scene2Mgr m = Add<Scene2Mgr>("Scene2Mgr");
        // Scene2 fills all three drop slots below: the trophy doll, the key and the coin.
        Stage s = BuildStage<ItemMatchEventMgrS2>(m, 11, 10, 3);
        GameObject[] w = s.aWalls;
        ColorMatchingS2 color = Add<ColorMatchingS2>("ColorMatchingS2");
        color.sceneMgr = m;

        // Two dolls are each seen on two walls: RagDoll2 calls OnRagDoll(1) and RagDoll1 calls
        // OnRagDoll(2), and each view has its own gDestroy slot.
        s.gDestroy[0] = s.Part("RagDoll2", w[1], "RagDoll_2_1", () => m.OnRagDoll(1));
        s.gDestroy[2] = s.Part("RagDoll2", w[2], "RagDoll_2_1", () => m.OnRagDoll(1));
        s.gDestroy[1] = s.Part("RagDoll1", w[3], "RagDoll_1_1", () => m.OnRagDoll(2));
        s.gDestroy[3] = s.Part("RagDoll1", w[4], "RagDoll_1_1", () => m.OnRagDoll(2));
        // Both brooms call OnOneTapGetItem(0).
        s.gDestroy[4] = s.Part("Broom", w[3], "Broom3", () => m.OnOneTapGetItem(0));
        s.gDestroy[5] = s.Part("Broom", w[4], "Broom3", () => m.OnOneTapGetItem(0));
        foreach (int n in new[] { 1, 2 })
            s.Part("RagDoll", s.Part("UFOChatcher", w[n], "UFOCatcher_S2", () => m.OnUFOCatcher(0)), "RagDoll_3_1");
        s.Part("WallFlower", w[1], "WallFlower0", () => m.OnWallFlower(0));
        s.Part("Case", w[2], "Case1", () => m.OnCase(0));

        s.Part("Trophy", w[1], "Trophy0", () => m.OnTrophy(0));
        GameObject trophy = s.PopupChild(0, "TrophyPopup");
        s.Part("Trophy", trophy, "Trophy0", () => m.OnTrophy(1));
        // The trophy's doll starts hidden and answers OnTrophy(2).
        s.gDropItem[0] = s.Part("RagDoll", trophy, "RagDoll_5_0", () => m.OnTrophy(2), false);

        s.Part("Chandelier", w[1], "Chandelier0", () => m.OnChandelier(0));
        // The magnet on wall 2 has no handler; a matching magnet image in the chandelier popup
        // takes slot 6.
        s.gDestroy[9] = s.Part("Magnet", w[2], "Magnet_Chandelier");
        // This popup index comes from the OBJ_PRF values that Scene1 also uses.
        GameObject chandelier = s.PopupChild((int)OBJ_PRF.CHANDELIER, "ChandelierPopup");
        s.Part("Chandelier", chandelier, "Chandelier0");
        s.gDestroy[6] = s.Part("Des9_Magnet", chandelier, "Magnet_Chandelier");

        s.Part("CashRegister", w[3], "CashRegister0", () => m.OnCashRegister(0));
        // The register is popup 2; the key inside it starts hidden and calls OnCashRegister(2).
        GameObject register = RegisterPopup(s, 2, color.PushIntButton, color.PushEnterButton, out color.gImputResPanel);
        s.gDropItem[1] = s.Part("Key", register, "Key", () => m.OnCashRegister(2), false);

        s.Part("WoodBox", w[4], "WoodBox0", () => m.OnWoodBox(0));
        GameObject box = s.PopupChild(3, "WoodBoxPopup");
        s.Part("WoodBox", box, "WoodBox0");
        // The coin in the wood box starts hidden and calls OnWoodBox(2).
        s.gDropItem[2] = s.Part("Coin", box, "Coin", () => m.OnWoodBox(2), false);

        // The pot: six two-colour buttons; the doll under it is seen on walls 2 and 3.
        foreach (int n in new[] { 2, 3 })
            s.Part("RagDoll", s.Part("Tsubomaru", w[n], "Tsubomaru0", () => m.OnTsubomaru(0)), "RagDoll_4_1");
        GameObject pot = s.PopupChild(4, "TsuboPopup");
        s.Part("Tsubo", pot, "Tsubomaru0");
        GameObject buttons = s.gDestroy[7] = Obj("TsuboButtons", pot);
        // The chained assignment gives the left, centre and right columns the same two-sprite
        // array; every button starts yellow.
        color.l_buttonPicture = color.c_buttonPicture = color.r_buttonPicture = Sprites("TsuboBtn_Yellow", "TsuboBtn_White");
        for (int i = 0; i < 2; i++)
        {
            int b = i;
            // Three columns of two buttons, L, C and R, each passing its row 0 or 1.
            color.gTsuBtn_L[i] = s.Part("TsuboBtn_L" + i, buttons, "TsuboBtn_Yellow", () => color.PushTsubo_L_Button(b));
            color.gTsuBtn_C[i] = s.Part("TsuboBtn_C" + i, buttons, "TsuboBtn_Yellow", () => color.PushTsubo_C_Button(b));
            color.gTsuBtn_R[i] = s.Part("TsuboBtn_R" + i, buttons, "TsuboBtn_Yellow", () => color.PushTsubo_R_Button(b));
        }
        s.Part("TsuboBtnEnter", buttons, "TsuboBtnEnter", color.PushTsuboEnterButton);
        // The doll in the pot popup starts hidden and has no handler.
        s.gDestroy[8] = s.Part("RagDoll", pot, "RagDoll_4_1", null, false);

        s.Part("Refrigerator", w[4], "Refrigerator0", () => m.OnRefrigerator(0));
        // The fridge popup is index 7; the part there calls OnRefrigerator(1).
        s.Part("Refrigerator", s.PopupChild(7, "RefrigeratorPopup"), "Refrigerator0", () => m.OnRefrigerator(1));
        // Chests go on walls 2, 3 and 4, with popups 8, 9 and 10.
        Chests(s, m, 2, 8, 3, 9, 4, 10);
    }

    //========================================
    // Scene3
    //========================================
    static void BuildScene3()
    {
        Scene3Mgr m = Add<Scene3Mgr>("Scene3Mgr");
        // Scene3 fills every index of its 7 popup, 8 destroy and 4 drop arrays.
        Stage s = BuildStage<ItemMatchEventMgrS3>(m, 7, 8, 4);
        GameObject[] w = s.aWalls;
        ColorMatchingS3 color = Add<ColorMatchingS3>("ColorMatchingS3");
        color.sceneMgr = m;

        // One doll, RagDoll5, is seen on walls 1 to 3, and all three views call OnRagDoll(0).
        s.gDestroy[1] = s.Part("RagDoll5", w[1], "RagDoll_5_1", () => m.OnRagDoll(0));
        s.gDestroy[2] = s.Part("RagDoll5", w[2], "RagDoll_5_1", () => m.OnRagDoll(0));
        s.gDestroy[3] = s.Part("RagDoll5", w[3], "RagDoll_5_1", () => m.OnRagDoll(0));
        s.gDestroy[0] = s.Part("RagDoll3", w[4], "RagDoll_3_1", () => m.OnRagDoll(1));
        foreach (int n in new[] { 1, 2 })
            s.Part("RagDoll", s.Part("UFOChatcher", w[n], "UFOCatcher_S3", () => m.OnUFOCatcher(0)), "RagDoll_2_0");
        // Object names drop the underscore: "Wall_Car" becomes WallCar with sprite Wall_Car and
        // calls OnWallShelf(0).
        string[] pictures = { "Wall_Car", "Wall_Flower", "Wall_Trumpet", "Wall_SandClock" };
        for (int i = 0; i < 4; i++)
        {
            int p = i;
            s.Part(pictures[i].Replace("_", ""), w[2], pictures[i], () => m.OnWallShelf(p));
        }
        s.Part("Plants", w[1], "Plants", () => m.OnPlants(0));
        s.Part("WoodBox", w[4], "WoodBox0", () => m.OnWoodBox(0));
        s.Part("Drawer", w[4], "Drawer0", () => m.OnDrawer(0));

        // The wall clock: the weight makes the bird bring the memo.
        s.gDestroy[4] = s.Part("ClockWeight", w[4], "WallClockWeight1", () => m.OnOneTapGetItem(0));
        GameObject wallClock = s.Part("WallClock", w[3], "WallClock1", () => m.OnWallClock(0));
        // The bird on the wall clock starts with its image disabled.
        Img("ClockBird", wallClock, "WallClockBird").enabled = false;
        GameObject clock = s.PopupChild(2, "ClockPopup");
        s.Part("Clock", clock, "WallClock1");
        // The popup's bird is a button whose image is disabled, so Tap reports it hidden until the
        // image is enabled.
        Btn("WallClockBird", clock, () => m.OnWallClock(2), "WallClockBird").GetComponent<Image>().enabled = false;

        s.Part("CashRegister", w[1], "CashRegister0", () => m.OnCashRegister(0));
        GameObject register = RegisterPopup(s, 3, color.PushIntButton, color.PushEnterButton, out color.gImputResPanel);
        // The car button drops from the register. It starts hidden and calls OnCashRegister(2).
        s.gDropItem[2] = s.Part("TsuBtnCar", register, "TsuBtnCarDrop", () => m.OnCashRegister(2), false);

        // The pot: its button is missing until the car button is put in; then four picture buttons.
        GameObject wallPot = s.gDestroy[6] = s.Part("Tsubomaru", w[3], "Tsubomaru_S3_2", () => m.OnTsubomaru(0));
        // The wall pot gets a Tsubo child holding the car-button image, which is hidden and has no
        // handler.
        s.Part("btn", Obj("Tsubo", wallPot), "TsuBtnCar", null, false);
        s.gDestroy[7] = s.Part("Tsubomaru", w[2], "Tsubomaru_S3_2", () => m.OnTsubomaru(0));
        GameObject pot = s.PopupChild(4, "TsuboPopup");
        s.Part("Tsubo_NoBtn", pot, "Tsubomaru_S3_2");
        // The full pot with its buttons starts inactive beside Tsubo_NoBtn and takes gDestroy slot
        // 5.
        GameObject tsubo = s.gDestroy[5] = Img("Tsubo", pot, "Tsubomaru_S3_1", false).gameObject;
        color.buttonPicture = Sprites("TsuboBtn_Car", "TsuboBtn_Clock", "TsuboBtn_Trumpet", "TsuboBtn_Flower");
        for (int i = 0; i < 4; i++)
        {
            int b = i;
            // Four picture buttons are named from their sprites, each passing its index 0 to 3.
            color.gTsuBtn[i] = s.Part("TsuboBtn" + i, tsubo, color.buttonPicture[i].name, () => color.PushTsuboButton(b));
        }
        s.Part("TsuboBtnEnter", tsubo, "TsuboBtnEnter", color.PushTsuboEnterButton);
        s.gDropItem[3] = s.Part("RagDoll", pot, "RagDoll_4_0", null, false);

        s.Part("DrawerBrown", w[1], "Drawer_B_0", () => m.OnDrawerBrown(0));
        GameObject brown = s.PopupChild(0, "DrawerBrownPopup");
        // The handler is passed as a method group: the drawers pass 1 to 3, and the hidden scoop
        // below passes 4.
        Drawers(brown, "Drawer", "Drawer_B_0", 3, m.OnDrawerBrown);
        s.gDropItem[0] = s.Part("Scoop", brown, "Scoop", () => m.OnDrawerBrown(4), false);
        s.Part("Shelf", w[2], "Shelf0", () => m.OnShelf(0));
        GameObject shelf = s.PopupChild(1, "ShelfPopup");
        // Four shelves pass 1 to 4; the hidden doll in this popup calls OnRagDoll(2).
        Drawers(shelf, "Shelf", "Shelf0", 4, m.OnShelf);
        s.gDropItem[1] = s.Part("RagDoll", shelf, "RagDoll_1_0", () => m.OnRagDoll(2), false);
        s.Part("Refrigerator", w[3], "Refrigerator0", () => m.OnRefrigerator(0));
        s.Part("Refrigerator", s.PopupChild(5, "RefrigeratorPopup"), "Refrigerator0", () => m.OnRefrigerator(1));
        s.Part("DrawerPink", w[4], "Drawer_P_0", () => m.OnDrawerPink(0));
        Drawers(s.PopupChild(6, "DrawerPinkPopup"), "Drawer", "Drawer_P_0", 2, m.OnDrawerPink);
    }

    //========================================
    // Scene4
    //========================================
    static void BuildScene4()
    {
        Scene4Mgr m = Add<Scene4Mgr>("Scene4Mgr");
        // Scene4 also uses drop slots for items lying in the open, such as the doll, thumbtacks
        // and bread, which start visible.
        Stage s = BuildStage<ItemMatchEventMgrS4>(m, 10, 4, 10);
        GameObject[] w = s.aWalls;
        ColorMatchingS4 color = Add<ColorMatchingS4>("ColorMatchingS4");
        color.sceneMgr = m;

        s.gDropItem[0] = s.Part("RagDoll2", w[4], "RagDoll_2_1", () => m.OnRagDoll(0));
        // Both thumbtacks call OnOneTapGetItem(0); the bread passes 2 and the coin 1.
        s.gDropItem[3] = s.Part("Thumbtack", w[1], "Thumbtack", () => m.OnOneTapGetItem(0));
        s.gDropItem[4] = s.Part("Thumbtack", w[4], "Thumbtack", () => m.OnOneTapGetItem(0));
        s.gDropItem[7] = s.Part("Bread", w[1], "Bread", () => m.OnOneTapGetItem(2));
        s.Part("Toaster", w[1], "Toast0", () => m.OnToaster(0));
        foreach (int n in new[] { 2, 3 }) s.Part("Poster", w[n], "Poster0", () => m.OnPoster(0));
        s.Part("HairDoll", w[3], "HairDoll0", () => m.OnHairDoll(0));
        // The coin starts hidden on wall 3.
        s.gDropItem[6] = s.Part("Coin", w[3], "Coin", () => m.OnOneTapGetItem(1), false);
        GameObject ufo = s.Part("UFOChatcher", w[2], "UFOCatcher0", () => m.OnUFOCatcher(0));
        // The dolls in the wall 2 and wall 1 catchers take gDestroy slots 0 and 1.
        s.gDestroy[0] = s.Part("RagDoll", ufo, "RagDoll_3_0");
        s.gDestroy[1] = s.Part("RagDoll", s.Part("UFOChatcher", w[1], "UFOCatcher0", () => m.OnUFOCatcher(0)), "RagDoll_3_0");

        s.Part("WallPict", w[1], "WallPictS4_0", () => m.OnWallPict(0));
        // Wall 2 shows the same picture with a different sprite; both views call OnWallPict(0).
        s.Part("WallPict", w[2], "WallPictS4_0_C", () => m.OnWallPict(0));
        GameObject pict = s.PopupChild(0, "WallPictPopup");
        s.Part("Wallpict", pict, "WallPictS4_0");
        s.Part("Button", pict, "WallPictS4_Button", () => m.OnWallPict(1));

        // The cabinet: drawers (doll in drawer 2) and shelves (doll on shelf 2, taken as index 3).
        s.Part("Cabinet", w[3], "DrawerS4_0", () => m.OnDrawer(0));
        s.Part("CabinetShelf", w[3], "Shelf0", () => m.OnShelf(0));
        GameObject cabinet = s.PopupChild(1, "CabinetPopup");
        GameObject drawer = Img("Drawer", cabinet, "DrawerS4_0").gameObject;
        GameObject shelf = Img("Shelf", cabinet, "Shelf0").gameObject;
        // Cabinet buttons are numbered from 0, unlike those from the Drawers helper, and pass
        // their index to OnDrawer or OnShelf.
        for (int i = 0; i < 3; i++)
        {
            int d = i;
            Btn("Drawer" + i, drawer, () => m.OnDrawer(d));
            Btn("Shelf" + i, shelf, () => m.OnShelf(d));
        }
        // Both cabinet dolls start hidden.
        s.gDropItem[2] = s.Part("RagDoll", drawer, "RagDoll_5_0", () => m.OnRagDoll(1), false);
        s.gDropItem[1] = s.Part("RagDoll", shelf, "RagDoll_2_1", () => m.OnShelf(3), false);

        s.Part("CashRegister", w[2], "CashRegister0", () => m.OnCashRegister(0));
        GameObject register = RegisterPopup(s, 2, color.PushIntButton, color.PushEnterButton, out color.gImputResPanel);
        // The hair brush drops from the register popup (index 2), hidden, and calls
        // OnCashRegister(2).
        s.gDropItem[5] = s.Part("HairBrush", register, "HairBrush", () => m.OnCashRegister(2), false);

        // The wood box opens on its string code and holds the iron ball.
        s.Part("WoodBox", w[4], "WoodBox0", () => m.OnWoodBox(0));
        GameObject box = s.PopupChild(4, "WoodBoxPopup");
        s.Part("WoodBox", box, "WoodBox0", () => m.OnWoodBox(1));
        s.gDropItem[8] = s.Part("IronBall", box, "IronBall", () => m.OnWoodBox(3), false);
        // StrBtn0 to StrBtn9 and StrBtnEnter go straight under popup 3; only the digit buttons are
        // kept in strBtns.
        color.strBtns = Keypad(s.PopupChild(3, "StringPadPopup"), "StrBtn", color.PushStrButton, color.PushStrEnterButton);

        // The pot in its cage: the iron ball opens the cage, then four colour buttons.
        s.Part("Tsubomaru", w[2], "TubomaruCage_C_0", () => m.OnTsubomaru(0));
        GameObject pot = s.PopupChild(5, "TsuboPopup");
        Button cage = Btn("Des2_TsuboCage", pot, () => m.OnTsubomaru(2), "TsubomaruCage0");
        // Only the Button component is disabled and the image stays visible, so Tap prints that
        // the cage does not answer a tap until the button is enabled.
        cage.enabled = false;
        s.gDestroy[2] = cage.gameObject;
        // The pot and its buttons start inactive under the cage popup.
        GameObject tsubo = Img("Tsubo", pot, "Tsubomaru0", false).gameObject;
        GameObject buttons = s.gDestroy[3] = Obj("TsuboButtons", tsubo);
        color.buttonPicture = Sprites("TsuboBtn_Gray", "TsuboBtn_Red", "TsuboBtn_Blue", "TsuboBtn_Green");
        for (int i = 0; i < 4; i++)
        {
            int b = i;
            color.gTsuBtn[i] = s.Part("TsuboBtn" + i, buttons, color.buttonPicture[i].name, () => color.PushTsuboButton(b));
        }
        // Enter here calls TsuboEnterButton.
        s.Part("TsuboBtnEnter", buttons, "TsuboBtnEnter", color.TsuboEnterButton);
        s.gDropItem[9] = s.Part("RagDoll", tsubo, "RagDoll_4_1", null, false);

        s.Part("Refrigerator", w[4], "Refrigerator0", () => m.OnRefrigerator(0));
        GameObject fridge = s.Part("Refrigerator", s.PopupChild(6, "RefrigeratorPopup"), "Refrigerator0", () => m.OnRefrigerator(1));
        // A pet bottle image under the popup's fridge starts disabled.
        Img("PetBottle", fridge, "PetBottle").enabled = false;
        s.Part("ShelfEmpty", w[1], "Shelf0", () => m.OnShelf_Empty(0));
        // The empty shelf is popup 7 with two shelves; the brown and pink drawers follow in popups
        // 8 and 9.
        Drawers(s.PopupChild(7, "ShelfEmptyPopup"), "Shelf", "Shelf0", 2, m.OnShelf_Empty);
        s.Part("DrawerBrown", w[2], "Drawer_B_0", () => m.OnDrawerBrown(0));
        Drawers(s.PopupChild(8, "DrawerBrownPopup"), "Drawer", "Drawer_B_0", 3, m.OnDrawerBrown);
        s.Part("DrawerPink", w[4], "Drawer_P_0", () => m.OnDrawerPink(0));
        Drawers(s.PopupChild(9, "DrawerPinkPopup"), "Drawer", "Drawer_P_0", 2, m.OnDrawerPink);
    }

    //========================================
    // Scene5
    //========================================
    static void BuildScene5()
    {
        Scene5Mgr m = Add<Scene5Mgr>("Scene5Mgr");
        // Scene5 keeps most collectibles in gDropItem, visible from the start.
        Stage s = BuildStage<ItemMatchEventMgrS5>(m, 11, 7, 12);
        GameObject[] w = s.aWalls;
        ColorMatchingS5 color = Add<ColorMatchingS5>("ColorMatchingS5");
        color.sceneMgr = m;

        // The signboard on wall 1 calls OnEnter.
        s.Part("Signboard", w[1], "SignboardEnter", m.OnEnter);
        // Both toy boxes call OnRagDoll(0); the cage on wall 4 calls OnRagDoll(1).
        s.gDropItem[0] = s.Part("ToyBox", w[2], "ToyBox_RagDoll", () => m.OnRagDoll(0));
        s.gDropItem[1] = s.Part("ToyBox", w[3], "ToyBox_RagDoll", () => m.OnRagDoll(0));
        s.gDropItem[2] = s.Part("Cage", w[4], "Cage_RagDoll", () => m.OnRagDoll(1));
        // The flashlights call OnOneTapGetItem(0) and the matches pass 1, each view in its own
        // drop slot.
        s.gDropItem[3] = s.Part("FlashLight", w[1], "FlashLight", () => m.OnOneTapGetItem(0));
        s.gDropItem[4] = s.Part("FlashLight", w[2], "FlashLight", () => m.OnOneTapGetItem(0));
        s.gDropItem[5] = s.Part("Match", w[3], "Match", () => m.OnOneTapGetItem(1));
        s.gDropItem[6] = s.Part("Match", w[4], "Match", () => m.OnOneTapGetItem(1));
        s.Part("Lamp", w[2], "Lamp0", () => m.OnLamp(0));
        for (int i = 0; i < 4; i++)
        {
            int e = i;
            // One cat's eye per wall: for i = 2 the part goes on wall 3, uses sprite CatsEye2_0
            // and calls OnCatsEye(2).
            s.Part("CatsEye" + i, w[1 + i], "CatsEye" + i + "_0", () => m.OnCatsEye(e));
        }
        s.gDestroy[4] = s.Part("RagDoll", s.Part("UFOChatcher", w[2], "UFOCatcher_S2", () => m.OnUFOCatcher(0)), "RagDoll_3_1");
        s.gDestroy[5] = s.Part("RagDoll", s.Part("UFOChatcher", w[1], "UFOCatcher_S2", () => m.OnUFOCatcher(0)), "RagDoll_3_1");

        s.gDestroy[1] = s.Part("Mask", w[1], "Mask0", () => m.OnMask(0));
        s.gDestroy[2] = s.Part("Mask", w[3], "Mask0", () => m.OnMask(0));
        // The mask in popup 0 takes slot 0 and calls OnMask(1), while the two wall masks take
        // slots 1 and 2.
        s.gDestroy[0] = s.Part("Mask", s.PopupChild(0, "MaskPopup"), "Mask0", () => m.OnMask(1));

        s.Part("CashRegister", w[3], "CashRegister0", () => m.OnCashRegister(0));
        GameObject register = RegisterPopup(s, 1, color.PushIntButton, color.PushEnterButton, out color.gImputResPanel);
        // The memo drops from the register, which is popup 1. It starts hidden and calls
        // OnCashRegister(2).
        s.gDropItem[7] = s.Part("Memo", register, "MemoOTTFFS", () => m.OnCashRegister(2), false);

        s.Part("SandClock", w[4], "SandClock0", () => m.OnSandClock(0));
        // The sand clock popup is index 2; its part calls OnSandClock(1).
        s.Part("SandClock", s.PopupChild(2, "SandClockPopup"), "SandClock0", () => m.OnSandClock(1));

        // The wood box opens on its string code and holds the hair dryer.
        s.Part("WoodBox", w[2], "WoodBox0", () => m.OnWoodBox(0));
        GameObject box = s.PopupChild(4, "WoodBoxPopup");
        s.Part("WoodBox", box, "WoodBox0", () => m.OnWoodBox(1));
        // The hair dryer starts hidden in the wood box and calls OnWoodBox(3).
        s.gDropItem[9] = s.Part("Hairdryer", box, "Hairdryer", () => m.OnWoodBox(3), false);
        // Here the keypad sits in a StringPad container, gDestroy slot 3, and not straight under
        // the popup as in Scene4.
        s.gDestroy[3] = Obj("StringPad", s.PopupChild(3, "StringPadPopup"));
        color.strBtns = Keypad(s.gDestroy[3], "StrBtn", color.PushStrButton, color.PushStrEnterButton);

        // The fridge: the ice, melted by the hair dryer, holds the coin.
        s.Part("Refrigerator", w[3], "Refrigerator0", () => m.OnRefrigerator(0));
        GameObject fridge = s.PopupChild(5, "FridgePopup");
        s.Part("Refrigerator", fridge, "Refrigerator0", () => m.OnRefrigerator(1));
        // All three ice cubes start hidden; only the middle one, IceCube (1), has a handler,
        // OnRefrigerator(3).
        s.Part("IceCube", fridge, "IceCube0", null, false);
        s.Part("IceCube (1)", fridge, "IceCube1", () => m.OnRefrigerator(3), false);
        s.Part("IceCube (2)", fridge, "IceCube2", null, false);

        // The pot: four buttons turn four lamps.
        s.gDropItem[11] = s.Part("Tsubomaru", w[4], "Tsubomaru0", () => m.OnTsubomaru(0));
        GameObject pot = s.PopupChild(6, "TsuboPopup");
        s.Part("Tsubo", pot, "Tsubomaru0");
        GameObject buttons = s.gDestroy[6] = Obj("TsuboButtons", pot);
        color.buttonPicture = Sprites("TsuboLamp_0", "TsuboLamp_1", "TsuboLamp_2", "TsuboLamp_3");
        for (int i = 0; i < 4; i++)
        {
            int b = i;
            // All four buttons share the TsuboBtn sprite. The lamps TsuboLamp0 to TsuboLamp3 sit
            // under the pot, not in the buttons container, and show TsuboLamp_0 to TsuboLamp_3.
            color.gTsuBtn[i] = s.Part("TsuboBtn" + i, buttons, "TsuboBtn", () => color.PushTsuboButton(b));
            color.buttonLamp[i] = s.Part("TsuboLamp" + i, pot, color.buttonPicture[i].name);
        }
        s.Part("TsuboBtnEnter", buttons, "TsuboBtnEnter", color.TsuboEnterButton);
        // The doll in the pot starts hidden with no handler and takes drop slot 10.
        s.gDropItem[10] = s.Part("RagDoll", pot, "RagDoll_4_0", null, false);

        // Chests go on walls 1, 2 and 3, with popups 8, 9 and 10.
        Chests(s, m, 1, 8, 2, 9, 3, 10);
    }
}
