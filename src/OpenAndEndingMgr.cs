/*
 * Drives the opening and ending text screens. On start it fills the text view from a text asset
 * when the scene is the opening one, and reports the scene name to analytics. Its buttons go to
 * the title, to the first stage, or to a recommendation web page inside a popup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OpenAndEndingMgr : MonoBehaviour
{
	//START・ENDINGのテキスト表示をする
	public Text gViewTextContent;
    public PopupMgr gReccomendPopup;
    public WebViewMgr webviewM;

	private NendAdMgr nendAd;

	void Start ()
	{
		nendAd = GameObject.Find ("NendAdMgr").GetComponent<NendAdMgr> ();
		SetTextView();
	}

	void Update(){
	}

	//表示するテキストを決定
	public void SetTextView(){
		//シーン名を取得してエンディングなのかオープニングなのか判断
		string sceneName = SceneManager.GetActiveScene ().name;
		string uri = "NoneText";

		// Only the opening scene loads text; in any other scene, such as the ending, the text set
		// in the scene stays.
		if (sceneName == "Opening") {
			uri = "OpeningText";
			TextAsset txt = (TextAsset)Resources.Load (uri);
			gViewTextContent.text = txt.ToString ();
		} 

		//AdBrix
		AdBrixManager.Instance.AdbrxfirstTimeExperience (sceneName);
	}

	public void OnTitle(){
		SceneManager.LoadScene ("Title");
	}

	public void OnNext(){
		SceneManager.LoadScene ("Scene1");
	}

    public void OnRecommend() {
        // Each of these runs once: the banner is hidden and the page shown after the popup opens,
        // and the banner returns after it closes.
        gReccomendPopup.OpenAction.Add(nendAd.HideNendBanner);
        gReccomendPopup.OpenAction.Add(SetWebView);
        gReccomendPopup.CloseAction.Add(nendAd.ShowNendBanner);
        gReccomendPopup.PopupPlay (PopupMgr.POPUP.MENU);
    }

	private void SetWebView()
	{
        Debug.Log ("SetWebView https://apps.example/escGames/other_title/android/index.html");
		webviewM.ShowWebView("https://apps.example/escGames/other_title/android/index.html",50,230,50,220);
	}
}
