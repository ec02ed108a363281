/*
 * Runs the stage's room puzzle. Start spawns the shared CanvasUI prefab, selects the first wall,
 * records the scene name on the canvas singleton, finds the item popup, event popup and
 * stage-clear objects by name, and wires both popup close buttons. Each clickable prop then calls
 * an On... handler with an int step code. A handler opens either the item popup, which swaps one
 * sprite into an image, or the event popup, which places a child panel in the popup body, and then
 * sets hint flags, destroys used objects and puts found items in the item panel. Every rag doll
 * pickup ends with a doll-count check that can trigger stage clear.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Scene5Mgr : SceneMgr {

	public ItemPanelMgr itemPanelMgr;//アイテムを管理するクラス
  public PopupInItemMgr popupInItemMgr;//ポップアップの中のポップアップを管理するクラス

  /// <summary>
  /// Event popup panels by index: 0 OnMask, 1 OnCashRegister, 2 OnSandClock, 3 and 4 OnWoodBox, 5
  /// OnRefrigerator, 6 OnTsubomaru, 8 OnDrawerPink, 9 OnDrawerBrown, 10 OnShelf.
  /// </summary>
  public GameObject[] gPopupChild;//ポップアップ
  public GameObject[] gDestroy;//繰り返し使うものにセット
  public GameObject gPopupObjRetnParent;//元の位置に返すもの
  public GameObject gGetItemImagePrefab;//アイテム取得時に画像がポップアップ-万能鍵-のように表示される
  private GameObject gGetItemImageClone;
  public GameObject[] gDropItem;

  public PopupMgr popupMgrItem;//アイテム画像がポップアップ
  public PopupMgr popupMgrEvent;//ポップアップイベント画像がポップアップ

  public GameObject gPopupObjParent;
  public Image gPopupInImg;

  public StageClearMgr StageClearMgr;//ステージクリアを管理するクラス
  public PopupMgr popupMgrClear;

  private bool[] isHasItem = new bool[5];//持っているかどうか
  /// <summary>
  /// Indexed by OnCatsEye's argument, so that argument must be 0 to 3; true selects the _1 sprite.
  /// </summary>
  public bool[] bCatsEye = new bool[4];

  /// <summary>
  /// Set by OnLamp(1) and never cleared here, so every later lamp popup shows Lamp1.
  /// </summary>
  private bool bMatch;
  /// <summary>
  /// Once set by OnUFOCatcher(1), OnUFOCatcher(0) shows UFOCatcher1 instead of UFOCatcher_S2.
  /// </summary>
  private bool bUFOChatch;
  private bool bSetCageBtn;

  private bool bSetBtn;
  /// <summary>
  /// Guards TsuboOnFinish so its reward and stage-clear check run at most once.
  /// </summary>
  private bool bFinish;


  // Use this for initialization
  void Start () {
    //Prefabを生成
    Instantiate(Resources.Load("Prefabs/CanvasUI"), new Vector3(-50f, 0, 0), Quaternion.identity);
    //初期化
    CanvasUIMgr.Instance.Initialize();
    //どの壁かを決める
    CanvasUIMgr.Instance.wallNo = CanvasUIMgr.WallType.WALL_1;
    CanvasUIMgr.Instance.DisplayWall();
    //シーン名取得（パスワード）
    CanvasUIMgr.Instance.sceneName = SceneManager.GetActiveScene().name;

    //どのポップアップを使うか
    popupMgrEvent = GameObject.Find("EventPopupPanel").GetComponent<PopupMgr>();
    // GameObject.Find only returns active objects and gives null otherwise, so these panels must
    // exist and be active when Start runs or GetComponent throws.
    popupMgrItem = GameObject.Find("ItemPopupPanel").GetComponent<PopupMgr>();
    //ポップアップ
    gPopupInImg = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/Body/PopupInImg").GetComponent<Image>();//ポップアップの中の画像を取り替える
    // Event panels are placed under this Window/Body transform while shown; OnEventPopupClose
    // hands it to ReturnPopupObject together with gPopupObjRetnParent.
    gPopupObjParent = GameObject.Find("EventPopupPanel").transform.FindChild("Window/Body").gameObject;//ポップアップの動的オブジェクト入れ場所

    //ステージクリアの管理クラス取得
    StageClearMgr = GameObject.Find("StageClear").GetComponent<StageClearMgr>();
    popupMgrClear = GameObject.Find("StageClear").transform.FindChild("StageClearPopup").GetComponent<PopupMgr>();

    //「×」ボタンが押されたら実行
    Button itemClose = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
    // The lambdas call the public close handlers, which OnWoodBox and TsuboOnFinish also call
    // directly.
    itemClose.onClick.AddListener(() => OnItemPopupClose());
    Button eventClose = GameObject.Find("EventPopupPanel").transform.FindChild("Window/BtnClose").GetComponent<Button>();
    eventClose.onClick.AddListener(() => OnEventPopupClose());
  }

  // Update is called once per frame
  void Update () {
  }

  /// <summary>
  /// タイトルに戻る
  /// </summary>
  public void OnTitleScene() {
    SceneManager.LoadScene("Title");
  }

  /// <summary>
  /// ステージクリア
  /// </summary>
  public void StageClear() {
    StageClearMgr.StageClear();
  }

  /// <summary>
  /// 説明ポップアップを閉じる
  /// </summary>
  public void OnItemPopupClose() {
    // Leaves the item popup's image empty until the next SetPopupInImage call fills it.
    gPopupInImg.sprite = null;

  }

  /// <summary>
  /// イベントポップアップを閉じる
  /// </summary>
  public void OnEventPopupClose() {
    // Called before a different event panel is placed, so the panel currently in the popup body
    // goes through ReturnPopupObject before the next one is set.
    popupInItemMgr.ReturnPopupObject(gPopupObjRetnParent, gPopupObjParent);
  }

  public void OnEnter() {
    popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
    popupInItemMgr.SetPopupInImage(gPopupInImg, "SignboardEnter");
  }

  /// <summary>
  /// Any i opens the event popup with panel 0; only i == 1 also awards the doll, destroys gDestroy
  /// 0 to 2 and sets hint 1.
  /// </summary>
  public void OnMask(int i) {
    popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
    popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[0]);

    //ひとふで
    if (i == 1) {
      //アイテム取得
      itemPanelMgr.PutItemInTopFrame("RagDoll/RagDoll_2_0");
      //不要なものを削除
      Destroy(gDestroy[0]);
      Destroy(gDestroy[1]);
      Destroy(gDestroy[2]);

      //ヒントリストに記録
      CanvasUIMgr.Instance.bHintArr[1] = true;

      //ドールの獲得数が5個だったら
      if (itemPanelMgr.RagDollGetCount == 5) {
        // The test is == 5, so clear fires only on the pickup that makes the count exactly five;
        // the same check follows each rag doll pickup below.
        StageClear();
      }
    }
  }

  /// <summary>
  /// i picks the doll: 0 destroys drop items 0 and 1 and sets hint 0, 1 destroys drop item 2 and
  /// sets hint 2; both then show and store the doll sprite.
  /// </summary>
  public void OnRagDoll(int i) {
    // For any other i, str stays empty and that empty path is still passed to the popup and item
    // panel.
    string str = string.Empty;
    switch (i) {
      //おもちゃ箱
      case 0:
        Destroy(gDropItem[0]);
        Destroy(gDropItem[1]);
        str = "RagDoll/RagDoll_5_1";
        CanvasUIMgr.Instance.bHintArr[0] = true;
        break;

      //檻
      case 1:
        Destroy(gDropItem[2]);
        CanvasUIMgr.Instance.bHintArr[2] = true;
        str = "RagDoll/RagDoll_1_0";
        break;

    }
    popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
    popupInItemMgr.SetPopupInImage(gPopupInImg, str);
    itemPanelMgr.PutItemInTopFrame(str);

    //ドールの獲得数が5個だったら
    if (itemPanelMgr.RagDollGetCount == 5) {
      StageClear();
    }

  }


  /// <summary>
  /// i == 0 opens the popup; i == 1 only relights the image already shown. Example: OnLamp(0) shows
  /// Lamp0, OnLamp(1) switches it to Lamp1, and every later OnLamp(0) shows Lamp1 because bMatch
  /// stays true.
  /// </summary>
  public void OnLamp(int i) {
    string sOnLamp = "Lamp0";
    if (i == 0) {
      popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
    }
    if (i == 1) {
      bMatch = true;

      CanvasUIMgr.Instance.bHintArr[3] = true;
    }

    if (bMatch) {
      sOnLamp = "Lamp1";
    }

    popupInItemMgr.SetPopupInImage(gPopupInImg, sOnLamp);
  }

  /// <summary>
  /// Each i runs its own branch: 0 opens panel 4, 1 returns the current panel and shows panel 3, 2
  /// returns it, destroys gDestroy[3], shows panel 4 with the WoodBox3 image and activates drop
  /// item 9, and 3 collects that item as Hairdryer.
  /// </summary>
  public void OnWoodBox(int i) {

    //木箱を開ける
    if (i == 0) {
      popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
      popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[4]);
    }

    //木箱を選ぶ
    if (i == 1) {
      OnEventPopupClose();
      popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[3]);
    }

    //木箱を引く
    if (i == 2) {
      //アイテム除去
      OnEventPopupClose();
      Destroy(gDestroy[3]);
      //ポップアップの差し替え、動的オブジェクトを作る
      popupInItemMgr.SetPopupChildImg(gPopupChild[4], "WoodBox", "WoodBox3");
      popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[4]);
      gDropItem[9].SetActive(true);

    }
    
    //ヘアドライヤー
    if (i == 3) {
      //画面上に画像表示
      itemPanelMgr.PutItemInFrame("Hairdryer");
      // Only the Image is disabled, so drop item 9 stays active but is no longer drawn; the same
      // pattern is used for drop item 7 in OnCashRegister.
      gDropItem[9].GetComponent<Image>().enabled = false;
      
      //ヒントリストに記録
      CanvasUIMgr.Instance.bHintArr[6] = true;
    }
  }

  public void OnUFOCatcher(int i) {
    //UFOキャッチャーを開ける
    if (i == 0) {
      popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);

      string str = "UFOCatcher_S2";
      if (bUFOChatch) {
        str = "UFOCatcher1";
      }
      popupInItemMgr.SetPopupInImage(gPopupInImg, str);
    }

    //UFOキャッチャーを開けない
    if (i == 1) {
      bUFOChatch = true;
      //ハズレでした画像表示
      popupInItemMgr.SetPopupInImage(gPopupInImg, "RagDoll/RagDoll_3_1");
      //アイテム獲得
      itemPanelMgr.PutItemInTopFrame("RagDoll/RagDoll_3_1");
      //アイテム除去
      Destroy(gDestroy[4]);
      Destroy(gDestroy[5]);

      // ゲーム画面を操作
      Sprite newImage = Resources.Load<Sprite>("Textures/Game/UFOCatcherEmpty");
      // The catcher appears on both wall panels, so both sprites are swapped to the empty one; if
      // either path is missing, Find returns null and the line throws.
      GameObject.Find("PanelWalls2/ImageWall/UFOChatcher").GetComponent<Image>().sprite = newImage;
      GameObject.Find("PanelWalls1/ImageWall/UFOChatcher").GetComponent<Image>().sprite = newImage;

      //ヒントリストに記録
      CanvasUIMgr.Instance.bHintArr[8] = true;

      //ドールの獲得数が5個だったら
      if (itemPanelMgr.RagDollGetCount == 5) {
        StageClear();
      }

    }
  }

  /// <summary>
  /// 0 collects FlashLight and destroys drop items 3 and 4, 1 collects Match and destroys 5 and 6;
  /// any other i passes the default "none" name to the popup and item panel.
  /// </summary>
  public void OnOneTapGetItem(int i) {
    string sName = "none";
    switch (i) {
      //フラッシュライト
      case 0:
        sName = "FlashLight";
        Destroy(gDropItem[3]);
        Destroy(gDropItem[4]);
        break;

      //マッチ箱
      case 1:
        sName = "Match";
        Destroy(gDropItem[5]);
        Destroy(gDropItem[6]);
        break;
        
    }
    popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
    popupInItemMgr.SetPopupInImage(gPopupInImg, sName);
    //画面上に画像表示
    itemPanelMgr.PutItemInFrame(sName);
  }

  /// <summary>
  /// 0 opens panel 1, 1 swaps its image to CashRegister1 and activates drop item 7, 2 collects the
  /// memo and sets hint 4.
  /// </summary>
  public void OnCashRegister(int i) {

    //金庫を開ける
    if (i == 0) {
      popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
      popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[1]);
    }

    //何かのメモを引く
    if (i == 1) {
      popupInItemMgr.SetPopupChildImg(gPopupChild[1], "CashRegister", "CashRegister1");
      gDropItem[7].SetActive(true);
    }

    //メモ
    if (i == 2) {
      //画面上に画像表示
      itemPanelMgr.PutItemInFrame("MemoOTTFFS");
      gDropItem[7].GetComponent<Image>().enabled = false;

      //ヒントリストに記録
      CanvasUIMgr.Instance.bHintArr[4] = true;
    }

  }

  public void OnSandClock(int i) {
    //砂時計
    if (i == 0) {
      popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
      popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[2]);
    }

    //取っ手
    if (i == 1) {
      popupInItemMgr.SetPopupChildImg(gPopupChild[2], "SandClock", "SandClock1");

      //ヒントリストに記録
      CanvasUIMgr.Instance.bHintArr[5] = true;
    }
  }

  /// <summary>
  /// 1 shows the Refrigerator1 sprite and one ice cube, 2 replaces that cube with cubes (1) and
  /// (2), 3 hides cube (1) and awards the coin.
  /// </summary>
  public void OnRefrigerator(int i) {
    //冷蔵庫
    if (i == 0) {
      popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
      popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[5]);
    }

    //氷を取る
    if (i == 1) {
      gPopupChild[5].transform.FindChild("Refrigerator").GetComponent<Image>().sprite =
        Resources.Load<Sprite>("Textures/Game/Refrigerator1");
      // Disabling the Button stops the fridge image from triggering step 1 again.
      gPopupChild[5].transform.FindChild("Refrigerator").GetComponent<Button>().enabled = false;
      gPopupChild[5].transform.FindChild("IceCube").gameObject.SetActive(true);
      gPopupChild[5].transform.FindChild("Refrigerator").GetComponent<Button>().enabled = false;
    }

    //氷を取る
    if (i == 2) {
      gPopupChild[5].transform.FindChild("IceCube").gameObject.SetActive(false);
      gPopupChild[5].transform.FindChild("IceCube (1)").gameObject.SetActive(true);
      gPopupChild[5].transform.FindChild("IceCube (2)").gameObject.SetActive(true);
    }

    //コイン
    if (i == 3) {
      gPopupChild[5].transform.FindChild("IceCube (1)").gameObject.SetActive(false);

      // The coin sprite goes into the item popup image, though this branch does not call
      // popupMgrItem.PopupPlay itself.
      popupInItemMgr.SetPopupInImage(gPopupInImg, "Coin");
      //画面上に画像表示
      itemPanelMgr.PutItemInFrame("Coin");

      //ヒントリストに記録
      CanvasUIMgr.Instance.bHintArr[7] = true;
    }

  }

  /// <summary>
  /// Example: i = 2 gives CatsEye2_0, or CatsEye2_1 when bCatsEye[2] is true; i outside 0 to 3
  /// throws IndexOutOfRangeException.
  /// </summary>
  public void OnCatsEye(int i) {
    string str = "CatsEye" + i +"_0" ;

    if (bCatsEye[i]) {
      str = "CatsEye" + i +"_1" ;
    }

    popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
    popupInItemMgr.SetPopupInImage(gPopupInImg, str);

  }

  /// <summary>
  /// 0 opens panel 6; 1 passes drop item 10 to the canvas singleton's TsubomaruJumpUp and destroys
  /// gDestroy[6], and TsuboOnFinish later destroys drop items 10 and 11.
  /// </summary>
  public void OnTsubomaru(int i) {
    //何も持っていなかったら
    if (i == 0) {
      popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
      popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[6]);
    }

    if (i == 1) {
      bSetBtn = true;
      CanvasUIMgr.Instance.TsubomaruJumpUp(gDropItem[10]);
      Destroy(gDestroy[6]);
    }

  }

  /// <summary>
  /// Reverses the event popup, returns its panel and opens the item popup with the doll; bFinish
  /// makes repeated calls do nothing.
  /// </summary>
  public void TsuboOnFinish() {
    if (!bFinish) {
      //ポップアップウィンドウ消す
      popupMgrEvent.PopupPlayReverse();
      OnEventPopupClose();

      //アイテム獲得
      popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
      popupInItemMgr.SetPopupInImage(gPopupInImg, "RagDoll/RagDoll_4_0");
      itemPanelMgr.PutItemInTopFrame("RagDoll/RagDoll_4_0");

      //壊したから不要
      Destroy(gDropItem[10]);
      Destroy(gDropItem[11]);

      //ヒントリストに記録
      CanvasUIMgr.Instance.bHintArr[9] = true;

      //ドールの獲得数が5個だったら
      if (itemPanelMgr.RagDollGetCount == 5) {
        StageClear();
      }
      //スクリプト二重生成防止
      bFinish = true;
    }

  }

  /// <summary>
  /// ドロワー１回目
  /// </summary>
  public void OnDrawerPink(int i) {
    //このポップアップスクリプトを使う
    popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);

    //このポップアップの説明
    popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[8]);

    //そのポップアップの画像の反映回数分回す
    int iCount = gPopupChild[8].transform.FindChild("Drawer").transform.childCount;
    Image img = gPopupChild[8].transform.FindChild("Drawer").GetComponent<Image>();
    string str = "Drawer_P_0";

    // j runs from 0 to iCount inclusive, so str becomes Drawer_P_i only when i is in that range
    // and the image is not already Drawer_P_i; otherwise Drawer_P_0 loads. Example with 2
    // children: i = 1 on Drawer_P_0 loads Drawer_P_1, and a second i = 1 loads Drawer_P_0, so each
    // tap toggles. img.sprite.name is read, so the image must already hold a sprite.
    for (int j = 0; iCount + 1 > j; j++) {
      //もしiと等しいまたはiがからのときに前回の画像を再び読み込まないなら
      if (i == j && img.sprite.name != "Drawer_P_" + i) {
        //正しい動的要素の画像をロードする
        str = "Drawer_P_" + i;
      }
    }
    img.sprite = Resources.Load<Sprite>("Textures/Game/" + str);
  }

  /// <summary>
  /// Same toggle as OnDrawerPink, on panel 9 with Drawer_B_ sprites.
  /// </summary>
  public void OnDrawerBrown(int i) {
    //このポップアップスクリプトを使う
    popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);

    //このポップアップの説明
    popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[9]);

    //そのポップアップの画像の反映回数分回す
    int iCount = gPopupChild[9].transform.FindChild("Drawer").transform.childCount;
    Image img = gPopupChild[9].transform.FindChild("Drawer").GetComponent<Image>();
    string str = "Drawer_B_0";

    for (int j = 0; iCount + 1 > j; j++) {
      //もしiと等しいまたはiがからのときに前回の画像を再び読み込まないなら
      if (i == j && img.sprite.name != "Drawer_B_" + i) {
        //正しい動的要素の画像をロードする
        str = "Drawer_B_" + i;
      }
    }
    img.sprite = Resources.Load<Sprite>("Textures/Game/" + str);
  }
  /// <summary>
  /// Same toggle on panel 10's Shelf image, with Shelf0 as the default sprite.
  /// </summary>
  public void OnShelf(int i) {
    //このポップアップスクリプトを使う
    popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);

    //このポップアップの説明
    popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[10]);

    //そのポップアップの画像の反映回数分回す
    int iCount = gPopupChild[10].transform.FindChild("Shelf").transform.childCount;
    Image img = gPopupChild[10].transform.FindChild("Shelf").GetComponent<Image>();
    string str = "Shelf0";

    for (int j = 0; iCount + 1 > j; j++) {
      //もしiと等しいまたはiがからのときに前回の画像を再び読み込まないなら
      if (i == j && img.sprite.name != "Shelf" + i) {
        //正しい動的要素の画像をロードする
        str = "Shelf" + i;
      }
    }
    img.sprite = Resources.Load<Sprite>("Textures/Game/" + str);
  }
}
