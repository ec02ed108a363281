/*
 * Builds the stage-select screen from the saved clearStage value. It creates one button per
 * unlocked stage, plus an ending button once every stage is cleared, and each button loads its
 * scene when clicked. Other handlers jump to the Opening, Ending and Title scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

  /// <summary>
  /// ステージ選択画面
  /// </summary>
public class SelectScenes : MonoBehaviour {

  public GameObject gButtonsParent;
  private static string sSelectID = null;
  public GameObject sceneBtnPrefab;
  private GameObject[] gScenes;
  /// <summary>
  /// Also the clearStage value that unlocks the ending button.
  /// </summary>
  public int scenesCount = 5;//表示する個数

  // Use this for initialization
  void Start () {
    //画面構成（クリアしたシーンにはNEW表示）
    DispScenesSelect();
  }

  // Update is called once per frame
  void Update () {}

  //OPに戻る
  public void OnOpening() {
    SceneManager.LoadScene("Opening");
  }
  //エンディングへ
  public void OnEnding() {
    SceneManager.LoadScene("Ending");
  }
  //タイトル
  public void OnTitle() {
    SceneManager.LoadScene("Title");
  }

  /// <summary>
  /// 画面構成
  /// </summary>
  void DispScenesSelect() {

    //最後のシーンから取得
    int clearStage = PlayerPrefs.GetInt("clearStage");
    //このScriptが参照されたゲームオブジェクトの子要素のゲームオブジェクトを格納-配列
    gScenes = new GameObject[scenesCount];

    // Example with clearStage 2 and scenesCount 5: stages 1 and 2 get the _new sprite, stage 3
    // keeps the plain one, and at stage 4 the clone is destroyed and the loop stops, leaving three
    // buttons. With no save, GetInt returns 0 and only stage 1 appears.
    for (int i = 1; i < scenesCount + 1; i += 1) {
      GameObject tempObj = Instantiate(sceneBtnPrefab);
      //画像切り替え：非クリアならはじめはNEW、クリア後はCLEAR
      Image sBtnImg = tempObj.transform.GetComponent<Image>();
      sBtnImg.sprite = Resources.Load<Sprite>("Textures/Common/btn_stage_" + i );
      if(clearStage >= i) {
        sBtnImg.sprite = Resources.Load<Sprite>("Textures/Common/btn_stage_" + i + "_new");
      }
      //表示するシーンが、次のステージになったらそこでストップする
      if( clearStage + 1 < i) {
        Destroy(tempObj);
        break;
      }

      tempObj.transform.SetParent(gButtonsParent.transform, false);
      tempObj.transform.localScale = new Vector3(1f, 1f, 1f);

      // A fresh local per iteration gives each listener its own scene id; capturing the loop
      // variable i would make every listener see its final value.
      string sSceneID = "Scene" + i;
      Button sBtn = tempObj.GetComponent<Button>();
      sBtn.onClick.AddListener(() => onSelectScene(sSceneID));

    }

    //ステージをクリアしたら、エンディングのボタンをここに動的に追加する
    //最大ステージだったら
    if (clearStage == scenesCount) {
      GameObject tempObj = Instantiate(sceneBtnPrefab);
      tempObj.transform.SetParent(gButtonsParent.transform, false);
      tempObj.transform.localScale = new Vector3(1f, 1f, 1f);

      Image sBtnImg = tempObj.transform.GetComponent<Image>();
      sBtnImg.sprite = Resources.Load<Sprite>("Textures/Common/btn_ending_new");

      Button sBtn = tempObj.GetComponent<Button>();
      sBtn.onClick.AddListener(() => onSelectScene("Ending"));

    }

  }

  //変数名 onClick
  void onSelectScene(string sSceneID) {
    SceneManager.LoadScene(sSceneID);
  }

}
