/*
 * Callbacks WatchVideo receives as an interstitial loads, fails, shows, closes or is clicked.
 */
namespace AppodealAds.Unity.Common {
    public interface IInterstitialAdListener {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
    }
}
