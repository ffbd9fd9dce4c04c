/*
 * Runs the title scene. It initializes ads, purchases and settings, and a coroutine spawns pooled
 * red balls at random intervals. A touch below the top controls strip, while time is running and
 * no dialog is open, loads the player's current level group. The back key opens the quit dialog,
 * which freezes time while it is visible. Purchase events from Purchaser remove ads when the
 * remove-ads product arrives and show the restore confirmation for five seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class Entry : MonoBehaviour
{
    public Transform mBallTransform;
    public GameObject mEntryRedBall;
    public AudioSource mBackgroundAudio;
    public Dialog mPauseDialog;
    public Dialog mQuitDialog;
    public GameObject mRestureOk;
    public GameObject mResturePurchasesButton;
    private List<EntryRedBall> mRedBalls = new List<EntryRedBall>();
    private float mControlsArea;

    public static void Load()
    {
        SceneManager.LoadScene("Entry");
    }

    void Start()
    {
        mRestureOk.SetActive(false);
        // The controls strip is 104 px on a 720-high reference, scaled to the real screen; on a
        // 1080-high screen it is 156 px.
        mControlsArea = 104f * Screen.height / 720f;
        // A negative value turns off WorldMove's fixed-x lock, so the background follows the ball.
        WorldMove.BALL_LOCK_MAX_X = -1f;
        WatchVideo.Initialize();
        Purchaser.Initialize();
        StartCoroutine(GenerateRedBalls());
        Settings.Load();
        if (Settings.Music)
        {
            mBackgroundAudio.Play();
        }
        // This listener is removed in OnDestroy, and Purchaser also clears all listeners whenever
        // a scene loads.
        Purchaser.Instance.OnPurchase.AddListener(OnPurchase);
        mResturePurchasesButton.SetActive(Application.platform == RuntimePlatform.IPhonePlayer);
    }

    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // Input.mousePosition.y counts from the bottom, so this test excludes the top strip. A
            // timeScale above 0.5 excludes the paused state that the dialogs set.
            if (Input.mousePosition.y < Screen.height - mControlsArea && Time.timeScale > 0.5f)
            {
                if (mQuitDialog.IsVisible || mPauseDialog.IsVisible)
                {
                    return;
                }
                ClickAudio.OnClick();
                int currentLevel = PlayerPrefs.GetInt("current_level", 0);
                int levelGroup = Levels.GetLevelGroup(currentLevel);
                Levels.LoadLevelByGroup(levelGroup);
            }
        }

        // Pressed phone back button
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!mQuitDialog.IsVisible)
            {
                mQuitDialog.Show(()=> { Time.timeScale = 0f; }, ()=> { Time.timeScale = 1f; });
            }
        }
    }

    void OnDestroy()
    {
        Purchaser.Instance.OnPurchase.RemoveAllListeners();
    }

    private IEnumerator GenerateRedBalls()
    {
        // The loop has no exit; it stops only when this object, and with it the coroutine, is
        // destroyed.
        while (true)
        {
            yield return new WaitForSeconds(Random.Range(0.5f, 2f));

            EntryRedBall redBall = null;
            // Reuses the first ball that has deactivated itself, and instantiates a new one only
            // when every pooled ball is still in flight.
            foreach (EntryRedBall ball in mRedBalls)
            {
                if (!ball.IsActive)
                {
                    redBall = ball;
                    break;
                }
            }
            if (redBall == null)
            {
                redBall = Instantiate(mEntryRedBall).GetComponent<EntryRedBall>();
                redBall.mBallTransform = mBallTransform;
                mRedBalls.Add(redBall);
            }
            redBall.Reset();
        }
    }

    public void OnClickPause()
    {
        WatchVideo.Instance.HideBanner();
        mPauseDialog.Show(()=> { Time.timeScale = 0f; }, ()=> {
            Time.timeScale = 1f;
            WatchVideo.Instance.ResetBannerShowed();
        });
    }

    public void OnClickRate()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("market://details?id=com.torbeto.ballvsball");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/us/app/ball-vs-balls/idYOUR_APP_ID");
        }
        else
        {
            Application.OpenURL("http://torbeto.com");
        }
    }

    public void OnClickResturePurchases()
    {
        // The button is disabled here and nothing in this class turns it back on.
        mResturePurchasesButton.GetComponent<Button>().interactable = false;
        Purchaser.Instance.RestorePurchases();
    }

    private void OnPurchase(PurchaseEventArgs args)
    {
        if (args.purchasedProduct.definition.id.Equals(Purchaser.PRODUCT_REMOVE_ADS))
        {
            WatchVideo.Instance.RemoveAd();
        }
        // The confirmation appears only when the restore button is shown, which happens on iPhone,
        // and only if it is not already showing, so repeated restored purchases start one hide
        // timer.
        if (!mRestureOk.activeSelf && mResturePurchasesButton.activeSelf)
        {
            mRestureOk.SetActive(true);
            StartCoroutine(WaitAndHide());
        }
    }

    private IEnumerator WaitAndHide()
    {
        yield return new WaitForSeconds(5f);
        mRestureOk.SetActive(false);
    }
}
