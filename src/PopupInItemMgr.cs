using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PopupInItemMgr : MonoBehaviour
{
    //이벤트 팝업 컨트롤러
    private PopupMgr popupMgrItem;
    private PopupMgr popupMgrEvent;

    // 아이템 팝업 결과
    private Image PopupInImage;
    private GameObject gPopupObj;

    // 클리어 판정
    public List<System.Action> EndAct = new List<System.Action>();

    // Use this for initialization
    void Start()
    {
        // 팝업 컨트롤
        popupMgrEvent = GameObject.Find("EventPopupPanel").GetComponent<PopupMgr>();
        popupMgrItem = GameObject.Find("ItemPopupPanel").GetComponent<PopupMgr>();

        // 아이템 팝업 결과
        PopupInImage = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/Body/PopupInImg").GetComponent<Image>();

        // 이벤트 팝업 결과 출력 위치를 결정하기 위해 취득
        gPopupObj = GameObject.Find("EventPopupPanel").transform.FindChild("Window/Body").gameObject;
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void SetPopupInImage(Image imgObj, string imagename)
    {
        // Resources.Load returns null for a missing texture, leaving the image blank.
        imgObj.sprite = Resources.Load<Sprite>("Textures/Game/" + imagename);
        imgObj.preserveAspect = true;
    }
    public void DeletePopupInImage(Image imgObj)
    {
        imgObj.sprite = null;
    }

    public void SetPopupInObj(GameObject parent, GameObject child)
    {
        child.SetActive(true);
        // With worldPositionStays false, the child keeps its local layout under the new parent.
        child.transform.SetParent(parent.transform, false);
    }
    public void ReturnPopupObject(GameObject parent, GameObject nowparent)
    {
        // The children are listed first: moving one out while walking the live list skips the next.
        foreach (Transform item in nowparent.transform.Cast<Transform>().ToList())
        {
            item.gameObject.SetActive(false);
            item.SetParent(parent.transform);
            item.transform.localPosition = parent.transform.localPosition;
            // The scale is reset because the default SetParent keeps the world transform and can
            // change the local scale.
            item.transform.localScale = new Vector3(1, 1, 1);
        }
    }
    public void SetPopupChildImg(GameObject parent, string childName, string imagename)
    {
        Image childImg = parent.transform.FindChild(childName).GetComponent<Image>();
        childImg.sprite = Resources.Load<Sprite>("Textures/Game/" + imagename);
        childImg.preserveAspect = true;
    }


    public string ActivePopupItemName()
    {
        //아이템 팝업이 표시되어 있지 않으면 null을 반환한다
        if (popupMgrItem.popupState != PopupMgr.POPUP.ITEM) return null;

        //표시되고 있는 아이템의 이미지 이름을 반환 값으로 한다
        return PopupInImage.sprite.name;
    }
    public string ActiveObjPopupItemName(GameObject eventObj, string objName)
    {
        // 이벤트 팝업 아이템이 표시되어 있지 않으면 null을 반환한다
        if (popupMgrEvent.popupState != PopupMgr.POPUP.ITEM_EVENT) return null;

        // 오브젝트가 이벤트 팝업 안에 있는지 チェック
        if (eventObj.transform.parent.name != gPopupObj.name) return null;

        // 반환된 이미지들을 얻고, 화상 이름을 반환한다
        //표시되고 있는 아이템의 이미지 이름을 반환 값으로 한다
        return eventObj.transform.FindChild(objName).GetComponent<Image>().sprite.name;
    }
    /// <summary>
    /// Same logic as ActiveObjPopupItemName.
    /// </summary>
    public string TSTSActiveObjPopupItemName(GameObject eventObj, string objName)
    {
        // 이벤트 팝업 아이템이 표시되어 있지 않으면 null을 반환한다
        if (popupMgrEvent.popupState != PopupMgr.POPUP.ITEM_EVENT) return null;

        // 오브젝트가 이벤트 팝업 안에 있는지 チェック
        if (eventObj.transform.parent.name != gPopupObj.name) return null;


        // 반환된 이미지들을 얻고, 화상 이름을 반환한다
        //표시되고 있는 아이템의 이미지 이름을 반환 값으로 한다
        return eventObj.transform.FindChild(objName).GetComponent<Image>().sprite.name;

    }

}
