/*
 * Base of the host scene tests. xUnit runs its constructor before each test, and it resets the
 * engine and the static state kept between tests. Its helpers read the active scene name, look up
 * components by path, tap targets in order and read the last analytics message.
 */
using IgaworksUnityAOS;
using UnityEngine;
using UnityEngine.SceneManagement;

// Each test starts from a clean engine and plays the example host's scenes.
public abstract class HostTest
{
    protected HostTest()
    {
        Engine.Reset();
        PlayerPrefs.sFile = null;
        AdfurikunMovieRewardUtility.Reset();
        IgaworksUnityPluginAOS.lSent.Clear();
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static T Find<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

    protected const string CloseItem = "ItemPopupPanel/Window/BtnClose";
    protected const string CloseEvent = "EventPopupPanel/Window/BtnClose";

    protected static void Taps(params string[] targets) { foreach (string target in targets) Host.Tap(target); }

    protected static string LastSent { get { return IgaworksUnityPluginAOS.lSent[IgaworksUnityPluginAOS.lSent.Count - 1]; } }
}
