/*
 * Controls one room's objects and puzzles. UI buttons call the public On* handlers with a step
 * number that selects the action, usually 0 to open a popup and higher values for what follows a
 * solved step or a pickup. Start creates the canvas prefab, finds the item, event and stage-clear
 * popups by name and wires up their close buttons. Event popups place one of gPopupChild under
 * gPopupObjParent, and item popups swap gPopupInImg. Each rag doll pickup checks
 * itemPanelMgr.RagDollGetCount and clears the stage at five.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Scene4Mgr : SceneMgr
{
	public ItemPanelMgr itemPanelMgr;
	public PopupInItemMgr popupInItemMgr;
	public GameObject[] gPopupChild;
	public GameObject[] gDestroy;
	public GameObject gPopupObjRetnParent;
	public GameObject gGetItemImagePrefab;
	GameObject gGetItemImageClone;
	public GameObject[] gDropItem;


	//ポップアップ関連
	public PopupMgr popupMgrItem;		// アイテムポップアップ管理スクリプト
	public PopupMgr popupMgrEvent;		// イベントポップアップ管理スクリプト
	public GameObject gPopupObjParent;	// ポップアップオブジェクトの親オブジェクト
	public Image gPopupInImg;		// ポップアップ画像のスプライト

	public StageClearMgr StageClearMgr;
	public PopupMgr popupMgrClear;	// ステージクリアポップアップ管理スクリプト

	bool[] isHasItem = new bool[5];
	/// <summary>
	/// These flags are set by the later step of OnPoster, OnToaster, OnUFOCatcher and OnHairDoll,
	/// and each step-0 call reads its own flag to pick the after-use image.
	/// </summary>
	bool isThumbtack;
	bool bToast;
	bool bUFOChatch;
	bool bBrash;
	bool bSetCageBtn;
	bool bSetBtn;
	/// <summary>
	/// Makes TsuboOnFinish run its body only once.
	/// </summary>
	bool bFinish;


	// Use this for initialization
	// ゲーム開始時（シーン開始時）に一回だけ実行される
	void Start ()
	{
		//ゲーム開始時にキャンバスのプレハブを呼び出す
		Instantiate (Resources.Load ("Prefabs/CanvasUI"), new Vector3(-50, 0, 0), Quaternion.identity);
		// The canvas is set up only after its prefab has been instantiated on the line above.
		CanvasUIMgr.Instance.Initialize ();
		CanvasUIMgr.Instance.wallNo = CanvasUIMgr.WallType.WALL_2_5;
		CanvasUIMgr.Instance.DisplayWall ();	// 四方の壁の表示
		CanvasUIMgr.Instance.sceneName = SceneManager.GetActiveScene().name;

		//イベントポップアップ関連のコンポーネント
		popupMgrEvent = GameObject.Find ("EventPopupPanel").GetComponent<PopupMgr> ();	// イベントポップアップを管理するスクリプト
		popupMgrItem = GameObject.Find ("ItemPopupPanel").GetComponent<PopupMgr> ();	// アイテムポップアップを管理するスクリプト
		gPopupInImg = GameObject.Find ("ItemPopupPanel").transform.FindChild ("Window/Body/PopupInImg").GetComponent<Image>();	// ポップアップ画像のスプライト
		gPopupObjParent = GameObject.Find ("EventPopupPanel").transform.FindChild ("Window/Body").gameObject;	// ポップアップオブジェクトの親オブジェクト
		StageClearMgr = GameObject.Find ("StageClear").GetComponent<StageClearMgr> ();	// ステージクリアポップアップを管理するスクリプト
		popupMgrClear = GameObject.Find ("StageClear").transform.FindChild ("StageClearPopup").GetComponent<PopupMgr> ();	// ステージクリアポップアップを管理するスクリプト

		//ポップアップのクローズボタンコンポーネント
		Button btnPopupItemClose = GameObject.Find ("ItemPopupPanel").transform.FindChild ("Window/BtnClose").GetComponent<Button> ();	// ポップアップの閉じるボタン
		// Closing the item popup clears its image, and closing the event popup runs
		// OnEventPopupClose.
		btnPopupItemClose.onClick.AddListener (() => this.OnItemPopupClose ());

		Button btnPopupEventClose = GameObject.Find ("EventPopupPanel").transform.FindChild ("Window/BtnClose").GetComponent<Button> ();	// ポップアップの閉じるボタン
		btnPopupEventClose.onClick.AddListener (() => this.OnEventPopupClose ());
	}


	// Update is called once per frame
	void Update ()
	{
	}

	public void OnTitleScene ()
	{
		SceneManager.LoadScene ("Title");
	}

	// ステージクリアする
	public void StageClear() {
		StageClearMgr.StageClear ();
	}

	public void OnItemPopupClose() {
		gPopupInImg.sprite = null;
	}

	public void OnEventPopupClose() {
		popupInItemMgr.ReturnPopupObject (gPopupObjRetnParent, gPopupObjParent);
	}

	public void OnWallPict(int i) {
		popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
		// Every call opens the picture popup. Step 1 also grants a doll, changes the picture on
		// two walls and disables the popup's Button, so the doll cannot be taken a second time.
		popupInItemMgr.SetPopupInObj (gPopupObjParent, gPopupChild[0]);
		if (i == 1) {
			itemPanelMgr.PutItemInTopFrame ("RagDoll/RagDoll_1_1");	// アイテムゲット

			popupInItemMgr.SetPopupChildImg (gPopupChild [0], "Wallpict", "WallPictS4_1");

			Sprite cleaned = Resources.Load<Sprite> ("Textures/Game/WallPictS4_1");	// スプライトを読込む
			Sprite oval = Resources.Load<Sprite> ("Textures/Game/WallPictS4_1_C");	// スプライトを読込む
			GameObject.Find ("PanelWalls1/ImageWall/WallPict").GetComponent<Image> ().sprite = cleaned ;	// Spriteを設定
			GameObject.Find ("PanelWalls2/ImageWall/WallPict").GetComponent<Image> ().sprite = oval ;	// Spriteを設定

			gPopupChild [0].transform.FindChild ("Button").GetComponent<Button> ().enabled = false;

			CanvasUIMgr.Instance.bHintArr[0] = true;

			// This check is repeated after every doll pickup in this class, so whichever handler
			// grants the fifth doll clears the stage.
			if(itemPanelMgr.RagDollGetCount == 5)
			{
				StageClear ();
			}
		}
	}

	public void OnRagDoll(int i) {
		string PickedItemStr = string.Empty;
		// Step 0 destroys two drop objects and step 1 only hides gDropItem[2]'s image. Both steps
		// then show the doll in the item popup and add it to the top frame.
		switch (i) {
		case 0:
			Destroy (gDropItem [0]);
			Destroy (gDropItem [1]);
			CanvasUIMgr.Instance.bHintArr[1] = true;
			PickedItemStr = "RagDoll/RagDoll_2_1";
			break;
		case 1:
			PickedItemStr = "RagDoll/RagDoll_5_0";
			gDropItem [2].GetComponent<Image> ().enabled = false;
			CanvasUIMgr.Instance.bHintArr[2] = true;
			break;

		}

		popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
		popupInItemMgr.SetPopupInImage (gPopupInImg, PickedItemStr);
		itemPanelMgr.PutItemInTopFrame (PickedItemStr);	// アイテムゲット

		if(itemPanelMgr.RagDollGetCount == 5)
		{
			StageClear ();
		}
	
	}

	public void OnDrawer(int i) {

		popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj (gPopupObjParent, gPopupChild[1]);
		// The loop matches only when i is below the Drawer's child count, so an out-of-range i
		// opens the popup with the sprite unchanged. Example: with 3 children, i = 2 loads
		// DrawerS4_2 and shows gDropItem[2], while i = 0 or 1 hides it.
		int childCount = gPopupChild [1].transform.FindChild ("Drawer").transform.childCount;
		Image drawer = gPopupChild [1].transform.FindChild ("Drawer").GetComponent<Image> ();

		for (int cnt = 0; childCount > cnt; cnt ++) {
		
			if (i == cnt) {
				// 番号をスプライト名に付加して表示
				drawer.sprite = Resources.Load<Sprite> ("Textures/Game/" + "DrawerS4_" + i );
				if (i == 2) {
					gDropItem [2].SetActive (true);
				} else {
					gDropItem [2].SetActive (false);
				}
			}
		}
	}

	public void OnPoster(int i) {
		if (i == 0) {
			// Step 1 sets isThumbtack and changes the poster on two walls, so step 0 shows Poster1
			// from then on.
			popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
			string PickedItemStr = "Poster0";
			if (isThumbtack) {
				PickedItemStr = "Poster1";
			}
			popupInItemMgr.SetPopupInImage (gPopupInImg, PickedItemStr);
		}
		if (i == 1) {
			isThumbtack = true;
			popupInItemMgr.SetPopupInImage(gPopupInImg, "Poster1");
			Sprite pushpin = Resources.Load<Sprite> ("Textures/Game/Poster1");	// 画鋲付きのスプライトを読込む
			GameObject.Find ("PanelWalls2/ImageWall/Poster").GetComponent<Image> ().sprite = pushpin ;	// Spriteを設定
			GameObject.Find ("PanelWalls3/ImageWall/Poster").GetComponent<Image> ().sprite = pushpin ;	// Spriteを設定
			CanvasUIMgr.Instance.bHintArr[3] = true;
		}
	}

	public void OnToaster(int i) {
		if (i == 0) {
			popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
			string PickedItemStr = "Toast0";
			if (bToast) {
				PickedItemStr = "Toast1";
			}
			popupInItemMgr.SetPopupInImage (gPopupInImg, PickedItemStr);
		}
		if (i == 1) {
			bToast = true;
			popupInItemMgr.SetPopupInImage(gPopupInImg, "Toast1");
		}
	}

	public void OnWoodBox(int i) {
		if (i == 0) {
			popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj (gPopupObjParent, gPopupChild[4]);
		}
		if (i == 1) {
			// Steps 1 and 2 call OnEventPopupClose before placing the next object in
			// gPopupObjParent. Step 2 then shows WoodBox3 and reveals gDropItem[8], which step 3
			// takes as the IronBall.
			OnEventPopupClose ();
			popupInItemMgr.SetPopupInObj (gPopupObjParent, gPopupChild[3]);
		}
		if (i == 2) {
			OnEventPopupClose ();
			popupInItemMgr.SetPopupChildImg (gPopupChild[4], "WoodBox", "WoodBox3");
			popupInItemMgr.SetPopupInObj (gPopupObjParent, gPopupChild[4]);
			gDropItem [8].SetActive (true);
		}
		if (i == 3) {
			itemPanelMgr.PutItemInFrame ("IronBall");
			gDropItem [8].GetComponent<Image> ().enabled = false;
		}	
	}

	public void OnShelf(int i) {
		
		// Step 3 grants the doll that step 2 revealed in gDropItem[1], then goes on to reopen the
		// shelf popup like any other step.
		if (i == 3) {
			itemPanelMgr.PutItemInTopFrame ("RagDoll/RagDoll_2_1");	// アイテムゲット
			gDropItem [1].GetComponent<Image> ().enabled = false;

			if(itemPanelMgr.RagDollGetCount == 5)
			{
				StageClear ();
			}
		}
		
		popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj (gPopupObjParent, gPopupChild[1]);
		int childCount = gPopupChild [1].transform.FindChild ("Shelf").transform.childCount;
		Image drawer = gPopupChild [1].transform.FindChild ("Shelf").GetComponent<Image> ();
		for (int cnt = 0; childCount > cnt; cnt ++) {

			if (i == cnt) {
				// 番号をスプライト名に付加して表示
				drawer.sprite = Resources.Load<Sprite> ("Textures/Game/" + "Shelf" + i );
				if (i == 2) {
					gDropItem [1].SetActive (true);
				} else {
					gDropItem [1].SetActive (false);
				}
			}
		}
	}

	public void OnUFOCatcher(int i) {
		if (i == 0) {
			popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
			string PickedItemStr = "UFOCatcher0";
			if (bUFOChatch) {
				PickedItemStr = "UFOCatcher1";
			}
			popupInItemMgr.SetPopupInImage (gPopupInImg, PickedItemStr);
		}
		if (i == 1) {
			bUFOChatch = true;
			// Step 1 records bUFOChatch, grants a doll and destroys gDestroy[0] and gDestroy[1].
			popupInItemMgr.SetPopupInImage (gPopupInImg, "RagDoll/RagDoll_3_0");	// アイテムで使用した時の画像に差し替え
			itemPanelMgr.PutItemInTopFrame ("RagDoll/RagDoll_3_0");	// アイテムゲット
			Destroy (gDestroy [0]);
			Destroy (gDestroy [1]);
			CanvasUIMgr.Instance.bHintArr[6] = true;

			if(itemPanelMgr.RagDollGetCount == 5)
			{
				StageClear ();
			}
		}
		
	}

	/// <summary>
	/// i selects the item and the drop objects to remove. gDropItem[6] is the same object that
	/// OnHairDoll step 1 reveals.
	/// </summary>
	public void OnOneTapGetItem(int i) {
		string itemName = "none";

		switch (i) {
		case 0:
			itemName = "Thumbtack";
			Destroy (gDropItem [3]);
			Destroy (gDropItem [4]);
			break;
		case 1:
			itemName = "Coin";
			Destroy (gDropItem [6]);
			break;
		case 2:
			itemName = "Bread";
			Destroy (gDropItem [7]);
			break;
		}
		popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
		popupInItemMgr.SetPopupInImage (gPopupInImg, itemName);	// アイテムでポップアップ
		itemPanelMgr.PutItemInFrame (itemName);	// アイテムをフレームに入れる
	}

	public void OnCashRegister(int i) {
		// Step 1 changes the register image and reveals gDropItem[5]. Step 2 takes the hair brush
		// from it and hides that image.
		if (i == 0) { 
			popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj (gPopupObjParent, gPopupChild [2]);
		}
		if (i == 1) {
			popupInItemMgr.SetPopupChildImg (gPopupChild [2], "CashRegister", "CashRegister1");
			gDropItem [5].SetActive (true);
		}
		if (i == 2) {
			itemPanelMgr.PutItemInFrame ("HairBrush");
			gDropItem [5].GetComponent<Image> ().enabled = false;
			CanvasUIMgr.Instance.bHintArr[4] = true;
		}
		
	}

	public void OnHairDoll(int i) {
		if (i == 0) {
			popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
			string PickedItemStr = "HairDoll0";
			if (bBrash) {
				PickedItemStr = "HairDoll1";
			}
			popupInItemMgr.SetPopupInImage (gPopupInImg, PickedItemStr);
		}
		if (i == 1) {
			// bBrash makes step 0 show HairDoll1 afterwards. This step also updates the wall image
			// and reveals gDropItem[6].
			bBrash = true;
			popupInItemMgr.SetPopupInImage (gPopupInImg, "HairDoll1");
			Sprite cut = Resources.Load<Sprite> ("Textures/Game/HairDoll1");	// スプライトを読込む
			GameObject.Find ("PanelWalls3/ImageWall/HairDoll").GetComponent<Image> ().sprite = cut ;	// Spriteを設定
			gDropItem [6].SetActive (true);
			CanvasUIMgr.Instance.bHintArr[5] = true;
		}
	}

	public void OnRefrigerator(int i) {
		if (i == 0){
			popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj (gPopupObjParent, gPopupChild [6]);
		}
		if (i == 1) {
			popupInItemMgr.SetPopupChildImg (gPopupChild [6], "Refrigerator", "Refrigerator1");	// 冷蔵庫のプレハブ表示
			gPopupChild [6].transform.FindChild ("Refrigerator/PetBottle").GetComponent<Image> ().enabled = true;	// ペットボトルを表示する
			gPopupChild [6].transform.FindChild ("Refrigerator").GetComponent<Button> ().enabled = false;	// 冷蔵庫のボタンを無効にする
		}
	}

	public void OnTsubomaru(int i) {
		if (i == 0) {
			popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
			popupInItemMgr.SetPopupInObj (gPopupObjParent, gPopupChild[5]);
		}
		// Step 1 gives gDestroy[2] a new sprite and enables its button, step 2 reveals the Tsubo
		// child and destroys gDestroy[2], and step 3 passes gDropItem[9] to TsubomaruJumpUp and
		// destroys gDestroy[3]. Running step 1 after step 2 would touch a destroyed object.
		if (i == 1) {
			gDestroy [2].GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Textures/Game/" + "TsubomaruCage1");	// スプライトを読込む
			gDestroy [2].GetComponent<Button> ().enabled = true;
			GameObject.Find ("Tsubomaru").transform.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Textures/Game/" + "TubomaruCage_C_1");
			CanvasUIMgr.Instance.bHintArr[7] = true;
		}
		if (i == 2) {
			gPopupChild [5].transform.FindChild ("Tsubo").gameObject.SetActive (true);
			Destroy (gDestroy [2]);
		}
		if (i == 3) {
			bSetBtn = true;
			CanvasUIMgr.Instance.TsubomaruJumpUp (gDropItem [9]);
			Destroy (gDestroy [3]);
			GameObject.Find ("PanelWalls2/ImageWall/Tsubomaru").transform.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Textures/Game/" + "TubomaruCage_C_1");
		}
	}

	public void TsuboOnFinish() {
		// Once run, bFinish blocks any further calls. The body closes the event popup, shows and
		// grants the RagDoll_4_1 doll and removes gDropItem[9].
		if (!bFinish) {
			popupMgrEvent.PopupPlayReverse ();
			OnEventPopupClose ();
			popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
			popupInItemMgr.SetPopupInImage (gPopupInImg, "RagDoll/RagDoll_4_1");
			itemPanelMgr.PutItemInTopFrame ("RagDoll/RagDoll_4_1");	// アイテムゲット
			Destroy (gDropItem [9]);
			GameObject.Find ("PanelWalls2/ImageWall/Tsubomaru").transform.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("Textures/Game/" + "TubomaruCage_C_2");
			CanvasUIMgr.Instance.bHintArr[8] = true;
			if(itemPanelMgr.RagDollGetCount == 5)
			{
				StageClear ();
			}
			bFinish = true;
		}
	}

	public void OnDrawerPink(int i) {
		popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj (gPopupObjParent, gPopupChild[9]);
		int childCount = gPopupChild [9].transform.FindChild ("Drawer").transform.childCount;
		Image drawer = gPopupChild [9].transform.FindChild ("Drawer").GetComponent<Image>();
		string str = "Drawer_P_0";
		// Works as a toggle: str defaults to Drawer_P_0, so tapping the drawer already shown
		// closes it, and an i above the child count resets it. Example: with Drawer_P_2 shown, i =
		// 2 keeps Drawer_P_0 and hides gDropItem[2]; with Drawer_P_0 shown, i = 2 loads Drawer_P_2
		// and shows gDropItem[2]. The Image must already hold a sprite, because its name is read.
		for (int cnt = 0; childCount + 1 > cnt; cnt ++) {

			if (i == cnt) {
				if (drawer.sprite.name != "Drawer_P_" + i) {
					// 番号をスプライト名に付加して表示
					str = "Drawer_P_" + i;
					if (i == 2) {
						gDropItem [2].SetActive (true);
					} else {
						gDropItem [2].SetActive (false);
					}
				} else {
					gDropItem [2].SetActive (false);
				}
			}
		}
		drawer.sprite = Resources.Load<Sprite> ("Textures/Game/" + str);
	}

	public void OnDrawerBrown(int i) {
		popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj (gPopupObjParent, gPopupChild[8]);
		int childCount = gPopupChild [8].transform.FindChild ("Drawer").transform.childCount;
		Image drawer = gPopupChild [8].transform.FindChild ("Drawer").GetComponent<Image>();
		string str = "Drawer_B_0";
		// Same toggle as OnDrawerPink on popup child 8, without a drop item.
		for (int cnt = 0; childCount + 1 > cnt; cnt ++) {
			if (i == cnt) {
				if (drawer.sprite.name != "Drawer_B_" + i) {
					// 番号をスプライト名に付加して表示
					str = "Drawer_B_" + i;
				}
			}
		}
		drawer.sprite = Resources.Load<Sprite> ("Textures/Game/" + str);

	}

	public void OnShelf_Empty(int i) {
		popupMgrEvent.PopupPlay (PopupMgr.POPUP.ITEM_EVENT);
		popupInItemMgr.SetPopupInObj (gPopupObjParent, gPopupChild[7]);
		int childCount = gPopupChild [7].transform.FindChild ("Shelf").transform.childCount;
		Image drawer = gPopupChild [7].transform.FindChild ("Shelf").GetComponent<Image> ();
		string str = "Shelf0";
		// Same toggle with the Shelf sprites on popup child 7, falling back to Shelf0.
		for (int cnt = 0; childCount + 1 > cnt; cnt ++) {

			if (i == cnt) {
				if (drawer.sprite.name != "Shelf" + i) {
					// 番号をスプライト名に付加して表示
					str = "Shelf" + i;
				}
			}
		}
		drawer.sprite = Resources.Load<Sprite> ("Textures/Game/" + str);
	}

}
