/*
 * Holds three puzzle inputs and reports each solved one to sceneMgr. One keypad draws up to eight
 * digits on the gDispInt images, a second appends digits to pushstr, and four lamps each cycle
 * through four states shown with buttonPicture. Each puzzle's Enter method compares its input with
 * a fixed answer, and both keypads clear their input after every Enter.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorMatchingS5 : MonoBehaviour
{
	public Scene5Mgr sceneMgr;
	public GameObject[] gTsuBtn = new GameObject[4];
	GameObject[] gDispInt = new GameObject[8];
	public GameObject[] buttonLamp = new GameObject[4];
	int[] buttonColor =  new int[4];
	public const int COLOR_0 = 0;
	public const int COLOR_1 = 1;
	public const int COLOR_2 = 2;
	public const int COLOR_3 = 3;

	public GameObject gImputResPanel;
	public Text ViewText;
	public Sprite[] buttonPicture = new Sprite[4];

	public Button[] strBtns = new Button[10];

	int iPushCnt = 0;
	string sPushNum;
	string pushstr;
	string[] aPushNum = new string[8];

	// Use this for initialization
	void Start ()
	{
		for (int i = 0; gDispInt.Length > i; i ++) {
			string dispStr = "int (" + i + ")";
			gDispInt[i] = gImputResPanel.transform.FindChild (dispStr).gameObject;
		}

		// Lamp i starts at state i, so lamp 2 needs two presses (2 to 3, then 3 to 0) to reach
		// COLOR_0.
		buttonColor [0] = COLOR_0;
		buttonColor [1] = COLOR_1;
		buttonColor [2] = COLOR_2;
		buttonColor [3] = COLOR_3;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	//ボタンが押された場合
	public void PushIntButton(int i)
	{
		aPushNum [iPushCnt] = i + string.Empty;

		//スプライトのリソースパスを取得　0～9の画像
		Sprite[] sprs = Resources.LoadAll<Sprite>("Textures/Game/CashRegisterDispInt");
		// Redraws every entered digit with the newest in slot 0 and older ones shifted up.
		// Example: after 5 then 3, the loop puts aPushNum[0] ("5") in slot 1 - 0 = 1 and
		// aPushNum[1] ("3") in slot 1 - 1 = 0.
		for (int cnt = 0; aPushNum.Length > cnt; cnt ++) {
			if (null == aPushNum[cnt]) {
				continue;
			}
			Sprite spriteInt = System.Array.Find(sprs, (sprite) => sprite.name.Equals ("CashRegisterDispInt_" + aPushNum[cnt]));
			Image img = gDispInt [iPushCnt - cnt].GetComponent<Image> ();
			img.enabled = true;
			img.preserveAspect = true;
			img.sprite = spriteInt;
		}

		iPushCnt ++;

		// The eighth digit fills aPushNum, so the input is wiped without waiting for Enter.
		if (iPushCnt == aPushNum.Length) {
			InitInputField ();
		}
	}
	//Enterボタンが押された場合
	public void PushEnterButton()
	{
		string sCheckStr = null;

		//入力した数字の文字列を作成
		for (int cnt = 0; aPushNum.Length > cnt; cnt ++) {
			if (null == aPushNum[cnt]) {
				continue;
			}
			sCheckStr += aPushNum[cnt];
		}

		// An empty input leaves sCheckStr null, which never matches.
		if (sCheckStr == "1539") {
			sceneMgr.OnCashRegister (1);
		}
		InitInputField ();
	}

	private void InitInputField()
	{

		//入力をクリアする
		iPushCnt = 0;
		aPushNum = new string[8];

		for (int cnt = 0; gDispInt.Length > cnt; cnt ++) {
			Image img = gDispInt [cnt].GetComponent<Image> ();
			img.sprite = null;
			img.enabled = false;
		}
	}

	//文字列ボタンが押された場合
	public void PushStrButton(int i)
	{
		// pushstr starts null, which string concatenation treats as empty, so the first press
		// gives just that digit.
		pushstr += i;
		Debug.Log ("pushstr " + pushstr);

	}
	//Enterボタンが押された場合
	public void PushStrEnterButton()
	{
		Debug.Log (pushstr);
		if (pushstr == "78482") {
			sceneMgr.OnWoodBox (2);
		}

		InitInputStrField ();
	}

	private void InitInputStrField()
	{
		pushstr = string.Empty;

		for (int cnt = 0; strBtns.Length > cnt; cnt ++) {
			strBtns [cnt].interactable = true;
		}
	}

	// ボタンが押された場合
	public void PushTsuboButton(int i)
	{
		ChangeButtonColor (i);
	}

	void ChangeButtonColor(int buttonNo)
	{
		// Wraps from COLOR_3 back to COLOR_0, then shows the picture for the new state.
		buttonColor [buttonNo] ++;

		if (buttonColor [buttonNo] > COLOR_3) {
			buttonColor [buttonNo] = COLOR_0;
		}
		Debug.Log(buttonPicture[buttonColor [buttonNo]]);
		buttonLamp [buttonNo].GetComponent<Image> ().sprite = buttonPicture [buttonColor [buttonNo]];
	}

	//Enterボタンが押された場合
	public void TsuboEnterButton()
	{
		// A wrong combination is not reset, so the lamps keep their states for further presses.
		if (buttonColor [0] == COLOR_1
			&& buttonColor [1] == COLOR_3
			&& buttonColor [2] == COLOR_0
			&& buttonColor [3] == COLOR_2) {
			sceneMgr.OnTsubomaru (1);
		}
	}
}
