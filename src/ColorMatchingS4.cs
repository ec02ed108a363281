/*
 * Runs three input puzzles: an eight-slot digit pad that draws each digit as a sprite, a digit
 * string with its own enter button, and four buttons that each cycle through four colours. Each
 * enter method compares the entered state with a fixed answer and, on a match, calls a method on
 * sceneMgr with a stage number. The digit pad keeps iPushCnt, aPushNum and the gDispInt images in
 * step, and InitInputField resets all three together. Start must run before any digit press,
 * because it fills gDispInt.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ColorMatchingS4 : MonoBehaviour
{
    public Scene4Mgr sceneMgr;
    /// カラー変更ボタン
    public GameObject[] gTsuBtn = new GameObject[4];
    /// ボタンの色を表示するgObject
    private GameObject[] gDispInt = new GameObject[8];

    public const int COLOR_WOD = 0;             /// 色の灰
    public const int COLOR_FIR = 1;             /// 色の赤
    public const int COLOR_WAT = 2;             /// 色の青
    public const int COLOR_WIN = 3;             /// 色の緑

    /// <summary>
    /// Each entry is one of the four COLOR_ constants, so it stays in 0..3 and can index
    /// buttonPicture directly.
    /// </summary>
    private int[] buttonColor = new int[4]; /// ボタンのカラー状態を保持
    /// <summary>
    /// Order must match the constants, so buttonPicture[2] is the sprite shown for COLOR_WAT.
    /// </summary>
    public Sprite[] buttonPicture = new Sprite[4];  /// ボタンの画像
    
    public GameObject gImputResPanel;   /// レジスタの数字表示パネル
    private int iPushCnt;               /// Editボッくススペースで何個押したか
    private string sPushNum;            /// 入力した数字を格納
    private string[] aPushNum = new string[8];   /// 入力した数字を個数分格納
    public Button[] strBtns = new Button[10];    /// スーパーマーケットの各ボタン
    private string pushstr;     /// 入力した数字を格納

    // Use this for initialization
    void Start()
    {
        // Binds slot i to the child named "int (i)" of gImputResPanel. The eight slots match the
        // eight entries of aPushNum.
        for (int i = 0; gDispInt.Length > i;i++)
        {
            string sdispint = "int (" + i + ")";
            gDispInt[i] = gImputResPanel.transform.FindChild(sdispint).gameObject;
        }

        // The buttons start at 0, 1, 2 and 3, so each one begins on a different colour.
        buttonColor[0] = COLOR_WOD;
        buttonColor[1] = COLOR_FIR;
        buttonColor[2] = COLOR_WAT;
        buttonColor[3] = COLOR_WIN;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// キャッシュレジスタボタンを押したときに呼ばれる
    /// </summary>
    /// <param name="i">何番目のボタンか</param>
    public void PushIntButton(int i)
    {
        //入力した数字を格納
        aPushNum[iPushCnt] = i + "";
        
        //入力した数字をスロットに表示
        Sprite[] sImageDispInt = Resources.LoadAll<Sprite>("Textures/Game/CashRegisterDispInt");
        // Redraws every stored digit, newest in slot 0. After presses 4 then 7, iPushCnt is 1, so
        // aPushNum[0]=4 goes to slot 1-0=1 and aPushNum[1]=7 goes to slot 1-1=0. Entries above
        // iPushCnt are still null and are skipped, so the slot index never goes below zero.
        for (int j = 0; j < aPushNum.Length; j++)
        {
            if (null == aPushNum[j])
            {
                continue;
            }
            // Array.Find returns null when no sprite has that name, which leaves the slot enabled
            // but without a picture.
            Sprite sDispSprite = Array.Find(sImageDispInt, sprite => sprite.name.Equals("CashRegisterDispInt_" + aPushNum[j]));
            Image img = gDispInt[iPushCnt - j].GetComponent<Image>();
            img.enabled = true;
            img.preserveAspect = true;
            img.sprite = sDispSprite;
        }

        //ボタン押された回数を加算
        iPushCnt++;

        // When the eighth digit has been stored, the whole field is cleared at once, including
        // what was just drawn.
        if (iPushCnt == aPushNum.Length)
        {
            InitInputField();
        }
    }//PushIntButton()

    /// <summary>
    /// キャッシュレジスータのEnterを押したときに呼ばれる
    /// </summary>
    public void PushEnterButton()
    {
        // Starts as null. Appending a string to null yields that string, so with no digits entered
        // PushNum stays null and cannot match.
        string PushNum = null;
        for (int j = 0; j < aPushNum.Length; j++)
        {
            if (null == aPushNum[j])
            {
                continue;
            }
            PushNum += aPushNum[j];
        }

        // Digits are joined oldest first, so presses 8, 2, 5, 4 in that order match.
        if (PushNum == "8254")
        {
            sceneMgr.OnCashRegister(1);
        }

        // Runs whether or not the code matched, so each attempt starts from an empty field.
        InitInputField();

    }//PushEnterButton()
    
    /// <summary>
    /// キャッシュレジスタフィールド初期化
    /// </summary>
    private void InitInputField()
    {
        iPushCnt = 0;
        // A fresh array, so the null checks in the other methods see every slot as empty again.
        aPushNum = new string[8];
        for (int j = 0; j < gDispInt.Length; j++)
        {
            Image img = gDispInt[j].GetComponent<Image>();
            img.sprite = null;
            img.enabled = false;
        }
    }//InitInputField()

    public void PushStrButton(int i)
    {
        // pushstr starts as null, and appending an int adds its text, so presses 3, 4, 9, 8 build
        // "3498".
        pushstr += i;
    }

    public void PushStrEnterButton()
    {
        if (pushstr == "3498")
        {
            sceneMgr.OnWoodBox(2);
        }
        InitInputStrField();
    }

    private void InitInputStrField()
    {
        pushstr = string.Empty;
        for (int i = 0; strBtns.Length > i;i++)
        {
            // Re-enables every button in strBtns after each attempt.
            strBtns[i].interactable = true;
        }
    }

    public void PushTsuboButton(int i)
    {
        ChangeButtonColor(i);
    }
    /// <summary>
    /// 各ボタンのカラーを変更する
    /// </summary>
    /// <param name="buttonNo">ボタンの順番</param>
    private void ChangeButtonColor(int buttonNo)
    {
        // Cycles 0, 1, 2, 3 and then wraps. A button at COLOR_WIN (3) goes to 4, which is greater
        // than COLOR_WIN, so it is set back to COLOR_WOD (0). buttonNo must be 0..3.
        buttonColor[buttonNo]++;

        if (buttonColor[buttonNo] > COLOR_WIN)
        {
            buttonColor[buttonNo] = COLOR_WOD;
        }

        Debug.Log("ChangeButtonColor " + buttonNo);
        Debug.Log("buttonColor[buttonNo] " + buttonColor[buttonNo]);
        Debug.Log("buttonPicture " + buttonPicture[buttonColor[buttonNo]]);
        gTsuBtn[buttonNo].GetComponent<Image>().sprite = buttonPicture[buttonColor[buttonNo]];
    }

    public void TsuboEnterButton()
    {
        // Only the exact set WAT, FIR, WIN, WOD on buttons 0..3 triggers the call. From the start
        // state 0,1,2,3 that takes two presses on button 0, none on button 1, and one press each
        // on buttons 2 and 3. Any other set does nothing and resets nothing.
        if (buttonColor[0] == COLOR_WAT)
        {
            if (buttonColor[1] == COLOR_FIR)
            {
                if (buttonColor[2] == COLOR_WIN)
                {
                    if (buttonColor[3] == COLOR_WOD)
                    {
                        Debug.Log(buttonColor[0]+2);
                        Debug.Log(buttonColor[1]+1);
                        Debug.Log(buttonColor[2]+3);
                        Debug.Log(buttonColor[3]);

                        sceneMgr.OnTsubomaru(3);
                    }
                }
            }
        }
    }
}
