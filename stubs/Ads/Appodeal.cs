/*
 * Stand-in for the ad network's SDK (not the SDK itself): initialize marks the asked ad kinds as
 * loaded, a shown banner or interstitial is logged and reported to the listener, and an
 * interstitial closes one second after it shows. No ad is fetched or shown for real.
 */
using AppodealAds.Unity.Common;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int BANNER = 2;
        public const int BANNER_BOTTOM = 4;
        public const int REWARDED_VIDEO = 8;

        private const float INTERSTITIAL_SECONDS = 1f;

        private static int sLoaded;
        private static IInterstitialAdListener sInterstitialListener;
        private static IBannerAdListener sBannerListener;
        private static float sInterstitialEnd;

        public static void disableLocationPermissionCheck() { }

        public static void disableWriteExternalStoragePermissionCheck() { }

        public static void initialize(string appKey, int adTypes)
        {
            sLoaded |= adTypes;
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { }

        public static void setNonSkippableVideoCallbacks(INonSkippableVideoAdListener listener) { }

        public static void setInterstitialCallbacks(IInterstitialAdListener listener)
        {
            sInterstitialListener = listener;
            if (isLoaded(INTERSTITIAL))
            {
                listener.onInterstitialLoaded(false);
            }
        }

        public static void setBannerCallbacks(IBannerAdListener listener)
        {
            sBannerListener = listener;
            if (isLoaded(BANNER_BOTTOM))
            {
                listener.onBannerLoaded(false);
            }
        }

        public static bool isLoaded(int adTypes)
        {
            return adTypes != 0 && (sLoaded & adTypes) == adTypes;
        }

        public static bool show(int adTypes)
        {
            if (!isLoaded(adTypes))
            {
                return false;
            }
            if (adTypes == INTERSTITIAL)
            {
                Debug.Log("ads: interstitial shown");
                sInterstitialListener?.onInterstitialShown();
                sInterstitialEnd = Time.unscaledTime + INTERSTITIAL_SECONDS;
                Application.onBeforeRender -= CloseInterstitial;
                Application.onBeforeRender += CloseInterstitial;
            }
            else
            {
                Debug.Log("ads: banner shown");
                sBannerListener?.onBannerShown();
            }
            return true;
        }

        public static void hide(int adTypes)
        {
            Debug.Log("ads: banner hidden");
        }

        private static void CloseInterstitial()
        {
            if (Time.unscaledTime >= sInterstitialEnd)
            {
                Application.onBeforeRender -= CloseInterstitial;
                Debug.Log("ads: interstitial closed");
                sInterstitialListener?.onInterstitialClosed();
            }
        }
    }

    public class UserSettings
    {
        public void setUserId(string id) { }
    }
}

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded();
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoFinished(int amount, string name);
    }
}
