/*
 * Wraps the Igaworks Android plugin in one object that lives across scene loads: Awake starts the
 * plugin, Start keeps the first instance and destroys any later copy, and pause changes end or
 * restart the plugin's session.
 */
using UnityEngine;
using IgaworksUnityAOS;

public class AdBrixManager : SystemMonoBehaviour<AdBrixManager>
{
    public static AdBrixManager Instance;

    void Awake()
    {
        Debug.Log("Current Unity version is " + "UNITY_5_3_OR_NEWER");
        Debug.Log("Adbrx InitPlugin ");
        // This runs in every copy's Awake, including a duplicate that Start then destroys.
        IgaworksUnityPluginAOS.InitPlugin(); // awake 초기화
    }

    void Start()
    {
        // 씬이 변경돼어도 파괴되지 않도록 함
        if (Instance == null)
        {
            // Instance stays null until this Start runs, so calls like the one in
            // HintMgr.DispHintText need it to have run first.
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Debug.Log("go to Background");
            IgaworksUnityPluginAOS.Common.endSession();
        }
        else
        {
            Debug.Log("go to Foreground");
            // Each background endSession is paired with a startSession on return.
            IgaworksUnityPluginAOS.Common.startSession(); // startSession also required resume
        }
    }
    // 튜토리얼 첫 시작
    public void AdbrxfirstTimeExperience(string sState)
    {
        IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(sState);
    }

    // 초기 처리
    override public void Initialize()
    {

    }

    // 뒤처리
    override public void Release()
    {

    }

}
