/*
 * Decides what happens when an inventory item is used on the popup that is open in scene one.
 * EventChkAndExcute matches the item name and checks the name of the item the popup now shows. On
 * a match it removes the item, sometimes closes the item popup, and calls the matching Scene1Mgr
 * step with 1. It returns true only then, so the caller can tell an accepted item from a rejected
 * one. OnFInish_CutBear swaps the bear and scissors for the door key.
 */
using UnityEngine;

public class ItemMatchEventMgrS1 : ItemMatchEventMgr
{
	public Scene1Mgr SceneMgr;

	void Start ()
	{
	}
	void Update(){

	}

	/// <summary>
	/// ネームを見て、アイテムマッチ時の分岐
	/// </summary>
	public override bool EventChkAndExcute(string imgName){
		switch (imgName) {
		case "ClockworkToyKey": 
			// Reads the toy popup child under the name Toy; the key is accepted only while it
			// shows ClockworkToy0.
			if (SceneMgr.popupInItemMgr.ActiveObjPopupItemName (SceneMgr.gPopupChild [(int)OBJ_PRF.CLOCKWORKTOY], "Toy") == "ClockworkToy0") {
				SceneMgr.itemPanelMgr.DestroyItemInFrame (imgName);
				SceneMgr.OnSpringToy (1);
				return true;
			}
			break;
		case "Key": 
			if (SceneMgr.popupInItemMgr.ActiveObjPopupItemName (SceneMgr.gPopupChild [(int)OBJ_PRF.WOODBOX], "WoodBox") == "WoodBox0") {
				SceneMgr.itemPanelMgr.DestroyItemInFrame (imgName);
				SceneMgr.popupMgrItem.PopupPlayReverse ();
				SceneMgr.OnWoodBox (1);
				return true;
			}
			break;
		case "Tweezers": 
			if (SceneMgr.popupInItemMgr.ActivePopupItemName () == "Bottle0") {
				SceneMgr.itemPanelMgr.DestroyItemInFrame (imgName);
				SceneMgr.popupMgrItem.PopupPlayReverse ();
				SceneMgr.OnBottle (1);
				return true;
			}
			break;
		case "Coin": 
			if (SceneMgr.popupInItemMgr.ActivePopupItemName () == "UFOCatcher0") {
				SceneMgr.itemPanelMgr.DestroyItemInFrame (imgName);
				SceneMgr.OnUFOCatcher (1);
				return true;
			}
			break;
		case "DoorKey":
			if (SceneMgr.popupInItemMgr.ActivePopupItemName () == "Keyhole") {
                SceneMgr.itemPanelMgr.DestroyItemInFrame("DoorKey");
                // Using the door key on the keyhole ends the stage.
                SceneMgr.StageClear();
				return true;
			}
			break;
		}

		return false;
	}

	//マッチング時に実行。
	public void OnFInish_CutBear()
	{
		SceneMgr.itemPanelMgr.DestroyItemInFrame("Teddybear");
		SceneMgr.itemPanelMgr.DestroyItemInFrame("Scissor");
		SceneMgr.popupMgrEvent.PopupPlayReverse();
		// The event popup closes first; then the item popup opens showing the door key, and the
		// key is also put into the item frame.
		SceneMgr.popupInItemMgr.ReturnPopupObject(SceneMgr.gPopupObjRetnParent,SceneMgr.gPopupObjParent);
		SceneMgr.popupInItemMgr.SetPopupInImage(SceneMgr.gPopupInImg,"DoorKey");
		SceneMgr.popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
		SceneMgr.itemPanelMgr.PutItemInFrame("DoorKey");

	}
}
