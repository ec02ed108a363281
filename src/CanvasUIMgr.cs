using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Root of the prefab Prefabs/CanvasUI that every stage instantiates: the walls, the hint slots
/// and the pot's jump.
/// </summary>
public class CanvasUIMgr : SystemMonoBehaviour<CanvasUIMgr>
{
	// 開始時の壁（値はパネル PanelWalls1～4 の番号）
	public enum WallType
	{
		WALL_1 = 1,
		RIGHT = 2,
		WALL_2_5 = 3,
	}

	const int WALL_COUNT = 4;
	const int HINT_COUNT = 10;

	public GameObject CanvasUI;
	public GameObject gGetItemImagePrefab;
	public WallType wallNo;
	public string sceneName;
	public bool[] bHintArr;
	public string[] hintElements;

	override public void Initialize ()
	{
		sceneName = SceneManager.GetActiveScene ().name;
		bHintArr = new bool[HINT_COUNT];
		TextAsset txt = (TextAsset)Resources.Load ("Hints/" + sceneName);
		hintElements = txt.text.Replace ("\r", "").Split ('\n').Where (line => line != string.Empty).ToArray ();
	}

	// wallNo の壁を正面に置く。他の壁もアクティブのまま（ステージがパスで探すため）
	public void DisplayWall ()
	{
		for (int i = 1; i <= WALL_COUNT; i++) {
			GameObject panel = GameObject.Find ("PanelWalls" + i);
			panel.transform.localPosition = new Vector3 ((i - (int)wallNo) * Screen.width, 0, 0);
		}
	}

	// 壺の下のアイテムを跳ね上げ、終わったらステージの TsuboOnFinish を呼ぶ
	public void TsubomaruJumpUp (GameObject item)
	{
		Vector3 position = item.transform.localPosition;
		item.SetActive (true);
		uTools.TweenPosition jump = item.AddComponent<uTools.TweenPosition> ();
		jump.from = position;
		jump.to = position + new Vector3 (0, 200, 0);
		jump.duration = 0.5f;
		jump.onFinished.AddListener (() => FindObjectOfType<SceneMgr> ().gameObject.SendMessage ("TsuboOnFinish"));
	}

	// アイテム取得画像（gGetItemImagePrefab のコピー）をすべて消す
	public void DestroyDropItemImageAll ()
	{
		foreach (GameObject obj in FindObjectsOfType<GameObject> ()) {
			if (obj.name == gGetItemImagePrefab.name + "(Clone)") {
				Destroy (obj);
			}
		}
	}
}
