/*
 * Decides whether an item dragged from the item panel can be used on what is open now. Each known
 * item name is paired with one popup item name. On a match, the item is removed from the panel,
 * the matching event on SceneMgr is called with stage 1, and true is returned. Any other item
 * name, or a popup that does not match, returns false and changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMatchEventMgrS4 : ItemMatchEventMgr
{
    public Scene4Mgr SceneMgr;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override bool EventChkAndExcute(string imgName)
    {
        switch (imgName)
        {
            case "Thumbtack":
                if ("Poster0" == this.SceneMgr.popupInItemMgr.ActivePopupItemName())
                {
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.OnPoster(1);
                    return true;
                }
                break;
            case "HairBrush":
                Debug.Log(this.SceneMgr.popupInItemMgr.ActivePopupItemName());
                if ("HairDoll0" == this.SceneMgr.popupInItemMgr.ActivePopupItemName())
                {
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.OnHairDoll(1);
                    return true;
                }
                break;
            case "Bread":
                if ("Toast0" == this.SceneMgr.popupInItemMgr.ActivePopupItemName())
                {
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.OnToaster(1);
                    return true;
                }
                break;
            case "IronBall":
                // IronBall checks a named object inside gPopupChild[5] instead of the active popup
                // item, and it also closes the item popup before the event runs.
                if ("TsubomaruCage0" == this.SceneMgr.popupInItemMgr.ActiveObjPopupItemName(this.SceneMgr.gPopupChild[5], "Des2_TsuboCage"))
                {
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.popupMgrItem.PopupPlayReverse();
                    this.SceneMgr.OnTsubomaru(1);
                    return true;
                }
                break;
            case "Coin":
                if ("UFOCatcher0" == this.SceneMgr.popupInItemMgr.ActivePopupItemName())
                {
                    this.SceneMgr.itemPanelMgr.DestroyItemInFrame(imgName);
                    this.SceneMgr.OnUFOCatcher(1);
                    return true;
                }
                break;
        }
        // Reached by unknown item names and by every case whose popup name did not match.
        return false;
    }//EventChkAndExcute()
}
