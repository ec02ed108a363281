/*
 * Applies an inventory item to the scene. For four item names it checks which popup, or which
 * popup child image, is showing. On a match it removes the item from the item frame, reverses the
 * item popup except in the Coin case, and fires the matching scene event with argument 1.
 */
using UnityEngine;

public class ItemMatchEventMgrS2 : ItemMatchEventMgr
{
    public Scene2Mgr SceneMgr;

    void Start() {

    }
	// Update is called once per frame
	void Update () {
    }

    /// <summary>
    /// Returns true only when the item was consumed. An unknown name or a popup mismatch falls
    /// through to false and leaves the item and popups untouched.
    /// </summary>
    public override bool EventChkAndExcute(string imgName)
    {
        switch (imgName)
        {
            case ("Broom3"):
                if ("Magnet_Chandelier" == this.SceneMgr.popupInItemMgr.ActiveObjPopupItemName(this.SceneMgr.gPopupChild[(int)OBJ_PRF.CHANDELIER], "Des9_Magnet"))
                {
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.popupMgrItem.PopupPlayReverse();
                    this.SceneMgr.OnChandelier(1);
                    return true;
                }
                break;
            case ("Magnet"):
                if ("Case1" == this.SceneMgr.popupInItemMgr.ActivePopupItemName())
                {
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.popupMgrItem.PopupPlayReverse();
                    this.SceneMgr.OnCase(1);    //ビー玉ゲットのイベント発生
                    return true;
                }
                break;
            case ("Key"):
                if ("WoodBox0" == this.SceneMgr.popupInItemMgr.ActiveObjPopupItemName(this.SceneMgr.gPopupChild[3], "WoodBox"))
                {
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.popupMgrItem.PopupPlayReverse();
                    this.SceneMgr.OnWoodBox(1);
                    return true;
                }
                break;
            // Unlike the other cases, this one does not call PopupPlayReverse before firing the
            // event.
            case ("Coin"):
                if ("UFOCatcher_S2" == this.SceneMgr.popupInItemMgr.ActivePopupItemName())
                { 
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.OnUFOCatcher(1);
                    return true;
                }
                break;
        }
        return false;
    }
}
