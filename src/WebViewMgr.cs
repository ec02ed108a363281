/*
 * Shows a web page in a native web view placed inside margins given in a 640 by 1136 reference
 * layout. ShowWebView releases any previous view and builds a new one. It routes the view's
 * messages to OnReceivedMessage, loads the URL and sets margins scaled to the screen. Only one
 * view is held at a time, and OnDestroy releases it together with this component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class WebViewMgr : MonoBehaviour
{
	private WebViewObject webViewObject;
	private string _errorMessage;
	public bool backflag = false;

    private int marginTopPx;
    private int marginBtmPx;

    System.Action<string> RecievedMessageAction;
	public enum ORIENTATION{
		HEIGHT,
		WIDTH,
	}

	const float THIS_HEIGHT_PX = 1136.0f;
	const float THIS_WIDTH_PX = 640.0f;

	void Start()
	{
	}

	public void ShowWebView(string url, int Left, int Top, int Right, int Bottom) {
		Debug.Log ("ShowWebView 2 webViewObject " + webViewObject);
			
		// Releases the old view first so repeated calls do not leave several views on screen.
		if (webViewObject != null) {
			webViewObject.OnDestroy ();
		}

		Debug.Log ("WV ShowWebView start!! " + url);
		Debug.Log ("WV Left " + Left);
		Debug.Log ("WV Top " + Top);
		Debug.Log ("WV Right " + Right);
		Debug.Log ("WV Bottom " + Bottom);

		// テスト用コールバックをアタッチ
		// Taken off first, so a view shown again handles each message once.
		RecievedMessageAction -= OnReceivedMessage;
		RecievedMessageAction += OnReceivedMessage;

		webViewObject = (new GameObject ("WebViewObject")).AddComponent<WebViewObject> ();
		Debug.Log ("webViewObject   " + webViewObject);
		webViewObject.Init ((msg) => {
			Debug.Log ("msg : " + msg);

			// Each message from the page goes through the delegate, which only logs it.
			RecievedMessageAction(msg); 

		}, false, "Mozilla/5.0 (iPhone; CPU iPhone OS 7_1_2 like Mac OS X) AppleWebKit/537.51.2 (KHTML, like Gecko) Version/7.0 Mobile/11D257 Safari/9537.53");
		webViewObject.LoadURL (url);

		// Left and right margins scale with the screen width, top and bottom with its height.
		webViewObject.SetMargins (PixelOnDevices (Left, ORIENTATION.WIDTH), PixelOnDevices (Top, ORIENTATION.HEIGHT), PixelOnDevices (Right, ORIENTATION.WIDTH), PixelOnDevices (Bottom, ORIENTATION.HEIGHT));
		webViewObject.SetVisibility (true);
	}
	public int PixelOnDevices(int margin, ORIENTATION HorW){
		float result = margin;
		if(HorW == ORIENTATION.HEIGHT){
			// Example: a top margin of 230 on a 1920-pixel-high screen gives 230 × 1920 / 1136 ≈
			// 388.7, which the int cast below cuts to 388. Dividing by the float constant keeps
			// the fraction until then.
			result = margin * (Screen.height/THIS_HEIGHT_PX);
		}else{
			result = margin * (Screen.width/THIS_WIDTH_PX);
		}
		return (int)result;
	}

	// コールバックされて、受け取ったメッセージを表示するコードの追加
	public void OnReceivedMessage(string message)
	{
		Debug.Log("コールバックされたよ : " + message);
	}

	// JavaScriptが終了した場合
	public void OnEvalJavaScriptFinished(string result)
	{
		Debug.Log("js result: " + result);
	}

	public void OnEvalJavaScript(string js) {
	}

	public void OnDestroy()
	{
		// Releases the native view together with this manager.
		if (webViewObject != null) {
			webViewObject.OnDestroy ();
		}
	}

}
