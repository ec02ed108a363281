using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// HintMgr itself derives from AdfurikunMgr, so it is also an AdfurikunMgr component.
/// </summary>
public class HintMgr : AdfurikunMgr
{
	//========================================
	// 変数
	//========================================
    // Adfurikun 관리
    private AdfurikunMgr adfrikunMgr;
    // Popup 결과
    public PopupMgr gHintPopupM;
    public GameObject gHintPMask;
    public GameObject gHintPWindow;
    public Text   textHintPExpl;

    public GameObject gMask;
    public GameObject gWindow;
    public Text   textHint;
    // Nendad
    private NendAdMgr     nendAd;

	//========================================
	// 関数
	//========================================
	// start
	void Start()
	{
        // This needs a scene object named NendAdMgr. Find returns null otherwise, and this line
        // throws.
        nendAd = GameObject.Find("NendAdMgr").GetComponent<NendAdMgr>();

        // GetComponent returns the first AdfurikunMgr on this object, which can be this HintMgr
        // itself.
        adfrikunMgr = this.gameObject.GetComponent<AdfurikunMgr>();

	}

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// If a movie is prepared, the hint popup closes and the BGM stops before playback. Otherwise
    /// only the failure popup shows.
    /// </summary>
    public void OnDispMovie()
    {
        // 광고 초기화
        adfrikunMgr.AdfrikunInit();
        // 공고 준비가 되었는가
        if (adfrikunMgr.isPreparedMovie())
        {
            // 팝업을 닫기
            gHintPopupM.popupClose();
            // 광고 재생 중에는 BGM을 off
            SoundMgr.Instance.PlayBGM(false, SoundID.BGM_DERSERT);
            // 광고 재생
            adfrikunMgr.PlayMovie();
        }
        else
        {
            // 광고를 재생할 수 없으면 실패 팝업 표시
            DispMovieFailed();
        }
    }

    public void MovieFinished()
    {

    }


    // 힌트 표기
    public void DispHintText()
    {
        // UI 꺼내기
        gMask.SetActive(true);
        gWindow.SetActive(true);

        // 힌트 선택
        // 1) 아직 보지 않은(false) 힌트를 찾기
        int count = 0;
        // This picks the lowest index whose bHintArr entry is false. For example, {true, true,
        // false} gives 2. If every hint is seen, count stays 0 and the first hint repeats.
        // bHintArr must be at least as long as hintElements.
        for (int i = 0, e = CanvasUIMgr.Instance.hintElements.Length; i < e; i++)
        {
            if (CanvasUIMgr.Instance.bHintArr[i] == false)
            {
                count = i;
                break;
            }
        }
        // 2) 문자 표기
        textHint.text = CanvasUIMgr.Instance.hintElements[count];

        // 광고 통계 데이터 전송
        AdBrixManager.Instance.AdbrxfirstTimeExperience(SceneManager.GetActiveScene().name +"_Hint_"+ count );
    }

    // 광고 표기 실패
    public void DispMovieFailed()
    {
        // UI 꺼내기
        gHintPMask.SetActive(true);
        gHintPWindow.SetActive(true);

        // 문자 표기
        gHintPopupM.CloseAction.Add(DispMovieFailedClose);
        textHintPExpl.text = "現在、動画広告を視聴する事が出来ません。\n";
        textHintPExpl.text += "時間をおいてリトライしてください。";
    }
    //광고 표기 실패 팝업을 닫은 경우
    public void DispMovieFailedClose()
    {
        // 문자 표기연출
        textHintPExpl.text = "短い動画を視聴して\n";
        textHintPExpl.text += "ヒントを見ますか？";
    }

    //========================================
    /// <summary>
    //	动画广告回调
    /// </summary>
    /// <param name="vars">ArrayList  0:状态   1:ID   2:广告提供商ID</param>
    private void MovieRewardCallback(System.Collections.ArrayList vars)
    {
        // vars must hold an int status, then two strings. Other types make these casts throw.
        int status = (int)vars[0];
        string name = (string)vars[1];
        string point_name = (string)vars[2];
        switch ((AdfurikunMovieRewardUtility.ADF_MovieStatus)status)
        {
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess:
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
                nendAd.HideNendBanner();    // 광고 표시시 nendBanner 가리기
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
                break;
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying://재생에 실패한 경우
                DispMovieFailed();
                break;
            // The hint is granted when the ad closes, not when playback finishes.
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose://광고를 닫으면 힌트 표시
                DispHintText();
                break;
        }
    }
    /// <summary>
    /// This undoes the popups, the BGM stop from OnDispMovie and the banner hiding done at
    /// StartPlaying.
    /// </summary>
    public void OnClose()
    {
        // 꺼내져 있는 UI 넣기
        gHintPMask.SetActive(false);
        gHintPWindow.SetActive(false);
        // BGM on
        SoundMgr.Instance.PlayBGM(true, SoundID.BGM_DERSERT);
        // UI 넣기
        gMask.SetActive(false);
        gWindow.SetActive(false);
        
        nendAd.ShowNendBanner();
    }

}
