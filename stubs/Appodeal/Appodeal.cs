// Stand-in for the Appodeal ad SDK: no ads are fetched. A shown interstitial stays open until the
// player clicks it (clicked, then closed) or closes it (closed); nothing pays by itself.
namespace AppodealAds.Unity.Common {
	public interface IInterstitialAdListener {
		void onInterstitialLoaded ();
		void onInterstitialFailedToLoad ();
		void onInterstitialShown ();
		void onInterstitialClicked ();
		void onInterstitialClosed ();
	}
}

namespace AppodealAds.Unity.Api {
	using AppodealAds.Unity.Common;

	public static class Appodeal {
		public const int INTERSTITIAL = 1;
		public const int BANNER_BOTTOM = 2;
		static IInterstitialAdListener listener;
		public static bool interstitialOpen { get; private set; }

		public static void initialize (string appKey, int adTypes) { }
		public static void disableWriteExternalStoragePermissionCheck () { }
		public static void setInterstitialCallbacks (IInterstitialAdListener callbacks) { listener = callbacks; }
		public static void hide (int adTypes) { }

		public static void show (int adTypes) {
			if ((adTypes & INTERSTITIAL) != 0) {
				interstitialOpen = true;
				listener?.onInterstitialShown();
			}
		}

		// The player's answers to an open interstitial.
		public static void clickInterstitial () {
			if (!interstitialOpen) return;
			listener?.onInterstitialClicked();
			closeInterstitial();
		}

		public static void closeInterstitial () {
			if (!interstitialOpen) return;
			interstitialOpen = false;
			listener?.onInterstitialClosed();
		}
	}
}
