/*
 * Callbacks WatchVideo receives as a non-skippable video loads, fails, shows, finishes or closes.
 */
namespace AppodealAds.Unity.Common {
    public interface INonSkippableVideoAdListener {
        void onNonSkippableVideoLoaded();
        void onNonSkippableVideoFailedToLoad();
        void onNonSkippableVideoShown();
        void onNonSkippableVideoFinished();
        void onNonSkippableVideoClosed(bool finished);
    }
}
