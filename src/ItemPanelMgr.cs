using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class ItemPanelMgr : MonoBehaviour
{
    // 소지 아이템 이벤트
    public ItemMatchEventMgr ItemMatchEventMgr;

    // 하위에 인벤토리
    private Image[] imgItem = new Image[5];
    // top 인벤토리 
    public  GameObject[] gTopItemFrames;
    public  Image[] imgItemTop;

    public int RagDollGetCount;//너덜너덜한헝겊을모은갯수
    // 클리어 판정
    public List<System.Action> EndAct = new List<System.Action>();
    //아이템 팝업 컨트롤러
    private PopupMgr popupMgrItem;
    //아아템 팝업 결과
    private Image PopupInImg;

    //
    private int iFlag = 0;
    /// <summary>
    /// 6 lies outside the frame indices 0 to 4, so it means no frame is pending.
    /// </summary>
    private int itmpBtnId = 6;
    private bool bPopup = false;

    // Use this for initialization
    void Start()
    {
        // 팝업 컨트롤
        popupMgrItem = GameObject.Find("ItemPopupPanel").GetComponent<PopupMgr>();

        // 아이템 팝업 결과
        PopupInImg = GameObject.Find("ItemPopupPanel").transform.FindChild("Window/Body/PopupInImg").GetComponent<Image>();
    }
    // The bottom frames are set up in Awake, before Scene1Mgr.Start puts saved items back into them.
    void Awake()
    {
        // 하단의 아이템 프레임
        GameObject itemPanels = GameObject.Find("ItemPanels");
        // This expects children ImgFrame1 to ImgFrame5 under ItemPanels, one for each of the five
        // slots.
        for (int i = 0, icnt = imgItem.Count(); i < icnt; i++)
        {
            GameObject item = itemPanels.transform.FindChild("ImgFrame" + (i + 1)).gameObject;
            imgItem[i] = item.transform.FindChild("imgItem").GetComponent<Image>();
            // 버튼 처리
            var tmp = i;
            Button button = item.transform.GetComponent<Button>();
            button.onClick.AddListener(() => OnButtonSetPopup(tmp));
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
    /// <summary>
	///	아이템 팝업이다.
	/// 같은 프레임을 두 번 누르면 팝업을 표시한다.
	/// </summary>
	public void OnButtonSetPopup(int ibtnId)
    {
        
        // The first tap on a frame records it, and a second tap on the same frame opens the popup.
        // Any other tap resets the state without recording, so tapping A then B leaves nothing
        // pending.
        if (itmpBtnId != ibtnId && iFlag == 0)
        {
            itmpBtnId = ibtnId;
            iFlag++;
            return;
        }
        else if (itmpBtnId == ibtnId && iFlag == 1)
        {
            bPopup = true;
        }
        // 이하 초기화
        iFlag = 0;
        itmpBtnId = 6;
        //bPopup을 작동하지 않으면, 반환
        if (bPopup == false)
            return;
        bPopup = false;
        // 画像名格纳
        string imgName = string.Empty;

        // 눌려진 프레임의 화상이 있으면, 팝업
        if (imgItem[ibtnId].enabled)
        {
            // 화상이름을 전개
            imgName = imgItem[ibtnId].sprite.name;

            // 소지품 조합 이벤트에 입력
            // True means the event handled the tap, so no popup opens.
            if (this.ItemMatchEventMgr.EventChkAndExcute(imgName))
            {
                //위의 내용이 실행된 경우, 계속하지 않는다. 
                return;
            }

            PopupInImg.sprite = Resources.Load<Sprite>("Textures/Game/" + imgName);

            // 팝업화면 표기
            popupMgrItem.PopupPlay(PopupMgr.POPUP.ITEM);
        }
    }

    // 상단 프레임에 설치
    public void PutItemInTopFrame(string imgName)
    {
        //「_번호」의 번호 부분을 꺼낸다
        string[] imgNameParts = imgName.Split('_');
        //_アンダーバーの次の데이터を整数化する
        int iDollNo = int.Parse(imgNameParts[1]);

        //상단 프레임의 수만큼 루프시켜 번호를 체크
        for (int i = 0, icnt = gTopItemFrames.Length; i < icnt; i++)
        {
            //台もと（背景）の画像名を「_」で分解して番号を取る
            string bgName = gTopItemFrames[i].transform.FindChild("bg").GetComponent<Image>().sprite.name;
            string[] bgNameParts = bgName.Split('_');
            int iFrameNo = int.Parse(bgNameParts[1]);

            Image frameImg = gTopItemFrames[i].transform.FindChild("imgItem").GetComponent<Image>();
            //番号が一致する时に中身を入れる
            if (iDollNo == iFrameNo)
            {

                frameImg.sprite = Resources.Load<Sprite>("Textures/Game/" + imgName);
                frameImg.enabled = true;
                // 위치조정
                frameImg.preserveAspect = true;

                // This counts only placements that matched a frame.
                RagDollGetCount++;


                break;
            }
        }
    }
    // アイテム枠に置く
    // ・ここはアイテムを配置するだけです。
    public void PutItemInFrame(string imgName)
    {
        // 余白の상자이 발견될 때까지 반복합니다
        for (int i = 0, e = imgItem.Count(); i < e; i++)
        {
            // 이름이 「NULL」인 경우 넣지 않는다
            if (imgName == null) continue;
            // 비어 있는 프레임에 넣기
            if (imgItem[i].enabled == false)
            {
                imgItem[i].enabled = true;
                imgItem[i].sprite = Resources.Load<Sprite>("Textures/Game/" + imgName);
                // The sprite takes imgName as its name, so later lookups match by that name.
                imgItem[i].sprite.name = imgName;
                // 위치조정
                imgItem[i].preserveAspect = true;
                break;
            }
        }
    }
    /// <summary>
    /// <para>this refactored method, Use when an inventory being destroyed be used  </para>
    /// <para>인벤토리가 파괴될 때에 이용해 리팩토링한 방법이다.  </para>
    /// </summary>
    public void DestroyItemInFrame(string sDeleteimgName)
    {
        // This clears every enabled frame with that name, not just the first.
        for (int i = 0, e = imgItem.Count(); i < e; i++)
        {
            // 화면에 표시되어 있는 경우만 비교
            if (imgItem[i].enabled)
            {
                // 제거하고 싶은 이름과 같으면 제거
                if (sDeleteimgName == imgItem[i].sprite.name)
                {
                    imgItem[i].enabled = false;
                    imgItem[i].sprite.name = null;
                }
            }
        }
    }
}
