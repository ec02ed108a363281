// Stand-in for the Nend ad SDK: the banner (NendUnityPlugin.AD.NendAdBanner) keeps whether it is
// shown, and INativeAd is the empty native-ad type the SDK's interfaces name. No ad is fetched.
namespace NendUnityPlugin.AD
{
    public class NendAdBanner : UnityEngine.MonoBehaviour
    {
        public bool bShown = true;
        public void Show() { bShown = true; System.Console.WriteLine("Nend banner shown"); }
        public void Hide() { bShown = false; System.Console.WriteLine("Nend banner hidden"); }
    }
}

namespace NendUnityPlugin.AD.Native
{
    public interface INativeAd { }
}
