/*
 * Drives one stage scene. Start creates the CanvasUI prefab, looks up the item popup, event popup
 * and stage-clear objects by name, and hooks both popup close buttons. Each On method takes a
 * stage number i for one object in the room: 0 mostly opens its popup, and higher values apply a
 * solved step, such as swapping an image, revealing a drop item or putting an item in the panel.
 * Rag doll pieces go to the top frame, and after each piece a count of five triggers StageClear.
 * Event popups show an object from gPopupChild, which OnEventPopupClose passes back together with
 * gPopupObjRetnParent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene3Mgr : SceneMgr
{
    public ItemPanelMgr itemPanelMgr;            /// アイテムフレームマネージャー
    public PopupInItemMgr popupInItemMgr;             /// アイテムをポップアップ表示
    /// <summary>
    /// Objects placed in the event popup, indexed as the methods below use them: 0 brown drawer, 1
    /// shelf, 2 wall clock, 3 cash register, 4 Tsubomaru, 5 refrigerator, 6 pink drawer.
    /// </summary>
    public GameObject[] gPopupChild;
    /// <summary>
    /// Scene objects removed by Destroy as steps are solved. Each index is destroyed by one fixed
    /// case below.
    /// </summary>
    public GameObject[] gDestroy;
    public GameObject gPopupObjRetnParent;
    public GameObject gGetItemImagePrefab;
    private GameObject gGetItemImageClone;
    /// <summary>
    /// Items lying in the scene: 0 shows in the open brown drawer, 1 on the open shelf, 2 at the
    /// cash register, and 3 is passed to TsubomaruJumpUp.
    /// </summary>
    public GameObject[] gDropItem;
    public PopupMgr popupMgrItem;
    public PopupMgr popupMgrEvent;
    public GameObject gPopupObjParent;
    public Image gPopupInImg;
    public StageClearMgr StageClearMgr;
    public PopupMgr popupMgrClear;
    private bool bUFOChatch;
    private bool bWeight;
    private bool bSetCarBtn;
    private bool bSetBtn;
    /// <summary>
    /// Set once TsuboOnFinish has run, so its rag doll is given only once.
    /// </summary>
    private bool bFinish;
    private bool[] isHasItem = new bool[5];

    // Use this for initialization
    void Start()
    {
        // Instantiated first, ahead of the CanvasUIMgr.Instance calls that follow.
        Instantiate(Resources.Load("Prefabs/CanvasUI"), new Vector3(-50, 0, 0), Quaternion.identity);
        CanvasUIMgr.Instance.Initialize();
        CanvasUIMgr.Instance.wallNo = CanvasUIMgr.WallType.RIGHT;
        CanvasUIMgr.Instance.DisplayWall();
        CanvasUIMgr.Instance.sceneName = SceneManager.GetActiveScene().name;
        // GameObject.Find only sees active objects, so these panels must be active and named
        // exactly like this when Start runs.
        popupMgrEvent = GameObject.Find("EventPopupPanel").GetComponent<PopupMgr>();
        popupMgrItem = GameObject.Find("ItemPopupPanel").GetComponent<PopupMgr>();
        gPopupInImg = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/Body/PopupInImg").GetComponent<Image>();
        gPopupObjParent = GameObject.Find("EventPopupPanel").transform.FindChild("Window/Body").gameObject;
        StageClearMgr = GameObject.Find("StageClear").GetComponent<StageClearMgr>();
        popupMgrClear = GameObject.Find("StageClear").transform.FindChild("StageClearPopup").GetComponent<PopupMgr>();

        //アイテムポップアップのクローズボタンにイベントを追加
        Button buttonItem = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
        // Clearing the popup image on close keeps an old sprite from showing the next time the
        // popup opens.
        buttonItem.onClick.AddListener(() => OnItemPopupClose());

        Button button = GameObject.Find("EventPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
        button.onClick.AddListener(() => OnEventPopupClose());
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnTitleScene()
    {
        SceneManager.LoadScene("Title");
    }

    /// <summary>
    /// ステージクリア
    /// </summary>
    public void StageClear()
    {
        StageClearMgr.StageClear();
    }

    /// <summary>
    /// アイテムポップアップが閉じたときに呼ばれる
    /// </summary>
    public void OnItemPopupClose()
    {
        gPopupInImg.sprite = null;
    }//OnItemPopupClose()

    /// <summary>
    /// イベントポップアップが閉じたときに呼ばれる
    /// </summary>
    public void OnEventPopupClose()
    {
        // Called by the close button and also directly when a step closes the event popup from
        // code, as in OnRagDoll case 2 and TsuboOnFinish.
        popupInItemMgr.ReturnPopupObject(gPopupObjRetnParent, gPopupObjParent);
    }//OnEventPopupClose()

    #region イベント定義

    public void OnWallShelf(int i)
    {
        // An index outside 0..3 leaves imgName empty, and the popup still opens with that name.
        string imgName = string.Empty;
        switch (i)
        {
            case 0:
                imgName = "Wall_Car";
                break;
            case 1:
                imgName = "Wall_Flower";
                break;
            case 2:
                imgName = "Wall_Trumpet";
                break;
            case 3:
                imgName = "Wall_SandClock";
                break;
        }

        popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        popupInItemMgr.SetPopupInImage(gPopupInImg, imgName);
    }//OnWallShelf()

    public void OnRagDoll(int i)
    {
        string imgName = string.Empty;
        switch (i)
        {
            // Case 0 removes three objects and case 1 removes one. Each case sets its own hint
            // flag and rag doll image.
            case 0:
                //子供からオブジェクトを削除
                Destroy(gDestroy[1]);
                Destroy(gDestroy[2]);
                Destroy(gDestroy[3]);
                CanvasUIMgr.Instance.bHintArr[0] = true;
                imgName = "RagDoll/RagDoll_5_1";
                break;
            case 1:
                Destroy(gDestroy[0]);
                CanvasUIMgr.Instance.bHintArr[1] = true;
                imgName = "RagDoll/RagDoll_3_1";
                break;
            case 2:
                // Case 2 closes the event popup itself before the item popup shows, and it hides
                // the shelf drop item gDropItem[1].
                popupMgrEvent.PopupPlayReverse();
                OnEventPopupClose();
                CanvasUIMgr.Instance.bHintArr[2] = true;
                gDropItem[1].transform.gameObject.GetComponent<Image>().enabled = false;
                imgName = "RagDoll/RagDoll_1_0";
                break;
        }


        Debug.Log(imgName);

        // Any i outside 0..2 still opens the popup and adds an item with an empty name.
        popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        popupInItemMgr.SetPopupInImage(gPopupInImg, imgName);
        itemPanelMgr.PutItemInTopFrame(imgName);

        // Checked after every piece. The fifth piece clears the stage, whether it arrives here, in
        // OnUFOCatcher or in TsuboOnFinish.
        if (itemPanelMgr.RagDollGetCount == 5)
        {
            //ステージクリア
            this.StageClear();
        }
    }//OnRagDoll()

    public void OnUFOCatcher(int i)
    {
        if (i == 0)
        {
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            string strItemName = "UFOCatcher_S3";
            // After the catch, the popup shows the emptied machine image instead of the first one.
            if (bUFOChatch)
            {
                strItemName = "UFOCatcher1";
            }
            popupInItemMgr.SetPopupInImage(gPopupInImg, strItemName);
        }
        if (i == 1)
        {
            bUFOChatch = true;
          
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            popupInItemMgr.SetPopupInImage(gPopupInImg, "RagDoll/RagDoll_2_0");
            itemPanelMgr.PutItemInTopFrame("RagDoll/RagDoll_2_0");
            // The doll is hidden in both wall panels that show the machine, so it disappears from
            // either view.
            GameObject.Find("PanelWalls2/ImageWall/UFOChatcher/RagDoll").GetComponent<Image>().enabled = false;
            GameObject.Find("PanelWalls1/ImageWall/UFOChatcher/RagDoll").GetComponent<Image>().enabled = false;
            CanvasUIMgr.Instance.bHintArr[4] = true;

            if (itemPanelMgr.RagDollGetCount == 5)
            {
                //ステージクリア
                this.StageClear();
            }
        }
    }//OnUFOCatcher()

    /// <summary>
    /// ワンタップアイテムをゲット
    /// </summary>
    public void OnOneTapGetItem(int i)
    {
        // Any i other than 0 still shows the popup and adds an item named "none".
        string imgName = "none";
        switch(i)
        {
            case 0:
                imgName = "WallClockWeight1";
                Destroy(gDestroy[4]);
                break;
        }
        popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        popupInItemMgr.SetPopupInImage(gPopupInImg, imgName);
        this.itemPanelMgr.PutItemInFrame(imgName);
    }

    public void OnWallClock(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[2]);
        }
        if (i == 1)
        {
            bWeight = true;
            // Shows the bird both in the popup object and on the wall, then reopens the popup with
            // the changed object.
            gPopupChild[2].transform.FindChild("WallClockBird").GetComponent<Image>().enabled = true;
            GameObject.Find("PanelWalls3/ImageWall/WallClock/ClockBird").transform.GetComponent<Image>().enabled = true;

            this.popupInItemMgr.SetPopupChildImg(gPopupChild[2], "WallClockBird", "WallClock2");
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[2]);
        }
        if (i == 2)
        {
            itemPanelMgr.PutItemInFrame("Memo7513");
            // Disabling the bird button and swapping its sprite stops the memo from being taken
            // twice.
            gPopupChild[2].transform.FindChild("WallClockBird").GetComponent<Button>().enabled = false;
            gPopupChild[2].transform.FindChild("WallClockBird").GetComponent<Image>().sprite = Resources.Load<Sprite>("Textures/Game/WallClock3");
            CanvasUIMgr.Instance.bHintArr[5] = true;
        }

    }//OnWallClock()

    public void OnPlants(int i)
    {
        if (i == 0)
        {
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            popupInItemMgr.SetPopupInImage(gPopupInImg, "Plants");
        }
        if (i == 1)
        {
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            popupInItemMgr.SetPopupInImage(gPopupInImg, "Coin");
            itemPanelMgr.PutItemInFrame("Coin");
            CanvasUIMgr.Instance.bHintArr[3] = true;
        }
    }//OnPlants()

    public void OnCashRegister(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[3]);
        }
        if (i == 1)
        {
            // Case 1 opens the register and makes its drop item visible. Case 2 then takes that
            // item into the panel and hides its image.
            popupInItemMgr.SetPopupChildImg(gPopupChild[3], "CashRegister", "CashRegister1");
            gDropItem[2].SetActive(true);
        }
        if (i == 2)
        {
            itemPanelMgr.PutItemInFrame("TsuBtnCarDrop");
            gDropItem[2].GetComponent<Image>().enabled = false;
            CanvasUIMgr.Instance.bHintArr[6] = true;
        }

    }//OnCashRegister()

    public void OnTsubomaru(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[4]);
        }
        if (i == 1)
        {
            // Swaps the popup object to the version with a button and enables the matching button
            // on the wall.
            gPopupChild[4].transform.FindChild("Tsubo").gameObject.SetActive(true);
            gPopupChild[4].transform.FindChild("Tsubo_NoBtn").gameObject.SetActive(false);
            GameObject.Find("PanelWalls3/ImageWall/Tsubomaru").transform.FindChild("Tsubo/btn").gameObject.SetActive(true);
        }
        if (i == 2)
        {
            bSetBtn = true;
            // Case 2 sets bSetBtn, hands gDropItem[3] to TsubomaruJumpUp and destroys three scene
            // objects.
            CanvasUIMgr.Instance.TsubomaruJumpUp(gDropItem[3]);
            Destroy(gDestroy[5]);
            Destroy(gDestroy[6]);
            Destroy(gDestroy[7]);
        }
    }//OnTsubomaru()

    public void TsuboOnFinish()
    {
        // Later calls do nothing, so the close, the reward and the clear check happen once.
        if (!bFinish)
        {
            popupMgrEvent.PopupPlayReverse();
            OnEventPopupClose();
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
            popupInItemMgr.SetPopupInImage(gPopupInImg, "RagDoll/RagDoll_4_0");
            itemPanelMgr.PutItemInTopFrame("RagDoll/RagDoll_4_0");
            CanvasUIMgr.Instance.bHintArr[7] = true;

            if (itemPanelMgr.RagDollGetCount == 5)
            {
                //ステージクリア
                this.StageClear();
            }

            bFinish = true;
        }
    }//TsuboOnFinish()

    public void OnWoodBox(int i)
    {
        // i is ignored, and every call shows the same image.
        popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        popupInItemMgr.SetPopupInImage(gPopupInImg, "WoodBox0");
    }//OnWoodBox()
    
    public void OnRefrigerator(int i)
    {
        if (i == 0)
        {
            popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
            popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[5]);
        }
        if (i == 1)
        {
            popupInItemMgr.SetPopupChildImg(gPopupChild[5], "Refrigerator", "Refrigerator1");
            // Disabling the button once the fridge is open stops the image swap from repeating.
            gPopupChild[5].transform.FindChild("Refrigerator").GetComponent<Button>().enabled = false;
        }

    }//OnRefrigerator()
    
    public void OnDrawerPink(int i)
    {
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[6]);

        int cntDrawer = gPopupChild[6].transform.FindChild("Drawer").transform.childCount;
        Image img = gPopupChild[6].transform.FindChild("Drawer").GetComponent<Image>();
        string sDrawerName = "Drawer_P_0";

        // Drawers toggle. The loop accepts i from 0 up to the child count, and a drawer already
        // shown as open falls back to Drawer_P_0. For example, sprite Drawer_P_2 with i=2 gives
        // Drawer_P_0, and i=1 gives Drawer_P_1. An i above the child count also gives Drawer_P_0.
        for (int j = 0; cntDrawer + 1 > j; j++)
        {
            if (i == j)
            {
                // Reads img.sprite.name, so the drawer image must always hold a sprite.
                if (img.sprite.name != "Drawer_P_" + i)
                {
                    sDrawerName = "Drawer_P_" + i;
                }
            }
        }
        img.sprite = Resources.Load<Sprite>("Textures/Game/" + sDrawerName);
    }
    public void OnDrawerBrown(int i)
    {
        // i=4 takes the scoop from the open drawer and returns before the popup is touched.
        if (i == 4)
        {
            itemPanelMgr.PutItemInFrame("Scoop");
            gDropItem[0].GetComponent<Image>().enabled = false;
            return;
        }
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[0]);

        int cntDrawer = gPopupChild[0].transform.FindChild("Drawer").transform.childCount;
        Image img = gPopupChild[0].transform.FindChild("Drawer").GetComponent<Image>();
        string sDrawerName = "Drawer_B_0";

        for (int j = 0; cntDrawer + 1 > j;j++)
        {
            if (i == j)
            {
                if (img.sprite.name != "Drawer_B_" + i)
                {
                    sDrawerName = "Drawer_B_" + i;
                    // Only opening drawer 3 reveals the scoop. Closing it, or opening any other
                    // drawer, hides it again.
                    if (i == 3)
                    {
                        gDropItem[0].SetActive(true);
                    }
                    else
                    {
                        gDropItem[0].SetActive(false);
                    }
                }
                else
                {
                    gDropItem[0].SetActive(false);
                }
            }
        }
        img.sprite = Resources.Load<Sprite>("Textures/Game/" + sDrawerName);
    }
    public void OnDrawer(int i)
    {
        // Unlike OnDrawerBrown, taking the scoop here falls through and reopens the popup. The
        // loop below stops short of the child count and loads Drawer plus i with no toggle.
        if (i == 4)
        {
            itemPanelMgr.PutItemInFrame("Scoop");
            gDropItem[0].GetComponent<Image>().enabled = false;
        }
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[0]);

        int cntDrawer = gPopupChild[0].transform.FindChild("Drawer").transform.childCount;
        Image img = gPopupChild[0].transform.FindChild("Drawer").GetComponent<Image>();

        for (int j = 0; cntDrawer > j; j++)
        {
            if (i == j)
            {
                img.sprite = Resources.Load<Sprite>("Textures/Game/Drawer" + i);
                if (i == 3)
                {
                    gDropItem[0].SetActive(true);
                }
                else
                {
                    gDropItem[0].SetActive(false);
                }
            }
        }
    }//OnDrawer()

    public void OnShelf(int i)
    {
        // i=5 returns at once and does nothing.
        if (i == 5)
        {
            return;
        }
        popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
        popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[1]);

        int cntShelf = gPopupChild[1].transform.FindChild("Shelf").transform.childCount;
        Image img = gPopupChild[1].transform.FindChild("Shelf").GetComponent<Image>();
        string sShelfName ="Shelf0";

        for (int j = 0; cntShelf + 1 > j; j++)
        {
            if (i == j)
            {
                if (img.sprite.name != "Shelf" + i)
                {
                    sShelfName = "Shelf" + i;
                    // Opening shelf 4 reveals gDropItem[1]. Any other choice, or closing shelf 4,
                    // hides it.
                    if (i == 4)
                    {
                        gDropItem[1].SetActive(true);
                    }
                    else
                    {
                        gDropItem[1].SetActive(false);
                    }
                }
                else
                {
                    gDropItem[1].SetActive(false);
                }
            }
        }

        img.sprite = Resources.Load<Sprite>("Textures/Game/" + sShelfName);
    }//OnShelf()

        #endregion
}
