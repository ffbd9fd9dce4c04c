/*
 * Callbacks WatchVideo receives as a banner loads, fails, shows or is clicked.
 */
namespace AppodealAds.Unity.Common {
    public interface IBannerAdListener {
        void onBannerLoaded(bool isPrecache);
        void onBannerFailedToLoad();
        void onBannerShown();
        void onBannerClicked();
    }
}
