/*
 * Handles an inventory item being used in this scene. imgName selects the case, and for most items
 * the name of the active popup must also match before a SceneMgr event runs. It returns true when
 * the item was used and false otherwise, and of the matching cases only the flashlight stays in
 * the inventory after use.
 */
using UnityEngine;

public class ItemMatchEventMgrS5 : ItemMatchEventMgr
{
	public Scene5Mgr SceneMgr;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public override bool EventChkAndExcute(string imgName)
	{
		Debug.Log (imgName);
		
		switch (imgName) {

		case "Match":
			if ("Lamp0" == SceneMgr.popupInItemMgr.ActivePopupItemName()) {
				SceneMgr.itemPanelMgr.DestroyItemInFrame (imgName);	//指定したアイテムを削除する
				SceneMgr.OnLamp(1);
				return true;
			}
			break;

		case "Hairdryer":
			// The hairdryer counts only while the IceCube child of popup child 5 is active;
			// otherwise the ice cube's name is never checked.
			if (!SceneMgr.gPopupChild [5].transform.FindChild ("IceCube").gameObject.active) {
				break;
			}
			if ("IceCube0" == SceneMgr.popupInItemMgr.ActiveObjPopupItemName (SceneMgr.gPopupChild [5], "IceCube")) {
				SceneMgr.itemPanelMgr.DestroyItemInFrame (imgName);	//指定したアイテムを削除する
				SceneMgr.OnRefrigerator(2);
				return true;
			}
			break;

		case "FlashLight":
			// Each of the four CatsEye popups sets its own bCatsEye flag and swaps to its _1
			// image, so the flashlight can be used again on the others.
			if ("CatsEye0_0" == SceneMgr.popupInItemMgr.ActivePopupItemName()) {
				SceneMgr.bCatsEye [0] = true;
				SceneMgr.popupInItemMgr.SetPopupInImage (SceneMgr.gPopupInImg, "CatsEye0_1");
				return true;
			}
			if ("CatsEye1_0" == SceneMgr.popupInItemMgr.ActivePopupItemName()) {
				SceneMgr.bCatsEye [1] = true;
				SceneMgr.popupInItemMgr.SetPopupInImage (SceneMgr.gPopupInImg, "CatsEye1_1");
				return true;
			}
			if ("CatsEye2_0" == SceneMgr.popupInItemMgr.ActivePopupItemName()) {
				SceneMgr.bCatsEye [2] = true;
				SceneMgr.popupInItemMgr.SetPopupInImage (SceneMgr.gPopupInImg, "CatsEye2_1");
				return true;
			}
			if ("CatsEye3_0" == SceneMgr.popupInItemMgr.ActivePopupItemName()) {
				SceneMgr.bCatsEye [3] = true;
				SceneMgr.popupInItemMgr.SetPopupInImage (SceneMgr.gPopupInImg, "CatsEye3_1");
				return true;
			}
			break;
		case "Coin":
			if ("UFOCatcher_S2" == SceneMgr.popupInItemMgr.ActivePopupItemName()) {
				SceneMgr.itemPanelMgr.DestroyItemInFrame (imgName);	//指定したアイテムを削除する
				SceneMgr.OnUFOCatcher (1);
				return true;
			}
			break;
		}


		return false;
	}
}
