/*
 * Drives two puzzles on one panel: a digit keypad and three pairs of two-colour buttons. Start
 * must run first, because it caches the eight display images that PushIntButton and InitInputField
 * draw into. Each keypad press stores a digit in aPushNum at iPushCnt and redraws every stored
 * digit. PushEnterButton joins the digits, compares them with a fixed code, reports a match to
 * sceneMgr and always clears the input. The button pairs each keep a 0/1 colour state that swaps
 * the sprite on every press, and PushTsuboEnterButton reports to sceneMgr only when all six states
 * match one fixed pattern.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ColorMatchingS2 : MonoBehaviour
{
    public Scene2Mgr sceneMgr;

    public GameObject gImputResPanel;       // 数値入力パネル
   
    public GameObject[] gTsuBtn_L = new GameObject[2];
    public GameObject[] gTsuBtn_C = new GameObject[2];
    public GameObject[] gTsuBtn_R = new GameObject[2];

    // ボタンの色ナンバー
    public const int R_COLOR_YELLOW = 0;
    public const int R_COLOR_WHITE = 1;
    public const int C_COLOR_YELLOW = 0;
    public const int C_COLOR_WHITE = 1;
    public const int L_COLOR_YELLOW = 0;
    public const int L_COLOR_WHITE = 1;

    /// <summary>
    /// Start fills this from the children named "int (0)" to "int (7)" of gImputResPanel. It must
    /// stay as long as aPushNum, because slot indices are derived from positions in that array.
    /// </summary>
    GameObject[] gDispInt = new GameObject[8];   // ディスプレイ(段数配列分だけ画像が存在)
    /// <summary>
    /// Next free slot in aPushNum. InitInputField resets it to 0 as soon as it reaches 8, so it is
    /// 0 to 7 whenever a digit is written.
    /// </summary>
    int iPushCnt;
    string sPushNum; 

    int[] r_buttonColor = new int[2];
    public Sprite[] r_buttonPicture = new Sprite[2];

    int[] c_buttonColor = new int[2];
    public Sprite[] c_buttonPicture = new Sprite[2];

    int[] l_buttonColor = new int[2];
    public Sprite[] l_buttonPicture = new Sprite[2];

    /// <summary>
    /// Entered digits as one-character strings, in press order. Unused slots stay null and are
    /// skipped both when drawing and when joining.
    /// </summary>
    string[] aPushNum = new string[8];  

    void Start()
    {
        ///////////////////////////////////////////
        // UI
        ///////////////////////////////////////////
        // ディスプレイ
        for (int i = 0;  gDispInt.Length > i ; i++)
        {
            string name = "int (" + i + ")";
            gDispInt[i] = gImputResPanel.transform.FindChild(name).gameObject;
        }

        // タイヤ型ボタン色の初期化
        r_buttonColor[0] = C_COLOR_YELLOW;
        r_buttonColor[1] = C_COLOR_YELLOW;

        c_buttonColor[0] = C_COLOR_YELLOW;
        c_buttonColor[1] = C_COLOR_YELLOW;

        l_buttonColor[0] = C_COLOR_YELLOW;
        l_buttonColor[1] = C_COLOR_YELLOW;
    }

    void Update()
    {

    }
    //
    public void PushIntButton(int i)
    {
        // Adding string.Empty turns the digit into its text, e.g. 3 becomes "3". That text is also
        // the suffix used to find its sprite.
        aPushNum[iPushCnt] = i + string.Empty;

        Sprite[] sprites = Resources.LoadAll<Sprite>("Textures/Game/CashRegisterDispInt");

        for (int j = 0; aPushNum.Length > j; j++)
        {
            if (aPushNum[j] == null)
            {
                continue;
            }

            // Finds the sprite named with the prefix plus the digit. If no sprite matches, result
            // is null and the slot shows no sprite.
            Sprite result = System.Array.Find(sprites, sprite => sprite.name.Equals("CashRegisterDispInt_" + aPushNum[j]));
            
            //入力された順にディスプレーに表示
            Image img = gDispInt[iPushCnt - j ].GetComponent<Image>();
            img.enabled = true;
            img.preserveAspect = true;
            img.sprite = result;
        }

        iPushCnt++;
        // The field is cleared right after the eighth digit, so an eight-digit entry never reaches
        // PushEnterButton.
        if (iPushCnt == aPushNum.Length)
        {
            InitInputField();
            return;
        }
    }

    public void PushEnterButton()
    {
        // Starts as null, so with no digits entered the comparison below fails. Appending a digit
        // to null yields just that digit.
        string pushnum = null;

        for (int i = 0; aPushNum.Length > i; i++)
        {
            if (aPushNum[i] == null)
            {
                continue;
            }
            pushnum += aPushNum[i];
        }

        if (pushnum == "8325")
        {
			sceneMgr.OnCashRegister (1);
        }
        // Runs whether or not the code matched, so a wrong entry is simply wiped.
        InitInputField();
    }

    void InitInputField()
    {
        iPushCnt = 0;
        aPushNum = new string[8];

        for (int i = 0; gDispInt.Length > i  ; i++)
        {
            Image img = gDispInt[i].GetComponent<Image>();
            img.sprite = null;
            img.enabled = false;
        }
    }

    public void PushTsubo_R_Button(int i)
    {
        Change_R_ButtonColor(i);
    }
    void Change_R_ButtonColor(int buttonNo)
    {//buttonNoは「何番目のねじ型ボタンを押したか」を入れる
        // Cycles 0 → 1 → 0: a state past R_COLOR_WHITE wraps back to yellow. The state then
        // indexes r_buttonPicture, so that array needs one sprite per state.
        r_buttonColor[buttonNo]++;
        if (r_buttonColor[buttonNo] > R_COLOR_WHITE)
        {
            r_buttonColor[buttonNo] = R_COLOR_YELLOW;
        }
        gTsuBtn_R[buttonNo].GetComponent<Image>().sprite = r_buttonPicture[r_buttonColor[buttonNo]];
    }

    public void PushTsubo_C_Button(int i)
    {
        Change_C_ButtonColor(i);
    }
    void Change_C_ButtonColor(int buttonNo)
    {//buttonNoは「何番目のねじ型ボタンを押したか」を入れる
        // Same wrap as the right pair, indexing c_buttonPicture.
        c_buttonColor[buttonNo]++;
        if (c_buttonColor[buttonNo] > C_COLOR_WHITE)
        {
            c_buttonColor[buttonNo] = C_COLOR_YELLOW;
        }
        gTsuBtn_C[buttonNo].GetComponent<Image>().sprite = c_buttonPicture[c_buttonColor[buttonNo]];
    }

    public void PushTsubo_L_Button(int i)
    {
        Change_L_ButtonColor(i);
    }
    void Change_L_ButtonColor(int buttonNo)
    {//buttonNoは「何番目のねじ型ボタンを押したか」を入れる
        // Same wrap again, indexing l_buttonPicture.
        l_buttonColor[buttonNo]++;
        if (l_buttonColor[buttonNo] > L_COLOR_WHITE)
        {
            l_buttonColor[buttonNo] = L_COLOR_YELLOW;
        }
        gTsuBtn_L[buttonNo].GetComponent<Image>().sprite = l_buttonPicture[l_buttonColor[buttonNo]];
    }

    public void PushTsuboEnterButton()
    {
        // Every button starts yellow. So the first left, second centre and first right buttons
        // must each be pressed an odd number of times, and the other three an even number.
        if (l_buttonColor[0] == L_COLOR_WHITE &&
            l_buttonColor[1] == L_COLOR_YELLOW &&
            c_buttonColor[0] == C_COLOR_YELLOW &&
            c_buttonColor[1] == C_COLOR_WHITE &&
            r_buttonColor[0] == R_COLOR_WHITE &&
            r_buttonColor[1] == R_COLOR_YELLOW)
        {
            sceneMgr.OnTsubomaru(1);
        }
    }
}
