/*
 * Runs the in-game HUD. Level-load events enable the next, previous and skip buttons, and each
 * frame refreshes the counters and level labels. The looping music is paused while an ad is
 * showing, because OnWatchStart and OnWatchEnd flip mShowedAd. The pause, skip and quit dialogs
 * set Time.timeScale to 0 and back to 1. It also handles the remove-ads purchase and a share
 * action, which on iOS captures a screenshot first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class Control : MonoBehaviour
{
    public Levels mLevels;
    public Text mLeftRedBallsText;
    public Text mLevelText;
    public Text mFaceLevelText;
    public Text mSkipCountText;
    public Button mNextButton;
    public Button mPrevButton;
    public Button mRemoveAdsButton;
    public Button mSkipButton;
    public AudioSource mLoopAudio;
    public Dialog mPauseDialog;
    public Dialog mSkipDialog;
    public Dialog mQuitDialog;
    private bool mShowedAd = false;
    private bool mShareInProgress = false;

    void Awake ()
    {
        // Subscribing in Awake puts the handler in place before any Start runs.
        mLevels.OnLoadLevel += () =>
        {
            mNextButton.interactable = !mLevels.IsLastLevel;
            mPrevButton.interactable = !mLevels.IsFirstLevel;
            // Skip is enabled only when IsLastLevel holds and the index is below 74, so index 74
            // can never be skipped.
            mSkipButton.interactable = mLevels.IsLastLevel && mLevels.CurrentLevel < 74;
        };
    }

    void Start ()
    {
        mRemoveAdsButton.gameObject.SetActive(WatchVideo.Instance.ShowAd);
        WatchVideo.Instance.SetListener(this.gameObject);
        Purchaser.Instance.OnPurchase.AddListener(OnPurchase);
        if (Settings.Music) {
            mLoopAudio.Play();
        }
    }

    void OnDestroy() {
        // This clears every listener on the shared event, not only this object's.
        Purchaser.Instance.OnPurchase.RemoveAllListeners();
    }

    void Update ()
    {
        mSkipCountText.text = mLevels.SkipCount.ToString ();
        mLeftRedBallsText.text = mLevels.LeftRedBalls.ToString ();
        // The clamp keeps the completed state (75) showing "75 / 75" instead of "76 / 75".
        mLevelText.text = (Mathf.Min(mLevels.CurrentLevel, 74) + 1).ToString() + " / 75";
        if (mLevels.CurrentLevel == 75) {
            mFaceLevelText.text = "C O M P L E T E D";
        } else {
            mFaceLevelText.text = "L E V E L   " + (mLevels.CurrentLevel + 1).ToString ();
        }
        if (Settings.Music) {
            // While mShowedAd is set the loop is paused, and it resumes on the first frame after
            // it clears.
            if (mShowedAd && mLoopAudio.isPlaying) {
                mLoopAudio.Pause();
            }
            if (!mShowedAd && !mLoopAudio.isPlaying) {
                mLoopAudio.UnPause();
            }
        }
        // The visibility check stops repeated Escape presses from opening the dialog again while
        // it is already shown.
        if (Input.GetKeyDown(KeyCode.Escape) && !mQuitDialog.IsVisible) {
            mQuitDialog.Show(
                () => {
                    Time.timeScale = 0f;
                    },
                () => {
                    Time.timeScale = 1f;
                    }
            );
        }
    }

    public void OnClickPause ()
    {
        ClickAudio.OnClick ();

        mPauseDialog.Show(
            () => { Time.timeScale = 0f; },
            () => { Time.timeScale = 1f; }
        );
    }

    public void OnClickNextLevel ()
    {
        // Level changes are ignored unless the ball is in the show, none or die state.
        if (!CanClickNextPrev)
            return;

        ClickAudio.OnClick ();

        mLevels.LoadNextLevel ();
    }

    public void OnClickPrevLevel ()
    {
        if (!CanClickNextPrev)
            return;

        ClickAudio.OnClick ();

        mLevels.LoadPrevLevel ();
    }

    public void OnClickRemoveAds ()
    {
        ClickAudio.OnClick ();

        Purchaser.Instance.BuyRemoveAds ();
    }

    public void OnClickSkip () {

        // This mirrors the skip button's IsLastLevel rule but omits the index-below-74 check.
        if (!mLevels.IsLastLevel)
            return;
		
        ClickAudio.OnClick ();

        mSkipDialog.Show(
            () => { Time.timeScale = 0f; },
            () => { Time.timeScale = 1f; }
        );

    }

    public void OnClickShare() {

        // The flag blocks overlapping shares until the coroutine finishes.
        if (mShareInProgress)
            return;

        mShareInProgress = true;

        StartCoroutine(WaitScreenshotAndShare());

    }

    IEnumerator WaitScreenshotAndShare () {

        string shareText = "Ball vs Balls\n\niOS: https://apps.example/ios/ball-vs-balls\nAndroid: https://apps.example/android/ball-vs-balls";

        // Android shares text only, and iOS attaches a screenshot. Other platforms share nothing
        // and only reset the flag.
        if (Application.platform == RuntimePlatform.Android)
        {
            NativeShare.Share(shareText, null, null, string.Empty, "text/plain", true, "Select sharing app");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            string imageFilename = "screenshot.png";
            string imageFilenamePath = Application.persistentDataPath + "/" + imageFilename;
            // Deleting the previous screenshot stops the wait loop from treating a stale file as
            // ready.
            if (System.IO.File.Exists(imageFilenamePath))
                System.IO.File.Delete(imageFilenamePath);

            ScreenCapture.CaptureScreenshot(imageFilename);

            // Polls every 0.05 seconds until the file exists and can be opened exclusively, with
            // no timeout.
            while (IsFileUnavailable(imageFilenamePath))
            {
                yield return new WaitForSeconds(0.05f);
            }

            NativeShare.Share(shareText, imageFilenamePath, null, string.Empty, "text/html", true, "Select sharing app");
        }

        mShareInProgress = false;

    }

    private bool CanClickNextPrev { get {
            return (mLevels.mBall.State == Ball.STATE_SHOW || mLevels.mBall.State == Ball.STATE_NONE || mLevels.mBall.State == Ball.STATE_DIE);
        }
    }

    private void OnPurchase (PurchaseEventArgs args) {
        // Only the remove-ads product hides the button and turns ads off.
        if (args.purchasedProduct.definition.id.Equals(Purchaser.PRODUCT_REMOVE_ADS)) {
            mRemoveAdsButton.gameObject.SetActive(false);
            WatchVideo.Instance.RemoveAd();
        }
    }

    public void OnWatchStart () {
        mShowedAd = true;
    }

    public void OnWatchEnd () {
        mShowedAd = false;
    }

    protected virtual bool IsFileUnavailable(string path)
    {
        // A missing file counts as unavailable. An IOException on an exclusive read-open means the
        // file is still in use, and other exceptions propagate. The stream is closed in finally
        // whether or not the open succeeds.
        if (!System.IO.File.Exists(path))
            return true;

        System.IO.FileInfo info = new System.IO.FileInfo(path);
        System.IO.FileStream stream = null;
        try
        {
            stream = info.Open(System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None);
        }
        catch (System.IO.IOException)
        {
            return true;
        }
        finally
        {
            if (stream != null)
                stream.Close();
        }

        return false;
    }

}
