// Stand-in for the unity-webview plug-in (the device's web view): it keeps and writes out the
// address, margins and visibility, and fetches nothing.
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
    public string sUrl;
    public int[] aMargins;
    public bool bVisible;
    System.Action<string> callback;

    public void Init(System.Action<string> cb, bool transparent, string userAgent) { callback = cb; }
    public void LoadURL(string url) { sUrl = url; Debug.Log("WebView LoadURL " + url); }
    public void SetMargins(int left, int top, int right, int bottom)
    {
        aMargins = new[] { left, top, right, bottom };
        Debug.Log("WebView margins " + left + ", " + top + ", " + right + ", " + bottom);
    }
    public void SetVisibility(bool visible) { bVisible = visible; Debug.Log("WebView visible " + visible); }
    public void OnDestroy() { bVisible = false; }
}
