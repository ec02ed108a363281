/*
 * Handles the in-game menu. It opens the menu, hint, help and recommendation popups, stores the
 * sound setting, and leaves the scene for the title or stage select. Most actions first close the
 * scene's event and item popups through CloseOtherPopup, which looks them up by object name on
 * every call. Leaving a scene also clears dropped item images and destroys the cloned UI canvas
 * before loading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuMgr : MonoBehaviour
{
    public WebViewMgr webviewM;
	public PopupMgr MenuPopupM;
    public PopupMgr HintPopupM;
    public Text HintText;
    public PopupMgr HelpPopupM;
    public PopupMgr OtherPopupM;
    public Toggle toggleSound;

	public GameObject gMenuPanel;
	bool isMenuOpen = false;
	private NendAdMgr nendAd;

	void Start ()
	{
		nendAd = GameObject.Find ("NendAdMgr").GetComponent<NendAdMgr> ();
		// The stored value is 1 for on and 2 for off; an unset key reads as 0, which counts as on.
		int iSound = PlayerPrefs.GetInt("setSound");

		if (iSound == 2) toggleSound.isOn = false;
		else toggleSound.isOn = true;
	}
	void Update(){
	}
	//ポップアップを閉じる

	private void CloseOtherPopup(){
		PopupMgr eventPopupMgr = GameObject.Find ("EventPopupPanel").GetComponent<PopupMgr> (); 
		PopupMgr itemPopupMgr = GameObject.Find ("ItemPopupPanel").GetComponent<PopupMgr> ();
		// Closing a popup that is already closed returns at once, so the second call OnTitle makes
		// through ChangeScene has no further effect.
		eventPopupMgr.PopupPlayReverse();
		itemPopupMgr.PopupPlayReverse();
	}

	public void OnStageClear(){
	}

	public void OnMenuButton(){
		MenuPopupM.PopupPlay (PopupMgr.POPUP.MENU);
	}

	public void OnTitle(){
		CloseOtherPopup ();
		ChangeScene ("Title");
	}

    public void OnHint() {
		CloseOtherPopup ();
        HintText.text = "短い動画を視聴して\n";
        HintText.text += "ヒントを見ますか？";
        HintPopupM.PopupPlay (PopupMgr.POPUP.HINT);
    }

	public void OnStageSelect(){
		ChangeScene ("SelectScene");
	}

	public void OnHelp(){
		CloseOtherPopup ();
		//ヘルプを表示する
		HelpPopupM.PopupPlay (PopupMgr.POPUP.HINT);
	}

	public void OnReview(){
		// Opens the game's store listing.
		Application.OpenURL("https://play.google.com/store/apps/details?id=jp.co.lanledor.escapecat");
	}

	private void SetWebView(string url)
	{
		Debug.Log ("SetWebView https://apps.example/escGames/other_title/android/index.html");
		// Margins are given in the 640 by 1136 reference layout; WebViewMgr scales them to the
		// real screen.
		webviewM.ShowWebView("https://apps.example/escGames/other_title/android/index.html",50,230,50,220);
	}

	public void OnOther()
	{
		CloseOtherPopup ();
        // Each of these runs once. PopupMgr runs the open actions after the opening tween and the
        // close action when the popup closes, clearing each list afterwards. So the banner stays
        // hidden while the page shows and comes back on close.
        OtherPopupM.OpenAction.Add(nendAd.HideNendBanner);
		OtherPopupM.OpenAction.Add(otherWebview);
        OtherPopupM.CloseAction.Add(nendAd.ShowNendBanner);
        OtherPopupM.PopupPlay(PopupMgr.POPUP.MENU);
	}
	void otherWebview(){
		SetWebView ("https://apps.example/escGames/other_title/android/index.html");
	}



    public void OnSoundSet() {
        int iSound;
        if(toggleSound.isOn == true){
            iSound = 1;
		} else {
			iSound = 2;
		}
        PlayerPrefs.SetInt("setSound", iSound);
        Debug.Log ("OnSoundSet iSound " + iSound);

		if (iSound == 2) {
			// Off stops the game music and on restarts it at once, so the toggle takes effect
			// without a reload.
			SoundMgr.Instance.PlayBGM (false, SoundID.GAME);
		} else {
			SoundMgr.Instance.PlayBGM (true, SoundID.GAME);
		}
        
    }

	//シーンを変更する
	public void ChangeScene(string sceneName){
		CloseOtherPopup ();
		CanvasUIMgr.Instance.DestroyDropItemImageAll ();

		GameObject CanvasUIObj=GameObject.Find("CanvasUI(Clone)");
		// When the cloned canvas is not found, the scene still loads.
		if (CanvasUIObj != null)
			Destroy (CanvasUIObj);

		SceneManager.LoadScene(sceneName);
	}

}
