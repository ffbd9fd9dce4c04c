/*
 * Base of Ball0..Ball5, the player's ball. It walks right while the screen is held below the top
 * controls, dies on touching a red ball while playing, walks on by itself at a level's end and
 * plays its move sound while it moves. The subclasses hook into each state through the virtuals.
 */
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour {
    public const int STATE_NONE = 0;
    public const int STATE_SHOW = 1;
    public const int STATE_PLAY = 2;
    public const int STATE_END = 3;
    public const int STATE_DIE = 4;
    public const int STATE_PASSED = 5;
    public const int STATE_COMPLETED_MOVE = 6;
    /// <summary>
    /// Update hooks STATE_END and STATE_COMPLETED_MOVE, and FixedUpdate drives PLAY and PASSED.
    /// STATE_COMPLETED_STOP gets neither.
    /// </summary>
    public const int STATE_COMPLETED_STOP = 7;

    private const float SPEED = 4f;
    private const float CONTROLS_AREA = 104f;
    /// <summary>
    /// The top 104 pixels of a 720-pixel reference screen are kept for controls and scaled to the
    /// real height. On a 1080-pixel screen a press must have y &lt; 1080 - 156 = 924.
    /// </summary>
    private const float SCREEN_HEIGHT = 720f;

    public AudioSource mMoveAudio;
    public List<SpriteRenderer> mSpriteRenderers = new List<SpriteRenderer>();

    protected Transform mTransform;
    protected Rigidbody2D mRigidBody;
    protected bool mWalkRight;
    protected int mState = STATE_NONE;
    protected float mMoveLoopStartTime = 0.5f;
    /// <summary>
    /// Once the clip passes 1 s it is rewound to 0.5 s, so that span loops while the ball moves.
    /// </summary>
    protected float mMoveLoopEndTime = 1f;

    private Vector3 mStartPosition;

    void Awake() {
        mTransform = transform;
        mRigidBody = GetComponent<Rigidbody2D>();
        // The start position is recorded once, at Awake; Reset moves the ball back to it.
        mStartPosition = mTransform.position;
        OnInit();
    }

    public int State {
        get {
            return mState;
        }
        set {
            mState = value;
            // Only STATE_SHOW calls a hook. Setting STATE_SHOW again calls OnStateShow again.
            if(value == STATE_SHOW) {
                OnStateShow();
            }
        }
    }

    void Update() {
        // Pressing above the controls band, or pressing while the time scale is 0.5 or less, as
        // when paused, does not make the ball walk.
        mWalkRight = Input.GetMouseButton(0) && Input.mousePosition.y < Screen.height - CONTROLS_AREA * Screen.height / SCREEN_HEIGHT && Time.timeScale > 0.5f;

        if(mState == STATE_SHOW && mWalkRight) {
            // The first press after the fade-in starts play, and OnStatePlay already runs in this
            // same frame.
            State = STATE_PLAY;
        }

        switch(mState) {
            case STATE_PLAY:
                OnStatePlay();
                break;
            case STATE_END:
                OnStateEnd();
                break;
            case STATE_COMPLETED_MOVE:
                OnStateCompletedMove();
                break;
        }

        // The sound follows the actual velocity, so it also plays during the PASSED walk. With
        // sound off, a running sound is stopped.
        if(mRigidBody.velocity.x > 0 && Settings.Sound) {
            if(!mMoveAudio.isPlaying) {
                mMoveAudio.Play();
            } else if(mMoveAudio.time >= mMoveLoopEndTime) {
                mMoveAudio.time = mMoveLoopStartTime;
            }
        } else if(mMoveAudio.isPlaying) {
            mMoveAudio.Stop();
        }
    }

    void FixedUpdate() {
        // END and the COMPLETED states do not set velocity here, so it stays as it was or as the
        // subclass sets it.
        switch(mState) {
            case STATE_PLAY:
                mRigidBody.velocity = Vector2.right * (mWalkRight ? SPEED : 0f);
                break;
            case STATE_PASSED:
                mRigidBody.velocity = Vector2.right * SPEED;
                break;
            case STATE_NONE:
            case STATE_SHOW:
            case STATE_DIE:
                mRigidBody.velocity = Vector2.zero;
                break;
        }

        OnFixedUpdate();
    }

    void OnCollisionEnter2D(Collision2D coll) {
        // Contact counts only in PLAY. Touching a red ball while showing or passed does nothing.
        if(mState == STATE_PLAY && coll.gameObject.GetComponent<RedBall>() != null) {
            State = STATE_DIE;
        }
    }

    public void Reset() {
        mTransform.position = mStartPosition;
        mRigidBody.velocity = Vector2.zero;
        State = STATE_NONE;
        // The ball starts invisible, and the Levels fade-in brings the alpha back to 1.
        UpdateAlpha(0f);
        OnReset();
    }

    public void UpdateAlpha(float k) {
        foreach(SpriteRenderer sr in mSpriteRenderers) {
            Color c = sr.color;
            c.a = k;
            sr.color = c;
        }

        OnUpdateAlpha(k);
    }

    #region Hooks
    public virtual void OnInit() {
    }

    public virtual void OnReset() {
    }

    public virtual void OnStateShow() {
    }

    public virtual void OnStatePlay() {
    }

    public virtual void OnStateEnd() {
    }

    public virtual void OnStateCompletedMove() {
    }

    public virtual void OnFixedUpdate() {
    }

    public virtual void OnUpdateAlpha(float k) {
    }

    public virtual void OnEndGame() {
    }
    #endregion
}
