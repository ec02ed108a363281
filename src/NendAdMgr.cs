using UnityEngine;
using NendUnityPlugin.AD;

/// <summary>
/// On the scene object "NendAdMgr": shows and hides the Nend banner.
/// </summary>
public class NendAdMgr : MonoBehaviour
{
	public NendAdBanner nendAdBanner;

	public void ShowNendBanner ()
	{
		nendAdBanner.Show ();
	}

	public void HideNendBanner ()
	{
		nendAdBanner.Hide ();
	}
}
