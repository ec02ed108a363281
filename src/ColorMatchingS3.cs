using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene3の スクリプト
/// </summary>
public class ColorMatchingS3 : MonoBehaviour 
{
	/// <summary>
	/// Scene3Mgrのスクリプトを格納
	/// </summary>
	public Scene3Mgr sceneMgr;
	/// <summary>
	/// レジスターの入力フィールドを保持しておく
	/// </summary>
	public GameObject gImputResPanel;
	/// <summary>
	/// レジスターのボタンを押下した回数カウンタ変数
	/// </summary>
	private int iPushCnt;
	/// <summary>
	/// レジスターのボタンを押して入力した数値を格納する変数
	/// </summary>
	private string sPushNum;
	/// <summary>
	/// レジスターのボタンを押して入力した数値格納する配列
	/// </summary>
	private string[] aPushNum = new string[8];

	/// <summary>
	/// These are indices into buttonPicture and match the colour values 0 to 3 held in buttonColor.
	/// </summary>
	public const int PICT_CAR = 0;
	public const int PICT_CLK = 1;
	public const int PICT_TRP = 2;
	public const int PICT_FLW = 3;
	public GameObject[] gTsuBtn = new GameObject[4];
	/// <summary>
	/// レジスターの表示ボード
	/// </summary>
	private GameObject[] gDispInt = new GameObject[8];
	/// <summary>
	/// 壺麻呂の現在色を格納する配列
	/// </summary>
	private int[] buttonColor = new int[4];


	/// <summary>
	/// 各番号に対応した画像を変える変数
	/// </summary>
	public Sprite[] buttonPicture = new Sprite[4];


    // Use this for initialization
    private void Start ()
	{
		// レジスターの入力フィールドの表示枠を配列に格納
		for(int i = 0; gDispInt.Length > i; i++)
		{
			// The display slots must be named "int (0)" to "int (7)" under gImputResPanel, one for
			// each entry in aPushNum.
			string strObjName = "int (" + i + ")";
			gDispInt [i] = gImputResPanel.transform.FindChild (strObjName).gameObject;
		}

		// 壺麻呂の現在の色を記憶する変数に各ボタンの識別子を格納
		buttonColor[0] = PICT_CAR;
		// Each button starts on its own index, so the starting pattern is 0,1,2,3.
		buttonColor[1] = PICT_CLK;
		buttonColor[2] = PICT_TRP;
		buttonColor[3] = PICT_FLW;
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	/// <summary>
	/// 数値を入力した時の処理
	/// </summary>
	/// <param name="i">数値</param>
	public void PushIntButton(int i)
	{
		//Char チャー数値を一度 文字列型に変換し代入
		aPushNum[iPushCnt] = i+string.Empty;

		// スプライトのファイル名が"CashRegisterDispInt"の
		// ファイルを全て取得し配列に格納
		Sprite[] loadSprites = Resources.LoadAll<Sprite> ("Textures/Game/CashRegisterDispInt");

		// 押した数値を一定投稿保持し一度に表示される数を制御するために
		for (int j = 0; aPushNum.Length > j; j++) {
			// Digits are stored in order, so a null entry only comes after the filled ones. That
			// keeps iPushCnt - j from going below 0. The newest digit goes in slot 0 and older
			// ones shift up. For example, after typing 7 then 5, slot 0 shows 5 and slot 1 shows
			// 7.
			if (aPushNum [j] != null) {
				// 取得しておいたスプライトをスプライトの格納配列
				// スプライトの名前から探して格納した画像変数から
				// 押した数値に対応する画像のスプライトを検索して変数に格納
				Sprite spriteTemp = Array.Find (loadSprites, sprite => 
					sprite.name.Equals ("CashRegisterDispInt_" + aPushNum [j]));

				// ボタンを押して入力しようとしている位置のスプライトコンポーネントを
				// 変数の中に格納
				Image getDispIntImg = gDispInt [iPushCnt - j].GetComponent<Image> ();

				getDispIntImg.enabled = true;
				getDispIntImg.preserveAspect = true;
				// 検索してきたスプライトを
				// 変更する入力位置のスプライトの位置にぶち込む
				getDispIntImg.sprite = spriteTemp;
			}
		}

		//プッシュした回数が入力枠以上になった場合
		//入力ボードを初期化しもう一度入力できるようにする
		iPushCnt++;
		// On the 8th digit the display is cleared at once, so at most 7 digits can be on the board
		// when Enter is pressed.
		if(iPushCnt == aPushNum.Length)
		{
			InitInputField ();
		}
	}

	/// <summary>
	/// Enter ボタンを押下した際の処理
	/// </summary>
	public void PushEnterButton()
	{
		// 数字を入力する枠設定されているテキストをすべて変数に格納し
		// 数値の変数に格納する
		string sInputInt = null;
		// The digits are joined in the order they were typed. If none were typed the result stays
		// null, which never equals the code.
		for (int i = 0; aPushNum.Length > i; i++) {
			if (aPushNum [i] != null) {
				sInputInt += aPushNum [i];
			}
		}

		// 入力した数値が7513の場合アイテムを描画するメソッドを呼び出す
		// CashRegister
		if (sInputInt == "7513")
		{
			sceneMgr.OnCashRegister (1);
		}

		//入力フィールド（枠）を空にする
		InitInputField ();
	}

	/// <summary>
	/// 入力フィールド（枠）を空にする関数
	/// </summary>
	private void InitInputField()
	{
		// The array is replaced rather than cleared, which also resets the null checks in
		// PushIntButton.
		iPushCnt = 0;
		aPushNum = new string[8];

		// 入力ボードを全て空にする配列ループ
		for (int i = 0; gDispInt.Length > i; i++) {
			Image getDispIntImg = gDispInt [i].GetComponent<Image> ();
			getDispIntImg.sprite = null;
			getDispIntImg.enabled = false;
		}
	}

	/// <summary>
	/// 壺麻呂の色をChangeButtonColor()で格納しているので判定して
	/// 決められた順番になっていればイベントを実行
	/// </summary>
	/// <param name="i">
	/// 	押下したボタンの値  何を押下したことにより反応するかは Start()メソッドで定義
	/// </param>
	public void PushTsuboButton(int i)
	{
		ChangeButtonColor(i);
	}

	/// <summary>
	/// 押下したボタンの色を次に進め、対応する画像に差し替える
	/// </summary>
	/// <param name="buttonNo">押下したボタンの値</param>
	private void ChangeButtonColor(int buttonNo){
		// The colour cycles 0→1→2→3→0. For example, button 3 needs two presses, 3→0→1.
		buttonColor[buttonNo]++;
		if(buttonColor[buttonNo] > PICT_FLW){
			buttonColor[buttonNo] = PICT_CAR;
		}
		gTsuBtn[buttonNo].GetComponent<Image>().sprite = buttonPicture[buttonColor[buttonNo]];

	}

	public void PushTsuboEnterButton() {
		// Starting from 0,1,2,3, the target 0,2,3,1 takes 0, 1, 1 and 2 presses on the four
		// buttons.
		if (buttonColor[0] == PICT_CAR && buttonColor[1] == PICT_TRP && buttonColor[2] == PICT_FLW && buttonColor[3] == PICT_CLK) {
			sceneMgr.OnTsubomaru(2);
		}
	}
}
