/*
 * Base of Level0..Level5, one per level scene. Places the level's red balls through LevelFuncs,
 * fades the ball in at each start and out after a hit or a pass, ends, unlocks and loads levels
 * and keeps the progress in PlayerPrefs. Levels of another group load that group's scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Levels : MonoBehaviour {
    private const string KEY_CURRENT_LEVEL = "current_level";
    private const string KEY_MAX_LEVEL = "max_level";
    private const string KEY_SKIP_COUNT = "skip_count";

    protected const int FADE_NONE = 0;
    protected const int FADE_IN = 1;
    protected const int FADE_OUT = 2;

    private const float FADE_TIME = 0.5f;
    private const float FACE_TIME = 2f;
    private const float END_AFTER_LAST_RED_BALL = 4f;

    /// <summary>The first level of each group, and the red balls of its levels: five rounds of the group's pattern.</summary>
    private static readonly int[] GROUP_FIRST_LEVELS = { 0, 5, 15, 30, 50, 70 };
    /// <summary>
    /// This array is indexed by group. For example, every level of group 2 (levels 15 to 29) places
    /// 15 red balls.
    /// </summary>
    private static readonly int[] GROUP_RED_BALLS = { 5, 10, 15, 20, 25, 25 };

    public Ball mBall;
    public GameObject mRedBall;
    public GameObject mFace;

    public event System.Action OnLoadLevel;

    protected int mCurrentLevel;
    protected int mFadeEffectState;
    protected List<RedBall> mRedBalls = new List<RedBall>();

    private float mFadeTimer;
    private float mFaceTimer;
    private float mEndX;

    public static int GetLevelGroup(int level) {
        int group = GROUP_FIRST_LEVELS.Length - 1;
        // The search walks down from the last group. For level 20, it passes 70, 50 and 30, then
        // stops at 15, giving group 2. Any level below 5, including negative ones, gives 0, and
        // anything from 70 up gives 5.
        while(group > 0 && level < GROUP_FIRST_LEVELS[group]) {
            group--;
        }

        return group;
    }

    public static void LoadLevelByGroup(int group) {
        SceneManager.LoadScene("Level" + group);
    }

    void Start() {
        // ChangeLevel saves the target level before loading another group's scene, so this read
        // picks up that level.
        mCurrentLevel = PlayerPrefs.GetInt(KEY_CURRENT_LEVEL, 0);
        OnStart();
        LoadLevel();
    }

    void Update() {
        if(mFaceTimer > 0) {
            mFaceTimer -= Time.deltaTime;
            mFace.SetActive(mFaceTimer > 0);
        }

        if(mFadeEffectState == FADE_IN || mFadeEffectState == FADE_OUT) {
            mFadeTimer += Time.deltaTime;
            // Alpha rises or falls linearly over FADE_TIME; at 0.25 s, k is 0.5.
            float k = Mathf.Clamp01(mFadeTimer / FADE_TIME);
            mBall.UpdateAlpha(mFadeEffectState == FADE_IN ? k : 1f - k);
            if(k < 1f) {
                // While a fade runs, the end and death checks below are skipped.
                return;
            }

            // The state is copied before clearing, because LoadLevel below starts a new FADE_IN.
            int state = mFadeEffectState;
            mFadeEffectState = FADE_NONE;
            if(state == FADE_IN) {
                mBall.State = Ball.STATE_SHOW;
            } else if(mBall.State == Ball.STATE_PASSED) {
                LoadNextLevel();
            } else {
                LoadLevel();
            }
        } else if(mFadeEffectState == FADE_NONE) {
            if(mBall.State == Ball.STATE_PLAY && mBall.transform.position.x > mEndX) {
                EndLevel();
            } else if(mBall.State == Ball.STATE_DIE) {
                StartFade(FADE_OUT);
            }
        }
    }

    private void LoadLevel() {
        // The current level is saved on every load, so a restart resumes here.
        PlayerPrefs.SetInt(KEY_CURRENT_LEVEL, mCurrentLevel);
        PlayerPrefs.Save();

        LevelFuncs.Set(mCurrentLevel);
        // Starting from MinValue lets Max keep the largest value. If the last red ball sits at x
        // 12, mEndX becomes 16.
        mEndX = float.MinValue;
        for(int i = 0; i < GROUP_RED_BALLS[GetLevelGroup(mCurrentLevel)]; i++) {
            RedBall rb;
            // Red balls made for an earlier level of this scene are reused, and new ones are
            // instantiated only when needed.
            if(i < mRedBalls.Count) {
                rb = mRedBalls[i];
            } else {
                rb = Instantiate(mRedBall).GetComponent<RedBall>();
                rb.mBallTransform = mBall.transform;
                mRedBalls.Add(rb);
                OnCreateRedBall(rb);
            }

            // Reset restores the default clock, jump and alpha before LevelFuncs.Call gets the
            // ball and SetPosition places it from the settings then in force.
            rb.Reset();
            Vector2 position = LevelFuncs.Call(rb, i);
            rb.SetPosition(position);
            mEndX = Mathf.Max(mEndX, position.x + END_AFTER_LAST_RED_BALL);
        }

        // Reset leaves the ball at alpha 0 in STATE_NONE, and the fade-in then sets STATE_SHOW.
        mBall.Reset();
        StartFaceEffect();
        StartFade(FADE_IN);
        // Listeners are notified only after the red balls and the ball are in place.
        if(OnLoadLevel != null) {
            OnLoadLevel();
        }
    }

    private void EndLevel() {
        LevelEndAudio.OnEndLevel();
        WatchVideo.ShowInterstitalByX();

        // When OnEndLevel returns false, nothing else changes here and the ball stays in PLAY.
        if(OnEndLevel()) {
            UnlockNextLevel();
            mBall.State = Ball.STATE_PASSED;
            StartFade(FADE_OUT);
        }
    }

    private void StartFade(int state) {
        mFadeEffectState = state;
        mFadeTimer = 0;
    }

    protected void StartFaceEffect() {
        mFace.SetActive(true);
        mFaceTimer = FACE_TIME;
    }

    public void LoadNextLevel() {
        ChangeLevel(mCurrentLevel + 1);
    }

    public void LoadPrevLevel() {
        ChangeLevel(mCurrentLevel - 1);
    }

    private void ChangeLevel(int level) {
        // Within a group, the new level is loaded in place. Otherwise the level is saved and the
        // other scene is loaded: going from level 4 to 5 loads Level1.
        if(GetLevelGroup(level) == GetLevelGroup(mCurrentLevel)) {
            mCurrentLevel = level;
            LoadLevel();
        } else {
            PlayerPrefs.SetInt(KEY_CURRENT_LEVEL, level);
            PlayerPrefs.Save();
            LoadLevelByGroup(GetLevelGroup(level));
        }
    }

    public void SkipLevel() {
        // The skip is spent first, and the level is unlocked before moving on, so the saved
        // maximum covers the next level.
        SkipCount--;
        UnlockNextLevel();
        LoadNextLevel();
    }

    private void UnlockNextLevel() {
        // The maximum only rises when the current level is the furthest unlocked one. With a
        // maximum of 7, passing level 7 saves 8; replaying level 3 changes nothing.
        if(IsLastLevel) {
            PlayerPrefs.SetInt(KEY_MAX_LEVEL, mCurrentLevel + 1);
            PlayerPrefs.Save();
        }
    }

    public int CurrentLevel {
        get {
            return mCurrentLevel;
        }
    }

    public bool IsFirstLevel {
        get {
            return mCurrentLevel == 0;
        }
    }

    public bool IsLastLevel {
        get {
            return mCurrentLevel == PlayerPrefs.GetInt(KEY_MAX_LEVEL, 0);
        }
    }

    public int SkipCount {
        get {
            // The skip count is read from PlayerPrefs on every call, and each set saves at once.
            return PlayerPrefs.GetInt(KEY_SKIP_COUNT, 0);
        }
        set {
            PlayerPrefs.SetInt(KEY_SKIP_COUNT, value);
            PlayerPrefs.Save();
        }
    }

    public int LeftRedBalls {
        get {
            int count = 0;
            foreach(RedBall rb in mRedBalls) {
                // Red balls are compared by their current x position, not their base point, so a
                // swaying ball can move in and out of this count.
                if(rb.Position.x > mBall.transform.position.x) {
                    count++;
                }
            }

            return count;
        }
    }

    #region Hooks
    public virtual void OnStart() {
    }

    public virtual void OnCreateRedBall(RedBall rb) {
    }

    public virtual bool OnEndLevel() {
        return true;
    }
    #endregion
}
