/*
 * Default item-combination hook; its constant true makes ItemPanelMgr skip the item popup.
 */
using UnityEngine;

public class ItemMatchEventMgr : MonoBehaviour
{
    public  virtual bool EventChkAndExcute(string imgName)
    {
        return true;
    }

}
