using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

///<summary>
///Scene2のゲームクリア処理クラス
///</summary>
public class Scene2Mgr : SceneMgr
{
	///<summary>
	///<アイテムパネルのオブジェクト
	///</summary>
	public ItemPanelMgr itemPanelMgr;
	///<summary>
	/// ポップアップウインドウの中にアイテムを生成するクラス
	///</summary>
	public PopupInItemMgr popupInItemMgr;
	///<summary>
	/// ポップアップ時に中央に表示するプレファブ格納先
	///</summary>
	public GameObject[] gPopupChild;
	///<summary>
	/// アイテム取得後に削除するオブジェクトの格納先
	///</summary>
	public GameObject[] gDestroy;
	///<summary>
	/// ポップアップウインドウの中にアイテムか登場時に、アイテムを親から
	/// 一旦削除するが、ポップアップの終了処理の際に親に格納する必要が
	/// あるため、親を記憶しておく変数。
	///</summary>
	public GameObject gPopupObjRetnParent;
	/// <summary>
	/// プレファブを格納し、生成したオブジェクトを格納する変数
	/// </summary>
	public GameObject gGetItemImagePrefab;
	/// <summary>
	/// Holds the instance made from gGetItemImagePrefab, so the prefab asset itself is never
	/// changed.
	/// </summary>
	private GameObject gGetItemImageClone;
	/// <summary>
	/// アイテムを床に落として出現させるオブジェクトの格納先
	/// </summary>
	public GameObject[] gDropItem;
	/// <summary>
	/// アイテム取得時に開くPopupを管理しているクラス
	/// </summary>
	public PopupMgr popupMgrItem;
	/// <summary>
	/// イベント発生時に開くPopupを管理しているクラス
	/// </summary>
	public PopupMgr popupMgrEvent;
	/// <summary>
	/// PopupEventInItemMgr.Popup()メソッドで使用するゲームオブジェクト
	/// </summary>
	public GameObject gPopupObjParent;
	/// <summary>
	/// アイテム取得時にPopupウィンドウ中央に表示するイメージ
	/// </summary>
	public Image gPopupInImg;
	/// <summary>
	/// ステージクリアを管理するクラス
	/// </summary>
	public StageClearMgr StageClearMgr;
	/// <summary>
	/// ステージクリアのPopupを管理するクラス
	/// </summary>
	public PopupMgr popupMgrClear;
	/// <summary>
	/// UFOchatcherでアイテムを取得したかを管理する変数
	/// </summary>
	private bool bUFOChatch = false;
	/// <summary>
	/// 宝箱を開けたかどうかを管理する変数
	/// </summary>
	private bool bBoxOpen = false;
	/// <summary>
	/// シャンデリアでアイテムを取得したかを管理する変数
	/// </summary>
	private bool bMagnet = false;
	/// <summary>
	/// 洋服箪笥でアイテムを取得したかを管理する変数
	/// </summary>
	private bool bIronNumber = false;
	/// <summary>
	/// 壺マル堂でアイテムを取得したかを管理する変数
	/// </summary>
	private bool bSetBtn = false;
	/// <summary>
	/// ボタン配置完了を管理する変数
	/// </summary>
	private bool bFinish = false;

	private bool[] isHasItem = new bool[5];


	// Use this for initialization
	void Start ()
	{
		//CanvasUI Panelを生成
		Instantiate( //Instantiateでオブジェクトを生成する
			Resources.Load ("Prefabs/CanvasUI"), new Vector3 (-50, 0, 0), Quaternion.identity); //クラスのnewではないので注意

		// CanvasUIMgrの初期化メソッドを読み出す
		CanvasUIMgr.Instance.Initialize();
		// The wall is set before DisplayWall so that the first wall shown is wall 1.
		CanvasUIMgr.Instance.wallNo = CanvasUIMgr.WallType.WALL_1;
		// 壁のPanelを表示させる
		CanvasUIMgr.Instance.DisplayWall();
		// 現在表示中のシーン名を取って格納
		CanvasUIMgr.Instance.sceneName = SceneManager.GetActiveScene().name;
		// PopupPanelオブジェクトゲットコンポーネントしてくる
		popupMgrEvent = GameObject.Find ("EventPopupPanel").GetComponent<PopupMgr> ();
		// These objects are looked up by name. The scene must contain exactly these names, or
		// GetComponent is reached on a null result.
		popupMgrItem = GameObject.Find ("ItemPopupPanel").GetComponent<PopupMgr> ();

		/// ポップアップウインドウの中にアイテムを生成先だけで使用する変数
		gPopupInImg = GameObject.Find ("ItemPopupPanel")
			.transform.FindChild("Window/Body/PopupInImg")
			.GetComponent<Image> ();
		// Popup contents are placed under Window/Body. OnEventPopupClose hands this object back to
		// ReturnPopupObject.
		gPopupObjParent = GameObject.Find ("EventPopupPanel")
			.transform.FindChild("Window/Body")
			.gameObject;

		// ステージクリアを管理するクラスを取得して変数に格納
		StageClearMgr = GameObject.Find ("StageClear")
			.GetComponent<StageClearMgr> ();
		// StageClearPopup is looked up as a child of StageClear, so it must stay under that
		// parent.
		popupMgrClear = GameObject.Find ("StageClear").transform.FindChild ("StageClearPopup").GetComponent<PopupMgr>();

		// 閉じるボタンを押した時アイテム描画を削除する関数
		Button button = GameObject.Find ("ItemPopupPanel")
			.transform.FindChild("Window/BtnClose").GetComponent<Button> ();
		// These listeners are added in code, so a close handler set in the Inspector runs
		// alongside them and is not replaced.
		button.onClick.AddListener (() => {
			this.OnItemPopupClose();
		});
		button = GameObject.Find ("EventPopupPanel")
			.transform.FindChild("Window/BtnClose").GetComponent<Button> ();
		button.onClick.AddListener (() => {
			this.OnEventPopupClose();
		});
	}

	// Update is called once per frame
	void Update ()
	{
	}

	/// <summary>
	/// Titleにシーン遷移させる関数
	/// </summary>
	public void OnTitleScene()
	{
		SceneManager.LoadScene ("Title");
	}

	/// <summary>
	/// ステージクリアを管理するクラスのゲームクリア処理関数
	/// </summary>
	public void StageClear()
	{
		StageClearMgr.StageClear ();
	}

	/// <summary>
	/// アイテム取得時のPopupウィンドウの閉じるボタンを押した際に呼び出す関数
	/// </summary>
	public void OnItemPopupClose()
	{
		// ポップアップウインドウの削除
		gPopupInImg.sprite = null;
	}

	/// <summary>
	/// ポップアップウインドウの閉じるボタンを押した際に呼び出す関数
	/// </summary>
	public void OnEventPopupClose()
	{
		// ポップアップウインドウの中にアイテムを生成クラス
		popupInItemMgr.ReturnPopupObject (gPopupObjRetnParent, gPopupObjParent);
	}

	/// <summary>
	/// イジられて落ちている人形をクリックした際の処理
	/// </summary>
	/// <param name="i"></param>
	public void OnRagDoll(int i)
	{
		// 取得アイテム画像を格納する変数
		string strImgName = string.Empty;

		// タップした場所の識別子
		switch(i){
			// Each doll removes two gDestroy entries, so the same doll cannot be picked up again.
			// Any other i leaves strImgName empty, but the popup is still opened.
			case 1: //落ちている人形
				// iスタックを持つオブジェクトを削除する
				Destroy(gDestroy[0]);
				Destroy(gDestroy[2]);
				// タップしてゲット人形の画像名を変数に格納
				strImgName = "RagDoll/RagDoll_2_1";
				// bHintArr slots are shared with CanvasUIMgr. The indices set in this class are 0
				// to 8, each used once.
				CanvasUIMgr.Instance.bHintArr[0] = true;
				break;
			case 2:
				Destroy(gDestroy[1]);
				Destroy(gDestroy[3]);
				CanvasUIMgr.Instance.bHintArr[1] = true;
				strImgName = "RagDoll/RagDoll_1_1";
				break;
			default:
				break;
		}

		// アイテム取得時のPopupウィンドウを開く
		popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
		// アイテム取得時のPopupウィンドウの中にアイテムを描画
		popupInItemMgr.SetPopupInImage(gPopupInImg, strImgName);
		// アイテムパネルにアイテムを描画
		itemPanelMgr.PutItemInTopFrame(strImgName);

		// ラグドールを全て取得した場合ゲームをクリアする
		if(itemPanelMgr.RagDollGetCount == 5)
		{
			// The count is checked after PutItemInTopFrame, so the doll just taken is included in
			// the total of five.
			StageClear();
		}
	}

	/// <summary>
	/// UFOチャッチャーをクリックした際の処理
	/// <paramref name="i">
	/// 0 UFOチャッチャーをクリックした
	/// 1 コインを通じてタップ
	/// </paramref>
	/// </summary>
	/// <param name="i"></param>
	public void OnUFOCatcher(int i)
	{
		// Before the coin is used the picture is UFOCatcher_S2. After bUFOChatch is set it becomes
		// UFOCatcher1, the empty machine.
		if (i == 0) {
			// アイテム取得時のPopupウィンドウを開く
			popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
			string strImgName = "UFOCatcher_S2";
			 // 取得アイテム画像を格納する変数
			if(bUFOChatch)
			{
				strImgName = "UFOCatcher1";
			}
			// アイテム取得時のPopupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInImage(gPopupInImg, strImgName);
		}

		if (i == 1) {
			// This is set first, so reopening with i == 0 shows the emptied machine.
			bUFOChatch = true;
			// アイテム取得時のPopupウィンドウを開く
			popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
			// アイテム取得時のPopupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInImage(gPopupInImg, "RagDoll/RagDoll_3_1");

			// アイテムパネルにアイテムを描画
			itemPanelMgr.PutItemInTopFrame("RagDoll/RagDoll_3_1");
			// UFO chatcher に隠れているラグドールを削除する
			GameObject.Find ("PanelWalls2/ImageWall/UFOChatcher/RagDoll").GetComponent<Image>().enabled = false;
			// The same doll image is placed on two walls, so both copies must be hidden.
			GameObject.Find ("PanelWalls1/ImageWall/UFOChatcher/RagDoll").GetComponent<Image>().enabled = false;

			CanvasUIMgr.Instance.bHintArr[7] = true;
			// ラグドールを全て取得した場合ゲームをクリアする
			if(itemPanelMgr.RagDollGetCount == 5)
			{
				StageClear();
			}
		}
	}

	/// <summary>
	/// レジスターをクリックした際の処理
	/// <peramref name="i">
	/// 0 Popupウィンドウの中にレジスターのUIを描画する
	/// 1 レジスターに正解番号を入力して opEnterButton()関数が発火し取得アイテムを床に描画する
	/// 2 床に描画した取得アイテムをクリックした場合の処理
	/// </peramref>
	/// </summary>
	/// <param name="i"></param>
	public void OnCashRegister(int i)
	{
		// i == 1 is raised by the register's Enter handler when the code matches. i == 2 is raised
		// by tapping the dropped key.
		if (i == 0)
		{
			// アイテム取得時のPopupウィンドウを開く
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			// アイテム取得時のPopupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[2]);
		}

		// 正解番号を入力し取得アイテムを床に描画する
		if(i == 1)
		{
			// The popup child is swapped to the opened-register picture before the key appears on
			// the floor.
			popupInItemMgr.SetPopupChildImg(gPopupChild[2], "CashRegister", "CashRegister1");

			gDropItem [1].SetActive (true);
		}

		// 床に描画した取得アイテムをクリックした場合の処理
		if(i == 2)
		{
			popupInItemMgr.SetPopupInImage(gPopupInImg, "Key");
			itemPanelMgr.PutItemInFrame("Key");
			// Only the Image is disabled and the object stays active. The key cannot be taken
			// again because it is invisible.
			gDropItem [1].GetComponent<Image> ().enabled = false;
		}
	}

	/// <summary>
	/// 木箱をクリックした際の処理
	/// <peramref name="i">
	/// 0 Popupウィンドウの中に木箱のUIを描画する
	/// 1 ショートカットからボックスを開ける
	/// 2 木箱の上に描画した取得アイテムをクリックした場合の処理
	/// </peramref>
	/// </summary>
	/// <param name="i"></param>
	public void OnWoodBox(int i)
	{
		if (i == 0)
		{
			// アイテム取得時のPopupウィンドウを開く
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			// アイテム取得時のPopupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[3]);
		}

		// ショートカットからボックスを開ける
		if(i == 1)
		{

			// i == 1 both opens the lid and shows the popup, so it works even when the box popup
			// was not open already.
			bBoxOpen = true;
			popupInItemMgr.SetPopupChildImg(gPopupChild[3], "WoodBox", "WoodBox1");
			// アイテム取得時のPopupウィンドウを開く
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			// アイテム取得時のPopupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[3]);

			gDropItem [2].SetActive (true);
		}

		// 木箱の上に描画した取得アイテムをクリックした場合の処理
		if(i == 2)
		{
			// Taking the coin puts it in the panel. ItemMatchEvent logic later spends it on the
			// UFO catcher.
			itemPanelMgr.PutItemInFrame("Coin");
			gDropItem [2].GetComponent<Image> ().enabled = false;

			CanvasUIMgr.Instance.bHintArr[6] = true;
		}
	}

	/// <summary>
	/// 花瓶をクリックした際の処理
	/// </summary>
	/// <param name="iObj">タップしたオブジェクトの識別子</param>
	public void OnWallFlower(int iObj)
	{
		// Only iObj 0 sets a name. Other values pass null to SetPopupInImage.
		string strImgName = null;
		// 取得アイテム画像を格納する変数
		switch(iObj){
			case 0:
				strImgName = "WallFlower0";
				break;
		}

		// アイテム取得時のPopupウィンドウを開く
		popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
		//アイテム取得時のPopupウィンドウの中にアイテムを描画
		popupInItemMgr.SetPopupInImage(gPopupInImg, strImgName);

	}

	/// <summary>
	/// Handles items taken with a single tap. Case 0 takes the broom and removes its two scene
	/// objects.
	/// </summary>
	public void OnOneTapGetItem(int i)
	{
		// Any other i skips the switch, and "none" is passed to the popup and to the panel as is.
		string strImgName = "none";

		switch(i) {
			case 0:
				strImgName = "Broom3";
				Destroy(gDestroy[4]);
				Destroy(gDestroy[5]);
				CanvasUIMgr.Instance.bHintArr[3] = true;
				break;
		}

		// アイテム取得時のPopupウィンドウを開く
		popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
		// アイテム取得時のPopupウィンドウの中にアイテムを描画
		popupInItemMgr.SetPopupInImage(gPopupInImg, strImgName);
		// アイテムパネルにアイテムを描画
		itemPanelMgr.PutItemInFrame(strImgName);

	}

	/// <summary>
	/// トロフィーをクリックした際の処理
	/// </summary>
	/// <param name="i">
	/// 0 タップしたオブジェクトの表示をする
	/// 1 色違いのオブジェクトに変更する
	/// 2 取得アイテムをクリックした際の処理
	/// </param>
	public void OnTrophy(int i)
	{
		// 0 opens the trophy popup. 1 swaps it to Trophy1 and drops the doll. 2 picks up the doll.
		if (i == 0)
		{
			// アイテム取得時のPopupウィンドウを開く
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			// アイテム取得時のPopupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[0]);
		}

		// 色違いのオブジェクトに変更する
		if(i == 1)
		{
			popupInItemMgr.SetPopupChildImg(gPopupChild[0], "Trophy", "Trophy1");
			gDropItem [0].SetActive (true);
		}

		// 取得アイテムをクリックした際の処理
		if(i == 2)
		{

			// トロフィーのポップアップウィンドウを非表示にする
			popupMgrEvent.PopupPlayReverse();
			// The event popup is reversed and its object returned to its parent before the item
			// popup opens. Otherwise the trophy would remain under the event window.
			OnEventPopupClose ();
			// アイテム取得時のPopupウィンドウを開く
			popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
			// アイテム取得時のPopupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInImage(gPopupInImg, "RagDoll/RagDoll_5_0");

			// アイテムパネルにアイテムを描画
			itemPanelMgr.PutItemInTopFrame("RagDoll/RagDoll_5_0");

			gDropItem [0].GetComponent<Image> ().enabled = false;

			CanvasUIMgr.Instance.bHintArr[2] = true;

			// ラグドールを全て取得した場合ゲームをクリアする
			if(itemPanelMgr.RagDollGetCount == 5)
			{
				StageClear();
			}
		}
	}

	/// <summary>
	/// シャンデリアをクリックした際の処理
	/// </summary>
	/// <param name="i">
	/// 0 Popupウィンドウの中にシャンデリアのUIを描画する
	/// 1 たまたまシャンデリアがマグネットと共鳴し取得アイテムをゲットする
	/// </param>
	public void OnChandelier(int i)
	{
		// 0 shows the chandelier. 1 gives the magnet once and destroys gDestroy 6 and 9, so it
		// cannot be repeated.
		if (i == 0)
		{
			//アイテム取得時のPopupウィンドウを開く
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			//Popupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[1]);
		}
		if(i == 1)
		{
			popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
			//アイテム取得時のPopupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInImage(gPopupInImg, "Magnet");
			//アイテムパネルにアイテムを描画
			itemPanelMgr.PutItemInFrame("Magnet");
			bMagnet = true;

			Destroy(gDestroy[6]);
			Destroy(gDestroy[9]);
			CanvasUIMgr.Instance.bHintArr[4] = true;
		}
	}

	/// <summary>
	/// 洋服箪笥をクリックした際の処理
	/// <peramref name="i">
	///  0 洋服箪笥の中の人形をクリックした
	/// </peramref>
	/// </summary>
	/// <param name="i"></param>
	public void OnCase(int i)
	{
		// Case1 is shown until i == 1 sets bIronNumber. From then on it is always Case2.
		if (i == 0)
		{
			// アイテム取得時のPopupウィンドウを開く
			popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);

			string strImgName = "Case1";
			 // 取得アイテム画像を格納する変数
			if(bIronNumber){
				strImgName = "Case2";
			}
			// アイテム取得時のPopupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInImage(gPopupInImg, strImgName);
		}

		if (i == 1)
		{
			// アイテム取得時のPopupウィンドウを開く
			popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
			//アイテム取得時のPopupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInImage(gPopupInImg, "Case2");
			bIronNumber = true;

			CanvasUIMgr.Instance.bHintArr[5] = true;
		}
	}

	/// <summary>
	/// 壺麻呂をクリックした際の処理
	/// <peramref name="i">
	/// 0 Popupウィンドウの中に壺麻呂のUIを描画する
	/// 1 オブジェクトの下に隠れていた取得アイテムを描画する
	/// </peramref>
	/// </summary>
	/// <param name="i"></param>
	public void OnTsubomaru(int i)
	{
		// 0 opens the pot popup. 1 raises the hidden piece and hides the doll images on walls 2
		// and 3.
		if (i == 0)
		{
			// アイテム取得時のPopupウィンドウを開く
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			// アイテム取得時のPopupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[4]);
		}

		/// オブジェクトの下に隠れていた取得アイテムを描画する
		if(i == 1)
		{
			bSetBtn = true;

			// gDestroy[8] is passed to the jump before it is destroyed in TsuboOnFinish, so it
			// must still exist here.
			CanvasUIMgr.Instance.TsubomaruJumpUp(gDestroy[8]);

			Destroy(gDestroy[7]);

			// ラグドールを見つからなくする
			GameObject.Find ("PanelWalls2/ImageWall/Tsubomaru/RagDoll").GetComponent<Image>().enabled = false;
			// Like the UFO doll, this one is drawn on two walls, and both are hidden.
			GameObject.Find ("PanelWalls3/ImageWall/Tsubomaru/RagDoll").GetComponent<Image>().enabled = false;
		}

	}

	/// <summary>
	/// Finishes the pot event. bFinish makes repeated calls do nothing, so the doll is added only
	/// once.
	/// </summary>
	public void TsuboOnFinish(){
		if(!bFinish)
		{
			popupMgrEvent.PopupPlayReverse();
			OnEventPopupClose ();
			// アイテム取得時のPopupウィンドウを開く
			popupMgrItem.PopupPlay (PopupMgr.POPUP.ITEM);
			// アイテム取得時のPopupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInImage(gPopupInImg, "RagDoll/RagDoll_4_1");
			// アイテムパネルにアイテムを描画
			itemPanelMgr.PutItemInTopFrame("RagDoll/RagDoll_4_1");
			// ドロップアイテムを削除する
			Destroy(gDestroy[8]);
			CanvasUIMgr.Instance.bHintArr[8] = true;

			// ラグドールを全て取得した場合
			if(itemPanelMgr.RagDollGetCount == 5)
			{
				StageClear();
			}
			// The flag is set only after StageClear may have run. A second call still returns
			// early.
			bFinish = true;
		}
	}

	/// <summary>
	/// 冷蔵庫をクリックした際の処理
	/// <peramref name="i">
	/// 0 Popupウィンドウの中に冷蔵庫のUIを描画する
	/// 1 オブジェクトの人形が入っているコップの色を変える
	/// </peramref>
	/// </summary>
	/// <param name="i"></param>
	public void OnRefrigerator(int i) {
		if (i == 0)
		{
			// アイテム取得時のPopupウィンドウを開く
			popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
			// アイテム取得時のPopupウィンドウの中にアイテムを描画
			popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[7]);
		}

		if(i == 1)
		{
			popupInItemMgr.SetPopupChildImg(gPopupChild[7], "Refrigerator", "Refrigerator1");
			// Disabling the Button stops the swap from being triggered again after the first
			// change.
			gPopupChild[7].transform.FindChild("Refrigerator").GetComponent<Button>().enabled = false;

		}
	}


	/// <summary>
	/// ピンクの2段引き出しをクリックした際の処理
	/// <peramref name="i">
	/// 0 Popupウィンドウの中にピンクの2段引き出しのUIを描画する
	/// 1 引き出しのオブジェクトとを切り替える
	/// </peramref>
	/// </summary>
	/// <param name="i">変更するオブジェクトの識別子</param>
	public void OnDrawerPink(int i) {
		// Popupウィンドウの中に引き出しのオブジェクトを描画
		popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
		// Example: with 2 children the loop covers e from 0 to 2. When i is 1 and the sprite is
		// Drawer_P_0, it loads Drawer_P_1. Tapping 1 again finds the names equal and falls back to
		// Drawer_P_0, which closes the drawer.
		popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[8]);

		// 引き出しのオブジェクトの画像は0と1で分け
		// 変更した画像のオブジェクトを開いた状態で引き出す

		// 引き出しオブジェクトの子要素を格納
		int iChildCnt = gPopupChild[8].transform.FindChild ("Drawer").transform.childCount;
		// 変更する画像を格納
		Image getSpriteObj = gPopupChild[8].transform.FindChild ("Drawer").GetComponent<Image> ();
		// 画像の名称を格納する変数
		string strSpriteName = "Drawer_P_0";
		// 引き出しの開閉する箇所数の分バッチリ分ける
		for (int e = 0; iChildCnt + 1 > e; ++e) {
			// 名称と受け取ったインデックスの値が同じでない場合
			// 新しい名称を格納する
			if (i == e && getSpriteObj.sprite.name != "Drawer_P_" + i) {
				// Only the iteration where e == i can change the name. An i above the child count
				// keeps the default _0.
				strSpriteName = "Drawer_P_" + i;
			}
		}
		/// 子要素のDrawerの各スプライトと
		/// 名称変数とマッチングさせ賭した画像を格納する
		getSpriteObj.sprite = Resources.Load<Sprite>("Textures/Game/"+ strSpriteName);
	}
	/// <summary>
	/// 茶色の3段引き出しをクリックした際の処理
	/// <peramref name="i">
	/// 0 Popupウィンドウの中に茶色の3段引き出しのUIを描画する
	/// 1 引き出しのオブジェクトとを切り替える
	/// </peramref>
	/// </summary>
	/// <param name="i">変更するオブジェクトの識別子</param>
	public void OnDrawerBrown(int i) {
		// Popupウィンドウの中に引き出しのオブジェクトを描画
		popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
		// This follows the same toggle rule as OnDrawerPink, using the Drawer_B_ sprites.
		popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[9]);

		// 引き出しのオブジェクトの画像は0と1で分け
		// 変更した画像のオブジェクトを開いた状態で引き出す

		// 引き出しオブジェクトの子要素を格納
		int iChildCnt = gPopupChild[9].transform.FindChild ("Drawer").transform.childCount;
		// 変更する画像を格納
		Image getSpriteObj = gPopupChild[9].transform.FindChild ("Drawer").GetComponent<Image> ();
		// 画像の名称を格納する変数
		string strSpriteName = "Drawer_B_0";
		// 引き出しの開閉する箇所数の分バッチリ分ける
		for (int e = 0; iChildCnt + 1 > e; ++e) {
			// 名称と受け取ったインデックスの値が同じでない場合
			// 新しい名称を格納する
			if (i == e && getSpriteObj.sprite.name != "Drawer_B_" + i) {
				strSpriteName = "Drawer_B_" + i;
			}
		}
		/// 子要素のDrawerの各スプライトと
		/// 名称変数とマッチングさせ賭した画像を格納する
		getSpriteObj.sprite = Resources.Load<Sprite>("Textures/Game/"+ strSpriteName);
	}

	/// <summary>
	/// 棚をクリックした際の処理
	/// <peramref name="i">
	/// 0 Popupウィンドウの中に棚のUIを描画する
	/// 1 中にいる人形とのオブジェクトを切り替える
	/// </peramref>
	/// </summary>
	/// <param name="i">変更するオブジェクトの識別子</param>
	public void OnShelf(int i) {
		// Popupウィンドウの中に棚のオブジェクトを描画
		popupMgrEvent.PopupPlay(PopupMgr.POPUP.ITEM_EVENT);
		// This follows the same toggle rule, using Shelf sprites. Tapping the shown shelf again
		// returns it to Shelf0.
		popupInItemMgr.SetPopupInObj(gPopupObjParent, gPopupChild[10]);

		// 棚オブジェクトの子要素を格納
		int iChildCnt = gPopupChild[10].transform.FindChild ("Shelf").transform.childCount;
		// 変更する画像を格納
		Image getSpriteObj = gPopupChild[10].transform.FindChild ("Shelf").GetComponent<Image> ();
		// 画像の名称を格納する変数
		string strSpriteName = "Shelf0";

		// 棚オブジェクトの押した時の箇所数の分バッチリ分ける
		for (int e = 0; iChildCnt + 1 > e; ++e) {
			// 名称と受け取ったインデックスの値が同じでない場合
			// 新しい名称を格納する
			if (i == e && getSpriteObj.sprite.name != "Shelf" + i) {
				strSpriteName = "Shelf" + i;
			}
		}
		/// 子要素のShelfの各スプライトと
		/// 名称変数とマッチングさせ賭した画像を格納する
		getSpriteObj.sprite = Resources.Load<Sprite>("Textures/Game/" + strSpriteName);
	}
}
