/*
 * Runs the end of a stage. StageClear records progress and shows the clear mask. OnMaskFinish then
 * starts an animation that flies the five item images out of the top panel, fades them and reveals
 * a key. The steps follow external animation callbacks in this order: mask done, last item tween
 * done (wired here in code), key done, door done, then a click on ClearPopup. From the clear
 * window the player either watches a reward movie or goes straight on; both paths reach OnNext,
 * which loads the scene numbered one higher.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text.RegularExpressions;

public class StageClearMgr : AdfurikunMgr 
{
	private AdfurikunMgr adfrikunMgr;
	private GameObject objRagdolls;
	private Image[] imgItem = new Image[5];

	public GameObject gClearMask;//クリアマスク
	public GameObject gRagDollParent;//コレクション親
	public GameObject gKey; //完成した鍵
	public GameObject gDoor;//表示する扉
	public GameObject gDoorOpen;//開いた扉
    public GameObject gStageClearWindow;//ステージクリアウィンドウ
    public GameObject gStageClearMask;//ステージクリアマスク
    public Image imgTitle;//ステージクリア時の画像切替をするためのもの

	private NendAdMgr nendAd;
    public GameObject gNextButton;

	void Start () 
	{
		//ドールのゲームオブジェクトを登録
		objRagdolls = GameObject.Find ("ItemPanelsTop");
		nendAd = GameObject.Find ("NendAdMgr").GetComponent<NendAdMgr> ();
		adfrikunMgr = gameObject.GetComponent<AdfurikunMgr>();
	}

	void Update () 
	{
	}

    public void StageClear() 
	{
		//アドフリくんを使用する為の初期化
		adfrikunMgr.AdfrikunInit();

        Transform popupCanvas = GameObject.Find ("PopupCanvas").transform;
		popupCanvas.FindChild ("EventPopupPanel").GetComponent<PopupMgr> ().PopupPlayReverse ();
		popupCanvas.FindChild ("ItemPopupPanel").GetComponent<PopupMgr> ().PopupPlayReverse ();

		gClearMask.SetActive (true);
      
		// Keeps only the digits of the scene name, so Scene3 gives 3; a name with no digit gives
		// an empty string, which int.Parse rejects with an exception.
		string stageNum = Regex.Replace(CanvasUIMgr.Instance.sceneName, @"[^\d]", "");

		int clearStagePrefs = PlayerPrefs.GetInt ("clearStage");
		int targetScene = int.Parse (stageNum);

		// Stored as the highest stage cleared, so replaying an earlier stage does not lower it.
		if (clearStagePrefs < targetScene) {
			PlayerPrefs.SetInt ("clearStage", targetScene);
		}

		//ステージクリア時のタイトルをセット
		imgTitle.sprite = Resources.Load<Sprite>("Textures/Common/StageClear_"+targetScene);

		//AdBrix
		AdBrixManager.Instance.AdbrxfirstTimeExperience ("Clear:" + targetScene);
	}

	// マスク表示完了時に呼ばれる
	public void OnMaskFinish()
	{
		// BGMを止める
		SoundMgr.Instance.PlayBGM(false, SoundID.GAME);

		// 鍵をすべて手に入れた音を鳴らす
		SoundMgr.Instance.PlaySE(SoundID.GET);

		// 画像を切り替えて演出開始
		StageClearImgs ();
	}
		
	//ドールを子オブジェクトに移動する
	public void MoveObject(GameObject parent,GameObject child)
	{
		child.transform.SetParent (parent.transform);
		// Copies the parent's localPosition value, which is now read relative to the parent, so
		// the child sits at that offset from the parent rather than on it.
		child.transform.localPosition = parent.transform.localPosition;
		child.transform.localScale = new Vector3 (1, 1, 1);
	}

	//クリアした画像に切り替える
	//画像切替演出（回転移動して、鍵画像に切り替え　アドフリムービー再生(終了次第次のステージに行く処理を実行)
	public void StageClearImgs() {
		//ドールを表示
		MoveObject (gRagDollParent, objRagdolls);
		// Makes the panel's own background fully transparent so only the item images inside it
		// stay visible.
		objRagdolls.transform.GetComponent<Image> ().color = new Color (0.0f, 0.0f, 0.0f, 0.0f); 
		DollTweenPosition ();
	}

	private void DollTweenCOlor(){
		for (int k = 0; k < imgItem.Length; k++)
		{
			// Frames are named ImgFrame1 to ImgFrame5, so the loop index is shifted by one.
			int frameNo = k + 1;
			GameObject frame = GameObject.Find("ItemPanelsTop").transform.FindChild("ImgFrame" + frameNo).gameObject;
			imgItem[k] = frame.transform.FindChild("imgItem").gameObject.GetComponent<Image>();
			uTools.TweenColor TWColor=frame.transform.FindChild("imgItem").gameObject.AddComponent<uTools.TweenColor>();
			TWColor.from=new Color(1.0f,1.0f,1.0f);
			// Fades each image from opaque white to fully transparent over one second.
			TWColor.to=new Color(1.0f,1.0f,1.0f,0.0f);
			TWColor.duration = 1f;
		}
	}

	private void DollTweenPosition(){
		for (int k = 0; k < imgItem.Length; k++)
		{
			int frameNo = k + 1;
			GameObject frame = GameObject.Find("ItemPanelsTop").transform.FindChild("ImgFrame" + frameNo).gameObject;
			imgItem[k] = frame.transform.FindChild("imgItem").gameObject.GetComponent<Image>();
			uTools.TweenPosition TWPos=frame.transform.FindChild("imgItem").gameObject.AddComponent<uTools.TweenPosition>();
			uTools.TweenScale TWScale = frame.transform.FindChild("imgItem").gameObject.AddComponent<uTools.TweenScale>();
			// Target x for each frame: 170, 86, 0 for frame 3 (no case sets it), -86 and -170, all
			// at y -400, so the items spread out in a row.
			float position=0;
			if(frameNo == 1){
				position = 170;
			}
			if(frameNo == 2){
				position = 86;
			}
			if(frameNo == 4){
				position = -86;
			}
			if(frameNo == 5){
				position = -170;
				// Only frame 5 gets a finish listener. Its tween starts last, at 2.5 s, and ends
				// at 3.3 s, after all the others, so the fade begins once every item has landed.
				TWPos.onFinished = new UnityEngine.Events.UnityEvent();
				TWPos.onFinished.AddListener(OnDollsFinish); // 終わったら実行してほしい関数を登録

			}
			TWScale.from = new Vector3(1f, 1f, 0f);
			TWScale.to = new Vector3(2f, 2f, 0f);
			// Frames start 0.5 s apart, frame 1 at 0.5 s up to frame 5 at 2.5 s; each item jumps
			// to double size within 0.05 s as it starts moving.
			TWScale.delay = frameNo * 0.5f;
			TWScale.duration = 0.05f;
			TWPos.duration = 0.8f;
			TWPos.delay = frameNo * 0.5f;
			TWPos.to = new Vector3(position, -400.0f, 0.0f);
			TWPos.enabled = true;
		}
	}

	public void OnDollsFinish()
	{	
		// Started by name, so the string must match the coroutine's method name.
		StartCoroutine ("HiddenDolls");
	}

	//ドールを表示して、お宝を表示鍵を出す
	IEnumerator HiddenDolls()
	{
		DollTweenCOlor ();
		// The fade takes one second, so the items stay invisible for another second before the key
		// appears.
		yield return new WaitForSeconds (2.0f);

		gRagDollParent.SetActive(false);
		gKey.SetActive (true);

		//UIパネルのドールを消しとく
		for (int k = 0; k < imgItem.Length; k++) 
		{	
			// imgItem was filled by the tween methods, so these are the same five images that were
			// animated.
			imgItem[k].enabled = false;
			imgItem [k].sprite = null;
		}
	}
	//ドア表示
	public void OnKeyFinished_DispDoor(){
		gDoor.SetActive (true);
	}
	//ドアを開ける
	public void OnDoorFinished_OpenDoor(){
		gDoorOpen.SetActive (true);
		gDoor.SetActive (false);
	}

    //OnClickで発動。
    public void ClearPopup() {
        //ステージクリアウィンドウ表示

		if (CanvasUIMgr.Instance.sceneName == "Scene5") {
			// Scene5 ends the game: dropped item images are cleared and the shared UI hidden
			// before the ending loads.
			CanvasUIMgr.Instance.DestroyDropItemImageAll ();
			//UIを消して、エンディングシーンへ
			CanvasUIMgr.Instance.CanvasUI.SetActive (false);
			SceneManager.LoadScene ("Ending");
		} else {
			gStageClearWindow.SetActive (true);
			// The scale is set to 1 so the window shows at full size even if it was left scaled
			// down.
			gStageClearWindow.GetComponent<Transform> ().localScale = new Vector3 (1, 1, 1);
		}
    }

    public void OnPlayMovieReward() 
	{
        //アドフリ動画再生 nextシーン処理
		//動画再生
		if (adfrikunMgr.isPreparedMovie ()) {
			// The game music stops for the movie and is restarted in OnNext.
			SoundMgr.Instance.PlayBGM(false, SoundID.GAME);

			adfrikunMgr.PlayMovie ();
		} else {
			OnNext ();
		}

        // Both are hidden whether a movie plays or the next stage loads at once.
        gStageClearWindow.SetActive(false);
        gStageClearMask.SetActive(false);
	}
		
	private void MovieRewardCallback (System.Collections.ArrayList vars) 
	{
		int		status	= (int) vars [0];// 動画再生タイミング
		string 	appID 	= (string) vars [1];// 広告キー
		string 	adnetID	= (string) vars [2];// メディエーションキー

		// The numeric status is cast to the movie status enum for the switch below.
		AdfurikunMovieRewardUtility.ADF_MovieStatus adfStatus = (AdfurikunMovieRewardUtility.ADF_MovieStatus) status;

		Debug.Log ("Clear Adfr Callback!! appID " + appID);
		Debug.Log ("Clear Adfr Callback!! state " + adfStatus);
		Debug.Log ("Clear Adfr  " + gameObject);

		// Only START, FINISHED and CLOSED act; READY and FAILED change nothing.
		switch (adfStatus) 
		{
		// 再生準備完了
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.READY:
			break;
			//再生開始
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.START:
			// nendバナーを隠す
			nendAd.HideNendBanner ();
			break;
			// 再生失敗
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FAILED:
			break;
			// 再生完了
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.FINISHED:
			// 次のステージに行く処理
			OnNext ();
			break;
			// 途中で閉じた場合
		case AdfurikunMovieRewardUtility.ADF_MovieStatus.CLOSED:
			// 広告を途中で閉じたときもnendバナーを出し、次のステージに行く処理
			OnNext ();
			break;
		default:
			break;
		}
	}

	public void OnNext() {
        // Parses the current number and adds one, so Scene3 gives 4 and Scene4 is loaded.
        string stageNum = int.Parse(Regex.Replace(CanvasUIMgr.Instance.sceneName, @"[^\d]", "")) + 1 + "";

		SceneManager.LoadScene("Scene"+stageNum);
		// LoadScene completes at the end of the frame, so the music and banner calls still run
		// here before this object is unloaded.
		SoundMgr.Instance.PlayBGM(true, SoundID.GAME);

        nendAd.ShowNendBanner();
	}
}
