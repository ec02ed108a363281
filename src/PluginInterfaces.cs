/*
 * Declares the contracts and enumerations that game code uses with the native ad and popup
 * plugins. These are a listener for popup click and cancel callbacks, a native ad client that
 * loads an ad once or on a repeating interval and reports through one callback shape, and platform
 * interfaces for banners, icons and interstitials. Banner and icon calls name their target by a
 * game-object string, while creation and layout pass their settings in one parameter string.
 * Interstitials are loaded by API key and spot id, then shown by spot id.
 */
namespace IgaworksUnityAOS.IgawLiveOpsPopupEventManager {
	internal interface IgawLiveOpsPopupUnityEventListener {
		void onPopupClick();
		void onCancelPopupBtnClick();
	}
}

namespace NendUnityPlugin.AD.Native {
	public enum AdvertisingExplicitly : int {
		PR,
		Sponsored,
		AD,
		Promotion,
	}
	public interface INativeAdClient {
		/// <summary>
		/// The same three-argument callback type is used by both one-off loading and auto-reload,
		/// so one handler can serve both.
		/// </summary>
		void LoadNativeAd(global::System.Action<global::NendUnityPlugin.AD.Native.INativeAd, int, string> callback);
		void EnableAutoReload(double interval, global::System.Action<global::NendUnityPlugin.AD.Native.INativeAd, int, string> callback);
		void DisableAutoReload();
	}
}
namespace NendUnityPlugin.Common {
	/// <summary>
	/// Each value is a distinct bit, so alignments can be combined with bitwise OR; for example
	/// LEFT | TOP gives 3.
	/// </summary>
	public enum Gravity : int {
		LEFT = 1,
		TOP = 2,
		RIGHT = 4,
		BOTTOM = 8,
		CENTER_VERTICAL = 16,
		CENTER_HORIZONTAL = 32,
	}
	public enum NendAdInterstitialClickType : int {
		DOWNLOAD,
		CLOSE,
		INFORMATION,
	}
	public enum NendAdInterstitialShowResult : int {
		AD_SHOW_SUCCESS,
		AD_LOAD_INCOMPLETE,
		AD_REQUEST_INCOMPLETE,
		AD_DOWNLOAD_INCOMPLETE,
		AD_FREQUENCY_NOT_RECHABLE,
		AD_SHOW_ALREADY,
		AD_CANNOT_DISPLAY,
	}
	public enum NendAdInterstitialStatusCode : int {
		SUCCESS,
		INVALID_RESPONSE_TYPE,
		FAILED_AD_REQUEST,
		FAILED_AD_DOWNLOAD,
	}
	public enum NendErrorCode : int {
		AD_SIZE_TOO_LARGE,
		INVALID_RESPONSE_TYPE,
		FAILED_AD_REQUEST,
		FAILED_AD_DOWNLOAD,
		AD_SIZE_DIFFERENCES,
	}
	public enum Orientation : int {
		HORIZONTAL,
		VERTICAL,
		UNSPECIFIED,
	}
}
namespace NendUnityPlugin.Layout {

	public enum ComplexUnit : int {
		DIP,
		PX,
	}
	public interface NendAdLayoutBuilder {
		string Build();
	}
}
namespace NendUnityPlugin.Platform {
	internal interface NendAdBannerInterface {
		void TryCreateBanner(string paramString);
		void ShowBanner(string gameObject);
		void HideBanner(string gameObject);
		void ResumeBanner(string gameObject);
		void PauseBanner(string gameObject);
		void DestroyBanner(string gameObject);
		void LayoutBanner(string gameObject, string paramString);
	}
	internal interface NendAdIconInterface {
		void TryCreateIcons(string paramString);
		void ShowIcons(string gameObject);
		void HideIcons(string gameObject);
		void ResumeIcons(string gameObject);
		void PauseIcons(string gameObject);
		void DestroyIcons(string gameObject);
		void LayoutIcons(string gameObject, string paramString);
	}
	internal interface NendAdInterstitialInterface {
		void LoadInterstitialAd(string apiKey, string spotId, bool isOutputLog);
		void ShowInterstitialAd(string spotId);
		void DismissInterstitialAd();
		void SetAutoReloadEnabled(bool enabled);
	}
}
