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

    protected static string LastSent { get { return IgaworksUnityPluginAOS.lSent[IgaworksUnityPluginAOS.lSent.Count - 1]; } }
}
