/*
 * Runs two puzzles in a scene. The first is an eight-slot digit entry: each digit shows as a
 * sprite, and on Enter the whole entry is checked against a fixed code. The second is two pairs of
 * buttons that each cycle through four colors and are checked on their own Enter. Digits go from
 * PushIntButton into aPushNum, which PushEnterButton joins and InitInputField wipes along with the
 * display. A correct code calls sceneMgr.OnCashRegister(1) and a correct color set calls
 * sceneMgr.OnTsubomaru(1). Start must run before any button press, since it finds the eight
 * display images by child name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ColorMatchingS1 : MonoBehaviour
{
	public Scene1Mgr sceneMgr;

	public GameObject gImputResPanel;

	private int iPushCnt = 0;
	private string sPushNum;
	public GameObject[] gTsuBtn_R = new GameObject[2];
	public GameObject[] gTsuBtn_L = new GameObject[2];

	/// <summary>
	/// Display slots, found by name in Start; slot 0 always shows the newest digit.
	/// </summary>
	private GameObject[] gDispInt =new GameObject[8];

	public const int R_COLOR_RED = 0;
	public const int R_COLOR_YELLOW = 1;
	public const int R_COLOR_BLUE = 2;
	public const int R_COLOR_GREEN = 3;

	public const int L_COLOR_RED = 0;
	public const int L_COLOR_GREEN = 1;
	public const int L_COLOR_BLUE = 2;
	public const int L_COLOR_YELLOW = 3;

	/// <summary>
	/// Current color of each right slot, used as an index into r_buttonPicture; only slots 0 and 1
	/// have button objects and take part in the check.
	/// </summary>
	int[] r_buttonColor = new int[4];
	public Sprite[] r_buttonPicture = new Sprite[4];

	/// <summary>
	/// The left constants order the colors differently, so the same index means a different color
	/// here than on the right.
	/// </summary>
	int[] l_buttonColor = new int[4];
	public Sprite[] l_buttonPicture = new Sprite[4];

	string[] aPushNum= new string[8];

	void Start()
	{
		for (int k = 0; k < gDispInt.Length; k++) 
		{
			string dispName = "int (" + k + ")";
            gDispInt[k] = gImputResPanel.transform.FindChild(dispName).gameObject;
		}	

		r_buttonColor [0] = R_COLOR_RED;
		r_buttonColor [1] = R_COLOR_YELLOW;
		r_buttonColor [2] = R_COLOR_BLUE;
		r_buttonColor [3] = R_COLOR_GREEN;

		l_buttonColor [0] = L_COLOR_RED;
		l_buttonColor [1] = L_COLOR_GREEN;
		l_buttonColor [2] = L_COLOR_BLUE;
		l_buttonColor [3] = L_COLOR_YELLOW;

	}

	void Update(){
	}

	//入力インターフェース
	public void PushIntButton(int i) {
		// Digits are stored in press order, and the loop below redraws every slot, so the shown
		// digits shift one slot per press. Example: after 3 then 5, aPushNum is {"3","5"} and
		// iPushCnt is 1, so k=0 puts 3 in slot 1 and k=1 puts 5 in slot 0.
		aPushNum [iPushCnt] = i + "";

		Sprite[] intImg = Resources.LoadAll<Sprite> ("Textures/Game/CashRegisterDispInt");

		for (int k = 0; aPushNum.Length > k; k++) {
			if (aPushNum [k] == null) {
				continue; 
			} else {
				Sprite newSprite=System.Array.Find(intImg,
					(Sprite sprite) => { 
						return sprite.name.Equals("CashRegisterDispInt_"+aPushNum[k]); 
					});

				gDispInt [iPushCnt - k].GetComponent<Image>().enabled = true;
				gDispInt [iPushCnt - k].GetComponent<Image> ().preserveAspect = true;
				gDispInt [iPushCnt - k].GetComponent<Image> ().sprite = newSprite;
			}
		}
		iPushCnt++;

		// The eighth press fills the array, so that digit is drawn and then the entry and display
		// are wiped at once.
		if (iPushCnt == aPushNum.Length) {
			InitInputField ();
			return;
		}
	}	

	//aPushNumを連結して、パスマッチングしている
	public void PushEnterButton() {
		// Starts null so an empty entry stays null and never matches; in C# appending text to null
		// yields just the text.
		string pushNums = null;

		for(int k = 0; aPushNum.Length > k; k++) {
			if (aPushNum [k] == null) {
				continue; 
			} 
			pushNums += aPushNum [k];
		}

		if (pushNums == "2091") {
			sceneMgr.OnCashRegister (1);
		}

		// Every Enter clears the entry, whether the code matched or not.
		InitInputField();
	}

	//入力した文字をすべて削除する
	private void InitInputField() {
		iPushCnt = 0;
		aPushNum = new string[8];

		for(int k = 0;gDispInt.Length > k;k++){
			gDispInt [k].GetComponent<Image> ().sprite = null;
			gDispInt [k].GetComponent<Image>().enabled = false;
		}
	}

	//色を変えるボタンの対応
	public void PushTsubo_R_Button(int i){
		Change_R_ButtonColor (i);
	}

	private void Change_R_ButtonColor(int buttonNo)
	{	
		// Cycles red, yellow, blue, green, then back to red.
		r_buttonColor[buttonNo] ++;

		if (r_buttonColor[buttonNo] > R_COLOR_GREEN) {
			r_buttonColor[buttonNo] = R_COLOR_RED;
		}

		gTsuBtn_R[buttonNo].GetComponent<Image>().sprite = r_buttonPicture[r_buttonColor[buttonNo]];
	}

	public void PushTsubo_L_Button(int i){
		Change_L_ButtonColor (i);
	}

	private void Change_L_ButtonColor(int buttonNo)
	{	
		l_buttonColor[buttonNo] ++;

		if (l_buttonColor[buttonNo] > L_COLOR_YELLOW) {
			l_buttonColor[buttonNo] = L_COLOR_RED;
		}

		gTsuBtn_L[buttonNo].GetComponent<Image>().sprite = l_buttonPicture[l_buttonColor[buttonNo]];
	}

	public void PushTsuboEnterButton() {
		// Only slots 0 and 1 of each side are checked; a wrong set does nothing and leaves the
		// colors as they are.
		if (l_buttonColor [0] == L_COLOR_RED && l_buttonColor [1] == L_COLOR_BLUE && r_buttonColor[0] == R_COLOR_GREEN && r_buttonColor[1] == R_COLOR_YELLOW ) {
			sceneMgr.OnTsubomaru (1);
		}
	}
}
