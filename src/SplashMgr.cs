using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashMgr : MonoBehaviour {

  public uTools.TweenAlpha tweenAlpha;
  private int playState = 0;
  // Use this for initialization
  void Start () {
  }
  public void TweenEnd() {
    // Every tween end plays the fade in reverse. The second end loads Title, so the logo fades in,
    // then out, then the scene changes.
    playState++;
    tweenAlpha.PlayReverse();
    if(playState == 2) {
      SceneManager.LoadScene("Title");
    }
    
  }


  // Update is called once per frame
  void Update () {
	}

  public void OnNextScene() {
    SceneManager.LoadScene("Title");
  }
}
