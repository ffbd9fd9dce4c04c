/*
 * Base of RedBall0..RedBall5. Moves around the base point that LevelFuncs gives it, on its own
 * clock: it jumps by default, or circles, sways left and fades in and out as LevelFuncs sets it.
 * SetTime makes the clock stand, then run, in turns. Times are in ms where the setters say so.
 */
using System.Collections.Generic;
using UnityEngine;

public class RedBall : MonoBehaviour {
    private const float JUMP_SPEED = 8f;
    private const float GRAVITY = -16f;

    [HideInInspector]
    public Transform mBallTransform;
    public List<SpriteRenderer> mSpriteRenderers = new List<SpriteRenderer>();

    private GameObject mSelf;
    private Transform mTransform;
    private Vector2 mBasePosition;
    private float mLevelTime;

    private float mStopTime;
    private float mRunTime;

    private float mJumpSpeed;
    private float mGravity;

    private bool mCircle;
    private float mRadius;
    private float mCircleSpeed;
    private float mStartAngle;
    private float mAngleFrom;
    private float mAngleRange;

    private float mMoveDistance;
    private float mMoveTime;

    private float mAlphaSpeed;
    private float mShowTime;
    private float mHideTime;
    private float mAlpha;

    void Awake() {
        mSelf = gameObject;
        mTransform = transform;
    }

    void Update() {
        mLevelTime += Time.deltaTime;
        UpdatePosition();

        float target = Mathf.Repeat(mLevelTime, mShowTime + mHideTime) < mShowTime ? 1f : 0f;
        mAlpha = Mathf.MoveTowards(mAlpha, target, mAlphaSpeed * Time.deltaTime);
        foreach(SpriteRenderer sr in mSpriteRenderers) {
            Color c = sr.color;
            c.a = mAlpha;
            sr.color = c;
        }

        OnUpdate();
    }

    /// <summary>
    /// The clock stands for the stop time, then runs for the run time, in turns; by default it
    /// always runs. For example, with SetTime(2000, 1000), 4.5 s into the level it reads 1 s.
    /// </summary>
    private float ClockTime() {
        float cycle = mStopTime + mRunTime;
        float rounds = Mathf.Floor(mLevelTime / cycle);
        return rounds * mRunTime + Mathf.Clamp(mLevelTime - rounds * cycle - mStopTime, 0f, mRunTime);
    }

    private void UpdatePosition() {
        float t = ClockTime();
        Vector2 position = mBasePosition;
        if(mCircle) {
            float angle = mStartAngle - mCircleSpeed * t;
            if(mAngleRange > 0) {
                angle = mAngleFrom + Mathf.PingPong(angle - mAngleFrom, mAngleRange);
            }

            position += new Vector2(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad)) * mRadius;
        } else {
            float jump = Mathf.Repeat(t, 2f * mJumpSpeed / -mGravity);
            position.y += mJumpSpeed * jump + mGravity * jump * jump / 2f;
        }

        if(mMoveDistance > 0) {
            position.x -= Mathf.PingPong(t * mMoveDistance / mMoveTime, mMoveDistance);
        }

        mTransform.position = position;
    }

    public void Reset() {
        mSelf.SetActive(true);
        mLevelTime = 0;
        SetTime(0, 1000);
        SetJumpSpeed(JUMP_SPEED);
        SetGravity(GRAVITY);
        mCircle = false;
        SetMoveX(0, 1);
        SetAlpha(1, 1000, 0);
        mAlpha = 1;
        OnReset();
    }

    public void SetPosition(Vector2 position) {
        mBasePosition = position;
        UpdatePosition();
    }

    public void SetTime(float stopMs, float runMs) {
        mStopTime = stopMs / 1000f;
        mRunTime = runMs / 1000f;
    }

    public void SetJumpSpeed(float speed) {
        mJumpSpeed = speed;
    }

    public void SetGravity(float gravity) {
        mGravity = gravity;
    }

    /// <summary>
    /// Circles the base point at speed degrees a second from startAngle, 0 being right and 90 up;
    /// a positive speed turns clockwise.
    /// With a range above 0 the angle swings between from and from + range.
    /// </summary>
    public void SetCircle(float radius, float speed, float startAngle, float from, float range) {
        mCircle = true;
        mRadius = radius;
        mCircleSpeed = speed;
        mStartAngle = startAngle;
        mAngleFrom = from;
        mAngleRange = range;
    }

    /// <summary>Sways left by up to distance, out in the given seconds and back in as many.</summary>
    public void SetMoveX(float distance, float seconds) {
        mMoveDistance = distance;
        mMoveTime = seconds;
    }

    /// <summary>Visible for showMs, hidden for hideMs, in turns; the alpha follows at speed a second.</summary>
    public void SetAlpha(float speed, float showMs, float hideMs) {
        mAlphaSpeed = speed;
        mShowTime = showMs / 1000f;
        mHideTime = hideMs / 1000f;
    }

    public bool IsActive {
        get {
            return mSelf.activeSelf;
        }
    }

    public Vector2 Position {
        get {
            return mTransform.position;
        }
    }

    #region Hooks
    public virtual void OnUpdate() {
    }

    public virtual void OnReset() {
    }
    #endregion
}
