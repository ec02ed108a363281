/*
 * Decides whether an item used from the item panel triggers a Scene3 event, by pairing each item
 * name with the popup content it must be used on. On a match it removes the item from the panel,
 * calls the matching Scene3Mgr handler with 1 and returns true; otherwise it returns false.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ItemPanelに格納されているアイテムと使用したアイテムの
/// 条件を管理するクラス
/// </summary>
public class ItemMatchEventMgrS3 : ItemMatchEventMgr
{
	public Scene3Mgr SceneMgr;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override bool EventChkAndExcute(string imgName)
	{
		switch(imgName) {
			case "Scoop":
				if("Plants" == SceneMgr.popupInItemMgr.ActivePopupItemName()) {
					SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
					SceneMgr.popupMgrItem.PopupPlayReverse();
					SceneMgr.OnPlants(1);
					return true;
				}
				break;
			case "WallClockWeight1":
				// Logs the same lookup that the next condition compares.
				Debug.Log (SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[2], "Clock"));
				if("WallClock1" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[2], "Clock")) {
					SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
					SceneMgr.popupMgrItem.PopupPlayReverse();
					SceneMgr.OnWallClock(1);
					return true;
				}
				break;
			case "TsuBtnCarDrop":
				// Checks the Tsubo_NoBtn child of popup prefab 4.
				if("Tsubomaru_S3_2" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName(SceneMgr.gPopupChild[4], "Tsubo_NoBtn")) {
					SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
					SceneMgr.popupMgrItem.PopupPlayReverse();
					SceneMgr.OnTsubomaru(1);
					return true;
				}
				break;
			case "Coin":
				// Unlike the other cases, Coin does not call PopupPlayReverse on the item popup.
				if("UFOCatcher_S3" == SceneMgr.popupInItemMgr.ActivePopupItemName()) {
					SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
					SceneMgr.OnUFOCatcher(1);
					return true;
				}
				break;
		}
		return false;
	}
}
