/*
 * Wraps the Appodeal SDK in one persistent object. It sets up banner and interstitial ads, shows
 * ads on request, and passes ad lifecycle events as OnWatchReady, OnWatchStart and OnWatchEnd
 * messages to whichever GameObject registered through SetListener. Initialize creates the object
 * once and keeps it across scene loads, and Start then sets up the SDK and registers this
 * component for all four callback kinds. A saved show_ad flag, cleared by RemoveAd, gates the
 * banner and the counted interstitial, while mBannerShowed stops the banner from being shown twice
 * after a reset. The listener is dropped on every scene load, so each scene must register again.
 */
using UnityEngine;

using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

using UnityEngine.SceneManagement;

public class WatchVideo : MonoBehaviour, IRewardedVideoAdListener, INonSkippableVideoAdListener, IInterstitialAdListener, IBannerAdListener {
    private const string KEY_SHOW_AD = "show_ad";

    private const string METHOD_WATCH_READY = "OnWatchReady";
    private const string METHOD_WATCH_END = "OnWatchEnd";
    private const string METHOD_WATCH_START = "OnWatchStart";

    private const string WATCH_COUNTER_KEY = "watch_counter_key";

    private bool mIsInitialized = false;
    private bool mBannerShowed = false;

    private GameObject mListenerObject = null;

    /// <summary>
    /// Creates the object only on the first call. DontDestroyOnLoad keeps it, and the SDK callbacks
    /// that Start registers, alive across scene changes. Start runs on a later frame, so
    /// IsInitialized is still false right after this returns.
    /// </summary>
    public static void Initialize() {
        if(mInstance == null) {
            GameObject go = new GameObject("WatchVideo");
            mInstance = go.AddComponent<WatchVideo>();
            GameObject.DontDestroyOnLoad(go);
        }
    }

    public static WatchVideo Instance { get { return mInstance; } }

	void Start()
	{
		// Sets mBannerShowed from the ad setting. If no banner is loaded yet, the flag stays
		// false, so the first onBannerLoaded shows the banner.
		ResetBannerShowed();

        mIsInitialized = true;

        string androidAppKey = "YOUR_ANDROID_APPODEAL_APP_KEY";
        string iosAppKey = "YOUR_IOS_APPODEAL_APP_KEY";

        // The Android key is used on every platform except iPhone.
        string appKey = androidAppKey;
        if(Application.platform == RuntimePlatform.IPhonePlayer)
            appKey = iosAppKey;

        Appodeal.disableLocationPermissionCheck();
        Appodeal.disableWriteExternalStoragePermissionCheck();

        Appodeal.initialize(appKey, Appodeal.BANNER_BOTTOM | Appodeal.INTERSTITIAL);
		Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.setNonSkippableVideoCallbacks(this);
        Appodeal.setInterstitialCallbacks(this);
        Appodeal.setBannerCallbacks(this);

        UserSettings settings = new UserSettings();
        settings.setUserId(SystemInfo.deviceUniqueIdentifier);

        // Clears the listener on each scene load, so no messages go to an object from the previous
        // scene until the new scene calls SetListener.
        SceneManager.sceneLoaded += (scene, mode) => {
            mListenerObject = null;
        };
	}

	/// <summary>
	/// OnWatchStart is sent only when a rewarded video is loaded; otherwise the call does nothing
	/// and no message goes out.
	/// </summary>
	public void ShowRewarded() {
        if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)) {
            SendMessageToListener(METHOD_WATCH_START);
			Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
	}

    public void ShowNonSkippable() {
        if(Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)) {
            SendMessageToListener(METHOD_WATCH_START);
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
    }

    /// <summary>
    /// Returns whether an interstitial was shown, so that ShowInterstitalByX resets its counter
    /// only on success.
    /// </summary>
    public bool ShowInterstital() {
        if(Appodeal.isLoaded(Appodeal.INTERSTITIAL)) {
            SendMessageToListener(METHOD_WATCH_START);
            Appodeal.show(Appodeal.INTERSTITIAL);

            return true;
        }

        return false;
    }

    public bool ShowBanner() {
        if (Appodeal.isLoaded(Appodeal.BANNER_BOTTOM))
        {
            Appodeal.show(Appodeal.BANNER_BOTTOM);
            return true;
        }

        return false;
    }

	#region IRewardedVideoAdListener

	public void onRewardedVideoLoaded() {
		print("onRewardedVideoLoaded");

        SendMessageToListener(METHOD_WATCH_READY);
	}

	public void onRewardedVideoFailedToLoad() {
		print("onRewardedVideoFailedToLoad");
	}

	public void onRewardedVideoShown() {
		print("onRewardedVideoShown");
	}

    public void onRewardedVideoClosed(bool finished) {
        print("onRewardedVideoClosed");

        SendMessageToListener(METHOD_WATCH_END);
    }

    public void onRewardedVideoFinished(int amount, string name) {
        print("onRewardedVideoFinished: " + amount + " " + name);
    }

	#endregion

    #region INonSkippableVideoAdListener

    public void onNonSkippableVideoLoaded() {
        print("onNonSkippableVideoLoaded");

        SendMessageToListener(METHOD_WATCH_READY);
    }

    public void onNonSkippableVideoFailedToLoad() {
        print("onNonSkippableVideoFailedToLoad");
    }

    public void onNonSkippableVideoShown() {
        print("onNonSkippableVideoShown");
    }

    public void onNonSkippableVideoFinished() {
        print("onNonSkippableVideoFinished");
    }

    public void onNonSkippableVideoClosed(bool finished) {
        print("onNonSkippableVideoClosed: " + finished);

        SendMessageToListener(METHOD_WATCH_END);
    }

    #endregion

    #region IInterstitialAdListener

    public void onInterstitialLoaded(bool isPrecache) {
        print("onInterstitialLoaded");

        SendMessageToListener(METHOD_WATCH_READY);
    }

    public void onInterstitialFailedToLoad() {
        print("onInterstitialFailedToLoad");
    }

    public void onInterstitialShown() {
        print("onInterstitialShown");
    }

    public void onInterstitialClosed() {
        print("onInterstitialClosed");

        SendMessageToListener(METHOD_WATCH_END);
    }

    public void onInterstitialClicked() {
        print("onInterstitialClicked");
    }

    #endregion

    #region IBannerAdListener

    /// <summary>
    /// Shows the banner on the first load after a reset. HideBanner and a disabled ad setting both
    /// leave mBannerShowed true, so later loads are ignored.
    /// </summary>
    public void onBannerLoaded(bool precache)
    {
        print("banner loaded");

        if (!mBannerShowed)
        {
            mBannerShowed = true;
            ShowBanner();
        }
    }

    public void onBannerFailedToLoad()
    {
        print("banner failed");
    }

    public void onBannerShown()
    {
        print("banner opened");
    }

    public void onBannerClicked()
    {
        print("banner clicked");
    }

    #endregion

    /// <summary>
    /// Only one listener is held; a new call replaces the previous one.
    /// </summary>
    public void SetListener(GameObject listener) {
        mListenerObject = listener;
    }

    public bool IsReady {
        get {
            return Appodeal.isLoaded(Appodeal.BANNER_BOTTOM | Appodeal.INTERSTITIAL);
        }
    }

    public bool IsInitialized {
        get {
            return mIsInitialized;
        }
    }

    #region Private
    /// <summary>
    /// DontRequireReceiver lets a listener handle any subset of the three messages without errors.
    /// With no listener set, the call does nothing.
    /// </summary>
    private void SendMessageToListener(string method) {
        if(mListenerObject != null)
            mListenerObject.SendMessage(method, string.Empty, SendMessageOptions.DontRequireReceiver);
    }
    #endregion

    #region Static
    /// <summary>
    /// Counts requests in PlayerPrefs, so the pattern holds across restarts. The first and second
    /// calls store 1 and 2 and return false; the third stores 0 and returns true if an interstitial
    /// shows. If none is loaded, the count keeps growing and every later call retries. Initialize
    /// must have run first, since mInstance is used without a check.
    /// </summary>
    public static bool ShowInterstitalByX()
    {
        if (!mInstance.ShowAd)
            return false;

        bool res = false;

        int count = PlayerPrefs.GetInt(WATCH_COUNTER_KEY, 0);
        count++;

        if(count >= 3) {
            if(Instance.ShowInterstital()) {
                count = 0;
                res = true;
            }
        }

        PlayerPrefs.SetInt(WATCH_COUNTER_KEY, count);
        PlayerPrefs.Save();

        return res;
    }

    /// <summary>
    /// Setting mBannerShowed stops onBannerLoaded from bringing the banner back.
    /// </summary>
    public void HideBanner()
    {
        Appodeal.hide(Appodeal.BANNER);
        mBannerShowed = true;
    }

    /// <summary>
    /// With ads off, the flag starts true and nothing is shown. Otherwise it records whether
    /// ShowBanner succeeded.
    /// </summary>
    public void ResetBannerShowed()
    {
        mBannerShowed = !ShowAd;

        if (!mBannerShowed)
        {
            mBannerShowed = ShowBanner();
        }
    }

    /// <summary>
    /// Hides the banner, then saves 0, which ShowAd reads as disabled from then on, including after
    /// restarts.
    /// </summary>
    public void RemoveAd()
    {
        HideBanner();
        PlayerPrefs.SetInt(KEY_SHOW_AD, 0);
        PlayerPrefs.Save();
    }

    public bool ShowAd
    {
        get
        {
            // A missing key defaults to 1, so ads stay on until RemoveAd runs.
            return PlayerPrefs.GetInt(KEY_SHOW_AD, 1) == 1;
        }
    }

    private static WatchVideo mInstance = null;
    #endregion
}
