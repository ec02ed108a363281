/*
 * Runs the title screen. Start plays the title BGM, and OnStart routes by the saved clearStage: to
 * Opening when it is 0, and otherwise to the stage after the last one cleared. Each destination
 * name is reported to AdBrixManager.
 */
using Renlevan.Common.Util;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleMgr : MonoBehaviour
{
	public GameObject gTitle;

	#region UnityMethod

    void Start ()
    {
		//画面の設定
		SoundMgr.Instance.PlayBGM(true, SoundID.bgm_title);

	}

    void Update () {
	}

	#endregion
    // 開始ボタンが押されたら実行
    public void OnStart() {
        // クリアしたステージを取得
        int iClearStage = PlayerPrefs.GetInt("clearStage");

        //１回もゲームをしたことがない人はセーブデータをとったことがないため、数値は０になっている。
        //後々適合するシーンに移動する
        int setStage = (iClearStage == 0) ? 0 : iClearStage + 1;

      //基本ステージに行く
      if (setStage == 0) {
            SceneManager.LoadScene("Opening");
            //achievement数取得用
            AdBrixManager.Instance.AdbrxfirstTimeExperience("Opening");
        } else {
            //ステージ５クリアしちゃったら戻る
            if (setStage > 5) {
                // Example: clearStage 2 loads Scene3; clearStage 5 gives 6, capped so Scene5 loads
                // again.
                setStage = 5;
            }
            SceneManager.LoadScene("Scene" + setStage);
            //achievement数取得用
            AdBrixManager.Instance.AdbrxfirstTimeExperience("Scene" + setStage);
        }
    }
    //ステージ選択へ
    public void OnSelectStage() {
        //achievement数取得用
        AdBrixManager.Instance.AdbrxfirstTimeExperience("SelectScene");
        SceneManager.LoadScene("SelectScene");
      }
        /// <summary>
        /// Loads Scene1 directly, without reading saved progress.
        /// </summary>
        public void OnNext() {
      SceneManager.LoadScene("Scene1");
    }
}
