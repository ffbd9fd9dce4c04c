/*
 * Runs the level 5 ball's own animation state machine on top of the base ball states. During play,
 * the walking direction and nearby active red balls choose between the start, walk, stop, idle and
 * afraid clips. The start and stop clips hand control back through end callbacks relayed by
 * Level5BallLife. When Level5 ends the game, OnEndGame starts a scripted finish. The ball eases to
 * speed 2, is locked in place, moves on, slows to a stop and plays the completed clip, whose end
 * calls Level5.OnBallCompleted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball5 : Ball {
    protected const string ANIMATION_IDLE = "BallIdle";
    protected const string ANIMATION_START = "BallStart";
    protected const string ANIMATION_STOP_SMALL = "BallStopSmall";
    protected const string ANIMATION_STOP = "BallStop";
    protected const string ANIMATION_WALK = "BallWalk";
    protected const string ANIMATION_AFRAID = "BallAfraid";
    protected const string ANIMATION_COMPLETED_WALK = "BallCompletedWalk";
    protected const string ANIMATION_COMPLETED = "BallCompleted";

    protected const int STATE_IDLE = 0;
    protected const int STATE_START = 1;
    protected const int STATE_STOP_SMALL = 2;
    protected const int STATE_WALK = 3;
    protected const int STATE_STOP = 4;
    protected const int STATE_AFRAID = 5;

    public Animator mAnimator;
    public Level5 mLevel;

    /// <summary>
    /// This animation state is separate from the base mState and changes only through the play
    /// logic and the end callbacks.
    /// </summary>
    protected int mAnimationState;

    private float mEndStartPositionX;
    private float mBallCurrentSpeedX;

    #region Ball
    public override void OnReset() {
        mAnimationState = STATE_IDLE;
        mAnimator.Play(ANIMATION_IDLE, 0, 0);
    }

    public override void OnStateShow() {
    }

    /// <summary>
    /// START, STOP_SMALL and STOP do nothing here; they wait for the end callbacks of their clips,
    /// so input cannot cut those clips short.
    /// </summary>
    public override void OnStatePlay() {
        switch(mAnimationState) {
            case STATE_IDLE:
            case STATE_AFRAID: 
                if(mWalkRight) {
                    mAnimationState = STATE_START;
                    mAnimator.Play(ANIMATION_START, 0, 0);
                } else {
                    bool needAfraid = false;
                    foreach(RedBall rb in mLevel.RedBalls) {
                        // A red ball counts only while active and less than 2 units away.
                        if(rb.IsActive && Vector2.Distance(mTransform.position, rb.Position) < 2f) {
                            needAfraid = true;
                            break;
                        }
                    }

                    // The state checks make each clip start once, on the change between idle and
                    // afraid, instead of restarting every frame.
                    if(needAfraid && mAnimationState == STATE_IDLE) {
                        mAnimationState = STATE_AFRAID;
                        mAnimator.Play(ANIMATION_AFRAID, 0, 0);
                    } else if(!needAfraid && mAnimationState == STATE_AFRAID) {
                        mAnimationState = STATE_IDLE;
                        mAnimator.Play(ANIMATION_IDLE, 0, 0);
                    }
                    
                }

                break;

            case STATE_START:
                break;
            case STATE_STOP_SMALL:
                break;
            case STATE_WALK:
                if(!mWalkRight) {
                    mAnimationState = STATE_STOP;
                    mAnimator.Play(ANIMATION_STOP, 0, 0);
                }

                break;
            case STATE_STOP:
                break;
        }
    }

    /// <summary>
    /// Fires once the ball is 13 units past the point recorded in OnEndGame. It stores the current
    /// x as the lock limit and switches to STATE_COMPLETED_MOVE.
    /// </summary>
    public override void OnStateEnd() {
        if(mTransform.position.x - mEndStartPositionX >= 13f) {
            WorldMove.BALL_LOCK_MAX_X = mTransform.position.x;
            State = STATE_COMPLETED_MOVE;
        }
    }

    /// <summary>
    /// Both branches ease the speed by distance travelled, not by time. For example, in STATE_END
    /// with a captured speed of 4, after 1.5 units the speed is Lerp(4, 2, 0.5) = 3. In
    /// STATE_COMPLETED_STOP with a speed of 2, after 0.25 units it is 1.
    /// </summary>
    public override void OnFixedUpdate() {
        if(mState == STATE_END) {
            mRigidBody.velocity = Vector2.right * Mathf.Lerp(mBallCurrentSpeedX, 2f, Mathf.Clamp(mTransform.position.x - mEndStartPositionX, 0f, 3f) / 3f);
        } else if(mState == STATE_COMPLETED_STOP) {
            mRigidBody.velocity = Vector2.right * Mathf.Lerp(mBallCurrentSpeedX, 0f, Mathf.Clamp(mTransform.position.x - mEndStartPositionX, 0f, .5f) / .5f);
        }
            
    }

    /// <summary>
    /// Fires after the ball moves 3.5 units beyond the lock limit. It captures the current speed
    /// and position as the start of the 0.5 unit slowdown in STATE_COMPLETED_STOP.
    /// </summary>
    public override void OnStateCompletedMove() {
        if(mTransform.position.x - WorldMove.BALL_LOCK_MAX_X >= 3.5f) {
            State = STATE_COMPLETED_STOP;
            mBallCurrentSpeedX = mRigidBody.velocity.x;
            mEndStartPositionX = mTransform.position.x;

            StartCoroutine(StartCompletedAnimation());
        }
    }

    /// <summary>
    /// The completed clip begins 1 second after the slowdown starts.
    /// </summary>
    IEnumerator StartCompletedAnimation() {
        yield return new WaitForSeconds(1);

        mAnimator.Play(ANIMATION_COMPLETED, 0, 0);
    }
    #endregion

    /// <summary>
    /// Called when the start clip ends. It walks if the player is still going right; otherwise it
    /// plays the short stop clip.
    /// </summary>
    public void OnEndStartAnimation() {
        if(mWalkRight) {
            mAnimationState = STATE_WALK;
            mAnimator.Play(ANIMATION_WALK, 0, 0);
        } else if(!mWalkRight) {
            mAnimationState = STATE_STOP_SMALL;
            mAnimator.Play(ANIMATION_STOP_SMALL, 0, 0);
        }
    }

    public void OnEndStopSmallAnimation() {
        mAnimationState = STATE_IDLE;
    }

    public void OnEndStopAnimation() {
        mAnimationState = STATE_IDLE;
    }

    public void OnEndCompletedAnimation() {
        mLevel.OnBallCompleted();
    }

    /// <summary>
    /// Writes mState directly and records the start position and speed that OnFixedUpdate eases
    /// from in STATE_END.
    /// </summary>
    public override void OnEndGame() {
        mState = STATE_END;
        mAnimator.Play(ANIMATION_COMPLETED_WALK, 0, 0);
        mEndStartPositionX = mTransform.position.x;
        mBallCurrentSpeedX = mRigidBody.velocity.x;
    }
}
