/*
 * Runs a room scene's item and popup flow. Start creates the canvas UI, finds the item popup,
 * event popup and stage-clear popup by object name, wires both close buttons, and restores saved
 * items and dolls into the item frames. Most On handlers take a phase number: 0 opens a popup, 1
 * changes the shown image or reveals a drop item, and 2 collects that item, hides its image and
 * sets a hint flag. Every doll reward adds the doll to the top frame and calls StageClear once the
 * doll count reaches 5. Private flags record progress that changes later images or blocks repeated
 * rewards.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scene1Mgr : SceneMgr
{
    public ItemPanelMgr itemPanelMgr;
    public PopupInItemMgr popupInItemMgr;

    public GameObject[] gPopupChild;
    public GameObject[] gDestroy;
    public GameObject gPopupObjRetnParent;
    public GameObject gGetItemImagePrefab;
    GameObject gGetItemImageClone;
    public GameObject[] gDropItem;

    public PopupMgr popupMgrItem;
    public PopupMgr popupMgrEvent;
    public GameObject gPopupObjParent;
    public Image gPopupInImg;

    public StageClearMgr StageClearMgr;
    public PopupMgr popupMgrClear;

    //============================================

    private bool bBoxOpen;
    private bool bGetKey;
    private bool bSetBtn;
    private bool bFinish;
    private bool bUFOChatch;
    private bool bMemo;

    bool[] isHasItem = new bool[5];

    bool isRagDoll1_0;

    //============================================
    void Start()
    {
        Instantiate(Resources.Load("Prefabs/CanvasUI"), new Vector3(-50, 0, 0), Quaternion.identity);
        CanvasUIMgr.Instance.Initialize();
        CanvasUIMgr.Instance.wallNo = CanvasUIMgr.WallType.WALL_1;
        CanvasUIMgr.Instance.DisplayWall();

        // GameObject.Find looks up these panels by name and only returns active objects. A
        // missing, inactive or renamed panel makes the GetComponent or FindChild call that follows
        // throw.
        popupMgrEvent = GameObject.Find("EventPopupPanel").GetComponent<PopupMgr>();        // ポップアップ系
        popupMgrItem = GameObject.Find("ItemPopupPanel").GetComponent<PopupMgr>();
        gPopupInImg = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/Body/PopupInImg").GetComponent<Image>();
        gPopupObjParent = GameObject.Find("EventPopupPanel").transform.FindChild("Window/Body").gameObject;
        this.StageClearMgr = GameObject.Find("StageClear").GetComponent<StageClearMgr>();
        popupMgrClear = GameObject.Find("StageClear").transform.FindChild("StageClearPopup").GetComponent<PopupMgr>();

		Button itemClose = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
        // The close buttons call the two handlers below: one clears the item popup image, the
        // other returns the shown prefab.
        itemClose.onClick.AddListener(() => { OnItemPopupClose(); });

        Button eventClose = GameObject.Find("EventPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
        eventClose.onClick.AddListener(() => { OnEventPopupClose(); });

        // Restores the saved inventory from GameDataMgr. Null and empty entries are skipped,
        // normal items go to the main frame and dolls go to the top frame.
        string[] init_item = GameDataMgr.Instance.gamedata.aItem;
        foreach (string item in init_item)
        {
            if (item == string.Empty)
            {
                continue;
            }

            if (item == null)
            {
                continue;
            }

            itemPanelMgr.PutItemInFrame(item);
        }

        string[] init_Ragdoll = GameDataMgr.Instance.gamedata.aDolls;
        foreach (string item in init_Ragdoll)
        {
            if (item == string.Empty)
            {
                continue;
            }

            if (item == null)
            {
                continue;
            }

            itemPanelMgr.PutItemInTopFrame(item);
        }
    }

    void Update()
    {

    }

    //============================================
    // シーン遷移
    public void OnTitleScene()
    {
        SceneManager.LoadScene("Title");
    }

    public void StageClear()
    {
        this.StageClearMgr.StageClear();
    }

    //============================================

    public void OnItemPopupClose()                              // ItemPopup画面
    {
        // Drops the shown sprite so the closed popup keeps no image from the last item.
        gPopupInImg.sprite = null;
    }

    public void OnEventPopupClose()                             // EventPopup画面
    {
        // Passes popupInItemMgr the prefab parent gPopupObjParent together with
        // gPopupObjRetnParent as the parent it goes back to.
        popupInItemMgr.ReturnPopupObject(gPopupObjRetnParent, gPopupObjParent);
    }

    //===============================================================
    public void OnRagDoll(int i)
    {
        // Cases 0 and 1 each destroy that doll's scene objects, set its hint flag and pick the
        // doll image. That image is then shown in the item popup and added to the top frame.
        string imageName = null;
        switch (i)
        {
            case 0:
                Destroy(gDestroy[0]);
                CanvasUIMgr.Instance.bHintArr[0] = true;
                imageName = "RagDoll/RagDoll_5_1";
                break;
            case 1:
                Destroy(gDestroy[1]);
                Destroy(gDestroy[7]);
                CanvasUIMgr.Instance.bHintArr[1] = true;
                imageName = "RagDoll/RagDoll_2_0";
                break;
        }

        popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        popupInItemMgr.SetPopupInImage(gPopupInImg, imageName);
        itemPanelMgr.PutItemInTopFrame(imageName);

        // The stage clears when the fifth doll is collected. The same check follows every doll
        // reward in this class.
        if (itemPanelMgr.RagDollGetCount == 5)
        {
            StageClear();
        }
    }

    public void OnRefrigerator(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[(int)OBJ_PRF.REFRIGERATOR]);
        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[(int)OBJ_PRF.REFRIGERATOR], "Refrigerator", "Refrigerator1");
            // Disabling the Button after the image swap stops the refrigerator from being clicked
            // again.
            gPopupChild[(int)OBJ_PRF.REFRIGERATOR].transform.FindChild("Refrigerator").GetComponent<Button>().enabled = false;
        }
    }

    public void OnWoodBox(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[(int)OBJ_PRF.WOODBOX]);
        }
        if (i == 1)
        {
            bBoxOpen = true;
            popupInItemMgr.SetPopupChildImg(gPopupChild[(int)OBJ_PRF.WOODBOX], "WoodBox", "WoodBox1");
            // open
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            // After the image swap, the popup is played again with the same prefab so the opened
            // box is shown.
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[(int)OBJ_PRF.WOODBOX]);

            gDropItem[(int)OBJ_PRF.WOODBOX].SetActive(true);
        }
        if (i == 2)
        {
            itemPanelMgr.PutItemInFrame("Tweezers");
            // The drop item is hidden by disabling its Image rather than deactivating it, so the
            // object stays in the hierarchy.
            gDropItem[(int)OBJ_PRF.WOODBOX].GetComponent<Image>().enabled = false;
            CanvasUIMgr.Instance.bHintArr[(int)OBJ_PRF.WOODBOX] = true;
        }
    }

    public void OnCashRegister(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[(int)OBJ_PRF.CASHREGISTER]);
        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[(int)OBJ_PRF.CASHREGISTER], "CashRegister", "CashRegister1");
            gDropItem[(int)OBJ_PRF.CASHREGISTER].SetActive(true);
        }
        if (i == 2)
        {
            itemPanelMgr.PutItemInFrame("Coin");
            gDropItem[(int)OBJ_PRF.CASHREGISTER].GetComponent<Image>().enabled = false;
            CanvasUIMgr.Instance.bHintArr[6] = true;
        }
    }

    /// <summary>
    /// The argument is not read. Every call shows and adds the key and destroys gDestroy entries 2
    /// and 3.
    /// </summary>
    public void OnSpringToyKey(int i)
    {
        popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        popupInItemMgr.SetPopupInImage(gPopupInImg, "ClockworkToyKey");
        itemPanelMgr.PutItemInFrame("ClockworkToyKey");

        Destroy(gDestroy[2]);
        Destroy(gDestroy[3]);
    }

    public void OnSpringToy(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[(int)OBJ_PRF.CLOCKWORKTOY]);
        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[(int)OBJ_PRF.CLOCKWORKTOY], "Toy", "ClockworkToy1");
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[(int)OBJ_PRF.CLOCKWORKTOY]);    //これがただしい２段切りの方法
            gDropItem[(int)OBJ_PRF.CLOCKWORKTOY].SetActive(true);
        }
        // bGetKey makes phase 2 a one-time reward. Later calls with 2 do nothing, so the key is
        // added to the frame only once.
        if (i == 2 && !bGetKey)
        {
            itemPanelMgr.PutItemInFrame("Key");
            bGetKey = true;
            popupInItemMgr.SetPopupChildImg(gPopupChild[(int)OBJ_PRF.CLOCKWORKTOY], "Toy", "ClockworkToy2");
            gDropItem[(int)OBJ_PRF.CLOCKWORKTOY].GetComponent<Image>().enabled = false;
            CanvasUIMgr.Instance.bHintArr[(int)OBJ_PRF.CLOCKWORKTOY] = true;
        }
    }

    public void OnTsubomaru(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[(int)OBJ_PRF.TSUBOMARU]);
        }
        if (i == 1)
        {
            // bSetBtn guards phase 1, so the jump and the three Destroy calls run only once. A
            // repeat call returns early.
            if (bSetBtn)
            {
                return;
            }
            bSetBtn = true;
            //===============================
            CanvasUIMgr.Instance.TsubomaruJumpUp(gDropItem[(int)OBJ_PRF.TSUBOMARU]);
            Destroy(gDestroy[4]);
            Destroy(gDestroy[5]);
            Destroy(gDestroy[6]);
            //===============================
        }
    }

    public void TsuboOnFinish()
    {
        if (!bFinish)
        {
            popupMgrEvent.PopupPlayReverse();    // ここに来る前にポップアップが開いているので、閉じてなかったら閉じてから↓を実行
            // The event popup is reversed and its prefab returned before the item popup opens.
            // OnHat follows the same order in phase 2.
            OnEventPopupClose();
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            popupInItemMgr.SetPopupInImage(gPopupInImg, "RagDoll/RagDoll_4_0");
            itemPanelMgr.PutItemInTopFrame("RagDoll/RagDoll_4_0");
            CanvasUIMgr.Instance.bHintArr[(int)OBJ_PRF.TSUBOMARU + 2] = true;

            if (itemPanelMgr.RagDollGetCount == 5)
            {
                StageClear();
            }
            bFinish = false;
        }
    }

    public void OnUFOCatcher(int i)
    {
        if (i == 0)
        {
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            string imgName = "UFOCatcher0";
            // bUFOChatch is set in phase 1. Once it is set, phase 0 shows UFOCatcher1 instead of
            // UFOCatcher0.
            if (bUFOChatch)
            {
                imgName = "UFOCatcher1";
            }
            popupInItemMgr.SetPopupInImage(gPopupInImg, imgName);
        }
        if (i == 1)
        {
            bUFOChatch = true;

            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            popupInItemMgr.SetPopupInImage(gPopupInImg, "RagDoll/RagDoll_3_0");
            itemPanelMgr.PutItemInTopFrame("RagDoll/RagDoll_3_0");
            // Hides the doll on both wall panels, because the catcher appears under both
            // PanelWalls1 and PanelWalls2. GameObject.Find needs both paths to be active here, or
            // these lines throw.
            GameObject.Find("PanelWalls2/ImageWall/UFOChatcher/RagDoll").GetComponent<Image>().enabled = false;
            GameObject.Find("PanelWalls1/ImageWall/UFOChatcher/RagDoll").GetComponent<Image>().enabled = false;
            CanvasUIMgr.Instance.bHintArr[7] = true;

            if (itemPanelMgr.RagDollGetCount == 5)
            {
                StageClear();
            }
        }
    }

    public void OnBottle(int i)
    {
        // The image is chosen from bMemo before the branches. So phase 0 shows Bottle1 only after
        // an earlier phase 1 call.
        string imgName = "Bottle0";
        if (bMemo)
        {
            imgName = "Bottle1";
        }

        if (i == 0)
        {
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            popupInItemMgr.SetPopupInImage(gPopupInImg, imgName);
        }

        if (i == 1)
        {
            bMemo = true;
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            popupInItemMgr.SetPopupInImage(gPopupInImg, "Memo2091");
            itemPanelMgr.PutItemInFrame("Memo2091");
            // Also swaps the wall sprite, so the change shows outside the popup as well.
            GameObject.Find("PanelWalls2/ImageWall/Bottle").GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Game/Bottle1");
            CanvasUIMgr.Instance.bHintArr[5] = true;
        }
    }

    public void OnWallPict()
    {
        popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        popupInItemMgr.SetPopupInImage(gPopupInImg, "WallPict_S1_1");
    }

    public void OnHat(int i)
    {
        Debug.Log("OnHat " + i);

        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[(int)OBJ_PRF.HAT]);
        }
        if (i == 1)
        {
            // isRagDoll1_0 is set in phase 2. Once the doll is taken, phase 1 no longer swaps to
            // Hat_1 or shows the Button.
            if (!isRagDoll1_0)
            {
                popupInItemMgr.SetPopupChildImg(gPopupChild[(int)OBJ_PRF.HAT], "Hat", "Hat_1");
                gPopupChild[(int)OBJ_PRF.HAT].transform.FindChild("Button").gameObject.SetActive(true);
            }
        }
        if (i == 2)
        {
            //以下を順に行う
            isRagDoll1_0 = true;
            //①開いているポップアップ全て閉じる
            popupMgrEvent.PopupPlayReverse();    // ここに来る前にポップアップが開いているので、閉じてなかったら閉じてから↓を実行
            OnEventPopupClose();
            //②ラグドールポップアップを開く
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            popupInItemMgr.SetPopupInImage(gPopupInImg, "RagDoll/RagDoll_1_0");
            //③ラグドール獲得を表示する
            itemPanelMgr.PutItemInTopFrame("RagDoll/RagDoll_1_0");
            popupInItemMgr.SetPopupChildImg(gPopupChild[(int)OBJ_PRF.HAT], "Hat", "Hat_2");
            // Hides the Button that phase 1 showed, after the image is swapped to Hat_2.
            gPopupChild[(int)OBJ_PRF.HAT].transform.FindChild("Button").gameObject.SetActive(false);
            CanvasUIMgr.Instance.bHintArr[(int)OBJ_PRF.HAT] = true;

            if (itemPanelMgr.RagDollGetCount == 5)
            {
                StageClear();
            }
        }
    }

	public void OnDrawerPink(int i)
	{
		popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[(int)OBJ_PRF.DRAWER_PINK]);

		int RectChildrenCnt = gPopupChild [(int)OBJ_PRF.DRAWER_PINK].transform.FindChild ("Drawer").transform.childCount;
		Image DrawerPtr = gPopupChild [(int)OBJ_PRF.DRAWER_PINK].transform.FindChild ("Drawer").GetComponent<Image> ();
		string tmp = "Drawer_P_0";

		// オブジェクトが持つイメージとプレハブ名が違えば上書きする.
		for (int j = 0; RectChildrenCnt + 1 > j; j++) {
			if ((i == j) && (DrawerPtr.sprite.name != "Drawer_P_" + i)) {
				tmp = "Drawer_P_" + i;
			}
		}
		DrawerPtr.sprite = Resources.Load<Sprite>("Textures/Game/" + tmp);
	}

	public void OnDrawerBrown(int i)
	{
		popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[(int)OBJ_PRF.DRAWER_BROWN]);

		int RectChildrenCnt = gPopupChild [(int)OBJ_PRF.DRAWER_BROWN].transform.FindChild ("Drawer").transform.childCount;
		Image DrawerPtr = gPopupChild [(int)OBJ_PRF.DRAWER_BROWN].transform.FindChild ("Drawer").GetComponent<Image> ();
		string tmp = "Drawer_B_0";

		// オブジェクトが持つイメージとプレハブ名が違えば上書きする.
		for (int j = 0; RectChildrenCnt + 1 > j; j++) {
			if ((i == j) && (DrawerPtr.sprite.name != "Drawer_B_" + i )) {
				tmp = "Drawer_B_" + i;
			}
		}
		DrawerPtr.sprite = Resources.Load<Sprite>("Textures/Game/" + tmp);
	}

	public void OnShelf(int i)
	{
		popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[(int)OBJ_PRF.SHELF]);

		int RectChildrenCnt = gPopupChild [(int)OBJ_PRF.SHELF].transform.FindChild ("Shelf").transform.childCount;
		Image ShelfPtr = gPopupChild [(int)OBJ_PRF.SHELF].transform.FindChild ("Shelf").GetComponent<Image> ();
		string tmp = "Shelf0";

		// オブジェクトが持つイメージとプレハブ名が違えば上書きする.
		for (int j = 0; RectChildrenCnt + 1 > j; j++) {
			if ((i == j) && (ShelfPtr.sprite.name != "Shelf" + i)) {
				tmp = "Shelf" + i;
			}
		}
		ShelfPtr.sprite = Resources.Load<Sprite>("Textures/Game/" + tmp);
	}
}
