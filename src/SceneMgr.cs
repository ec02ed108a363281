using UnityEngine;
using UnityEngine.SceneManagement; // シーンの切り替えを使うとき必要


/// <summary>
/// Empty placeholder: Start and Update do nothing, so attaching this component has no effect.
/// </summary>
public class SceneMgr : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
